/*
 * Holds the scene references the tutorial uses: panels, text transforms, ball transforms, effect
 * transforms and prefabs, banner objects and a flag animator. Resetting the zone only re-enables
 * the tutorial panel.
 */
using com.quavovel.data;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.zone
{
    public class TutorialZone : BZone
    {
        public Transform tutorialPanel;
        public Transform basketballParticleEffect;
        public Transform FlickPopup;
        public Transform workEthicText;
        public Transform UniversityBlackScreen;

        public Transform ballPanel;

        public Transform[] balls;

        public Transform niceVfx, perfectVfx, congratsVfx, gotSkillsVfx;
        public GameObject TutorialBallVFX_Parent;

        public Transform tooShortText, tooLongText, tooLeftText, tooRightText, recruitText;

        /// <summary>
        /// These are plain Vector3 values rather than transforms, so they stay fixed and do not
        /// follow any object in the hierarchy.
        /// </summary>
        public Vector3[] tutotialBallVFXPositions;

        public GameObject ftueBallDetailPopupPrefab;
        public GameObject termsAndCondition;
        public GameObject ftueFTRBlackScreen;
        public Transform fRText1, fRText2;
        public GameObject TopBanner, blurImg, stashBtn, claimBag_Shop, BottomBanner;
        public Text BottomText1, BottomText2;

        //FTUE 7 Bag Earned Vfx
        public Transform celebrationVFXPrefab, perfectShotVFXPrefab, firecrackersVFXPrefab,
            firecrackersVFXPrefab_Optimized;

        public Animator flagAnim;

        public override void resetZoneState()
        {
            // Only the panel comes back. Every other reference keeps the state it was left in.
            tutorialPanel.SetActive(true);
        }
    }
}
