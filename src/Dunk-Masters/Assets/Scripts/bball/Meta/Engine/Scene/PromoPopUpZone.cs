/*
 * Holds the scene references of the promotion popup for the code that fills it: title,
 * description, both costs, claim button and university logo, the cred and diamond icons, and the
 * reward offer's own fields in promoPopUp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    // The promotion offer popup: a bundle offer (promoPopUp1) or a customized reward offer (promoPopUp2).
    public class PromoPopUpZone : BZone
    {
        public GameObject promoPopUp1;
        public GameObject promoPopUp2;

        public Image Bg;
        public Text PromoTitle;
        public Text PromoDesc;
        public Text PromoCost;
        public Text PromoActualCost;
        public Button claimButton;

        public GameObject UniversityInfoContainer;
        public Image universityLogo;

        public Sprite CredIcon;
        public Sprite DiamondIcon;

        [Serializable]
        public class PromoPopUp
        {
            public Text Title;
            public Text promoReward;
            public Image rewardType;
            public Button claimOfferBtn;
        }
        public PromoPopUp promoPopUp;

        /// <summary>
        /// A reset hides both popup variants, so the one needed next has to be activated again.
        /// </summary>
        public override void resetZoneState()
        {
            promoPopUp1.SetActive(false);
            promoPopUp2.SetActive(false);
        }
    }
}
