/*
 * Root zone of the shop screen, holding inspector references for the category tabs, the bag, cred
 * and diamond card containers, image sets, the purchase info popup, and the bag and pack counters.
 * Other zones here read its assets: CardZone takes credIcon and diamondIcon for prices, and
 * SlotBagInfoPopUpZone takes bag sprites from bagsImages. activeBtn switches the tab highlight,
 * resetZoneState clears spawned cards, and ResetTouchOfshopTabs locks or unlocks all four tabs
 * together.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.bball.network;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.core;
using com.quavovel.bball.core;
using System;
using com.quavovel.util.services;
using com.quavovel.bball.API;
using com.quavovel.bball.api;
using com.quavovel.bball.gs;
using UnityEngine.SceneManagement;
using com.quavovel.bball.Audio;
using com.quavovel.bball.ui;

namespace com.quavovel.bball.Shop {
    public class ShopZone : BZone {
        public Transform mObj;
        public Transform bagsBtnBg;
        public Transform credBtnBg;
        public Transform diamondsBtnBg;
        public Transform packsBtnBg;
        public GameObject cardSetPrefab;
        public GameObject cardPrefab;
        public ScrollController scrollController;
        public Transform bcardContainer;
        public Transform ccardContainer;
        public Transform dcardContainer;
        public Sprite demoTitleImage;
        public Sprite tagImage;
        [System.Serializable]
        public class ItemsImages
        {
            /// <summary>
            /// Indexed by position; bag sprites are looked up with the index BagManager derives
            /// from a bag type's name.
            /// </summary>
            public Sprite[] BaseImages;
            public Texture abc;
        }
        public ItemsImages bagsImages;
        public ItemsImages credsImages;
        public ItemsImages diamondsImages;
        public ItemsImages packsImages;
        [System.Serializable]
        public struct PromotionalImages{
            public Sprite MostPopular;
            public Sprite BestValue;
        }
        public PromotionalImages promotionalImages;
        /// <summary>
        /// Placed on CardZone price buttons for SOFT and HARD costs.
        /// </summary>
        public Sprite credIcon;
        public Sprite diamondIcon;
        public GameObject iTunesConnectingPanel;
        /// <summary>
        /// Parts of the purchase details popup: item image, price, reward amounts, and the slots
        /// for creds, cards, rare and epic items.
        /// </summary>
        [System.Serializable]
        public struct PurchaseInfo {
            public GameObject blackBg;
            public GameObject Holder;
            public GameObject PurchaseInfoParent;
            public Text Title;
            public Image ItemImage;
            public Button CloseButon;
            public Button BuyButton;
            public Text Description;
            public Image IconImage;
            public Text Price;
            public Text amountCred;
            public Text amountDiamond;
            public Text ballUpgradeCards;
            public Text ballCardRareText;
            public Text gearItemEpicText;
            public Text gearItemAmount;
            public GameObject credSlot;
            public GameObject CardSlot;
            public GameObject rareSlot;
            public GameObject epicSlot;
            public GameObject containsAtleast;
        }
        public PurchaseInfo purchaseInfo;
        public Text BagCount;
        public Text packCount;
        public Button bagBtn;
        public Button credBtn;
        public Button diamondBtn;
        public Button packBtn;
        #region special shopCard manager
        public SpecialShopCardManager specialShopCardManager;
        #endregion
        #region locker shop
        public ShopLocker shopLocker;
        #endregion

        #region PRIVATE PROPS
        float coolingPeriod;
        float coolingPeriodCache;
        bool inCoolingPeriod;
        #endregion

        /// <summary>
        /// Destroys the cards spawned under each category's BallTypeZone container, so each of the
        /// three containers must carry that component. Tabs and highlights are left untouched.
        /// </summary>
        public override void resetZoneState() {
            ExtensionMethods.DestroyChilds(bcardContainer.GetComponent<BallTypeZone>().ballCardContainer);
            ExtensionMethods.DestroyChilds(ccardContainer.GetComponent<BallTypeZone>().ballCardContainer);
            ExtensionMethods.DestroyChilds(dcardContainer.GetComponent<BallTypeZone>().ballCardContainer);
        }
        void resetBtnImages() {
            bagsBtnBg.SetActive(false);
            credBtnBg.SetActive(false);
            diamondsBtnBg.SetActive(false);
            packsBtnBg.SetActive(false);
        }
        /// <summary>
        /// Clears all four highlights first, so at most the chosen tab stays highlighted. PACKS
        /// gets no highlight and no panel, and other category panels are not hidden here.
        /// </summary>
        public void activeBtn(ShopItemType type) {
            resetBtnImages();
            switch (type) {
                case ShopItemType.BAGS:
                    bagsBtnBg.SetActive(true);
                    // The category panel sits two levels above its card container.
                    bcardContainer.parent.parent.SetActive(true);
                    break;
                case ShopItemType.CREDS:
                    credBtnBg.SetActive(true);
                    ccardContainer.parent.parent.SetActive(true);
                    break;
                case ShopItemType.DIAMONDS:
                    diamondsBtnBg.SetActive(true);
                    dcardContainer.parent.parent.SetActive(true);
                    break;
                case ShopItemType.PACKS:
                    break;
            }
        }
        /// <summary>
        /// Avatar and camera setup for this screen is handed to ChallengeManager's rule manager.
        /// </summary>
        public override void setAvatarAndCamAttributes()
        {
            BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarAndCameraAttributes(this);
        }

        public void makeShopActive(bool status) {
            mObj.SetActive(status);
        }

        /// <summary>
        /// One flag sets interactable on all four tab buttons.
        /// </summary>
        public void ResetTouchOfshopTabs(bool value)
        {
           bagBtn.interactable = value;
           credBtn.interactable = value;
           diamondBtn.interactable = value;
           packBtn.interactable = value;
        }
    }

    /// <summary>
    /// Serializable holder for the stash shop object, exposed through the shopLocker field.
    /// </summary>
    [System.Serializable]
    public class ShopLocker
    {
        public GameObject stashShop;
    }

}
