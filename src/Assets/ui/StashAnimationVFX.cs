/*
 * Forwards animation callbacks to the 3D stash in EnvironmentManager's zone, passing the ball
 * index on unchanged.
 */
using com.quavovel.bball.manager;
using com.quavovel.util;
using UnityEngine;
public class StashAnimationsListener : MonoBehaviour {
    public void bagAnimationOver() {
        Singleton<EnvironmentManager>.Instance.mZone.stash3D.bagAnimationOver();
    }

    public void ballUpgradeDone(int index) {
        Singleton<EnvironmentManager>.Instance.mZone.stash3D.ballOutOfBagAnimDone(index);
    }
}
