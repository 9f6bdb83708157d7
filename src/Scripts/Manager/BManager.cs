/*
 * Abstract base for manager behaviours; updateInfo is a virtual no-op that subclasses override to
 * react to new info.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.zone;
using com.quavovel.bball.data;

namespace com.quavovel.bball.manager {
    public abstract class BManager : BMonoBehaviour, IUIManager, IManager {
        public virtual void updateInfo(IInfo mInfo) {
        }
    }
}
