/*
 * Exposes the arena selection screen's scroll rect, slider controller, button and prefabs, plus an
 * internal friend identifier string, and restores the screen when the zone is reset.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;

namespace com.quavovel.bball.zone
{
    public class ArenaZone : BZone
    {
        [System.Serializable]
        public struct ArenaSelection
        {
            public GameObject ScrollParent;
            public SliderManager ControllerScript;
        }
        public BScrollRect scrollRect;
        public ArenaSelection arenaSelection;
        public GameObject Button;
        public GameObject ArenaPrefab;
        internal string friendFBID;
        public GameObject FBPWFArenaNamePrefab;

        /// <summary>
        /// Shows the button again, lets the slider scroll, and reactivates every child under the
        /// scroll parent, including any that were hidden earlier.
        /// </summary>
        public override void resetZoneState()
        {
            Button.SetActive(true);
            arenaSelection.ControllerScript.shouldScroll = true;
            for (int i=0; i<arenaSelection.ScrollParent.transform.childCount; i++)
            {
                arenaSelection.ScrollParent.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        public override void setAvatarAndCamAttributes()
        {
            BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarAndCameraAttributes(this);
        }
    }
}
