using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    /*
     * References of the main UI object that UIManager and the screens read:
     * the two canvases, the loading screen and a few shared prefabs.
     */
    public class UIZone : BZone
    {
        public Canvas UICanvas;
        public Canvas UICanvas_Back;

        public GameObject uiCamera;
        public GameObject backDropSliderCanvas;
        public GameObject loadingScreen;
        public GameObject StashAchievementParent;
        public Transform tournamentRewards;

        public GameObject gestureHand;
        public GameObject promotionPrefab;
        public Texture wildBall;

        [HideInInspector]
        public bool isLoadingDisabled = false;

        // Rebuilds the main canvas after a screen change (a canvas is rebuilt when it is enabled again).
        public void refreshCanvas()
        {
            if (UICanvas == null)
            {
                return;
            }
            UICanvas.enabled = false;
            UICanvas.enabled = true;
        }

        public override void resetZoneState()
        {
            loadingScreen.SetActive(false);
        }
    }
}
