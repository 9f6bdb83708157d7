/*
 * Locker mini game zone whose reset does nothing. Avatar and camera setup is handed to the
 * challenge manager's rule manager, which receives this zone.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;

namespace com.quavovel.bball.zone
{
    public class LockerMiniGameZone : BZone
    {
        public override void resetZoneState()
        {
        }

        public override void setAvatarAndCamAttributes()
        {
            BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarAndCameraAttributes(this);
        }
    }
}
