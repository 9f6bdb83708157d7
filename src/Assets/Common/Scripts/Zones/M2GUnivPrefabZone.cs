/*
 * Holds the scene references for one university node's visuals, which the node manager switches
 * between the active, grey and played looks. The state icon arrays use slot 0 for active, 1 for
 * grey and 2 for played, and the two reward sprite arrays are indexed by the reward type's integer
 * value.
 */
using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;

namespace com.quavovel.bball.zone
{
    public class M2GUnivPrefabZone : BZone
    {
        public Text name;
        public Image univLogoNormal;
        public Image univLogoNormalActive;
        public Image univLogoSpecial;
        public Image univLogoSpecialActive;

        public Image[] normalIcon;
        public Image[] specialIcon;
        public Image[] matchPlayed;
        public Image[] matchUnplayed;
        public GameObject crackerEffect;
        public Sprite[] rewardNormalIcon;
        public Sprite[] rewardGreyIcon;

        public GameObject matchParent;
        public GameObject m2gInfoPopup;

        [HideInInspector]
        public string univId;

        public Text matchesWon;
        /// <summary>
        /// Keeps the numeric form of the won-match count shown in the matchesWon text.
        /// </summary>
        [HideInInspector]
        public int matchesWonInt;

        public Image line;
        public Image progress;
        public Transform lineSystem;

        public Image rewardCred;
        public Image rewardDiamond;
        public GameObject[] rewardLight;
        public Image rewardBagNormal;
        public Image rewardBagGray;
        public Image bagOuterGlowNormal;
        public Image bagOuterGlowGray;
        public GameObject courtImage;
        public Animator tweenObj;
        public GameObject activeNodeVfxNormal;
        public GameObject activeNodeVfxSpecial;
        public GameObject activeNodeVfxNormal_Brackets;
        public override void resetZoneState() { }
    }
}
