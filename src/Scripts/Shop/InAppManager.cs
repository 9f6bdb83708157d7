/*
 * Runs the shop's in-app purchases. The buy methods record where the purchase came from and pass
 * the product id to the billing singleton. The store callbacks then sort the id into a cred or
 * diamond item, a promotion pack or an unlimited M2G ticket. On success a receipt JSON is built,
 * queued in the stash's unvalidated list, checked by the cross-platform validator and posted to
 * the server, and the item is granted only when the server's inAppValid contains "1" and not "0".
 * isFromPromotion and _cardSelected are set at buy time and read later, so Start_Engine must run
 * before any purchase.
 */
using System;
using System.Collections;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.VFX;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using System.Collections.Generic;
using com.quavovel.bball.listener;
using com.quavovel.bball.download;
using com.quavovel.bball.audio;

namespace com.quavovel.bball.Shop
{
    /// <summary>
    /// Unity adds an InAppZone to the same GameObject, which mZone and the effect and popup prefabs
    /// depend on.
    /// </summary>
    [RequireComponent(typeof(InAppZone))]
    public class InAppManager : BManager,IShop, IInAppBilling
    {
        #region Components and WatchDog bools

        InAppZone _mZone;
        public InAppZone mZone
        {
            get
            {
                // Unity's overloaded equality also treats a destroyed component as null, so the
                // lookup is redone in that case too.
                if (_mZone == null)
                {
                    _mZone = GetComponent<InAppZone>();
                }
                return _mZone;
            }
        }
        #endregion

        #region Unity life cycle
        /// <summary>
        /// Rebuilt for each successful purchase and again when a server reply is accepted, so it
        /// holds the most recent receipt only.
        /// </summary>
        internal iTunesPurchaseReceipt myITunesPurchaseReceipt;
        internal string localizedPriceString;
        CrossPlatformValidator validator;

        /// <summary>
        /// Overwritten by every currency effect, so it refers to the last spawned effect object.
        /// </summary>
        public GameObject diamondFly;

        /// <summary>
        /// Set in OnInAppValidationSuccess and read by sendIapBenefitsConfirmation, including from
        /// the delayed effect callback, so they always describe the last validated purchase.
        /// </summary>
        string verifiedProdId = string.Empty;
        string verifiedTransId = string.Empty;

        void OnDisable()
        {
            Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.topZone.reset();
        }

        /// <summary>
        /// Registers for billing and shop listener callbacks and builds the validator from the
        /// tangle data and bundle identifier; validateInAppPurchase uses that validator, so
        /// purchases must not be checked before this runs.
        /// </summary>
        public void Start_Engine()
        {
            Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.InAppBillingListeners, this);
            Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.shopListner, this);

            validator=new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
        }
        #endregion

        #region Public Shop method
        /// <summary>
        /// Set by buyCred and buyDiamond and read only by AddCurrencyEffect to position the fly
        /// effect.
        /// </summary>
        CardZone _cardSelected;
        /// <summary>
        /// Read when the purchase succeeds and again when it is validated, so it reflects the last
        /// buy call made before those callbacks arrive.
        /// </summary>
        bool isFromPromotion;

        public void shopClick(ShopItemType type)
        {
            isFromPromotion = false;
        }

        public void buyPack(CardZone cardZone, int ClaimableCount)
        {
            isFromPromotion = false;
        }

        public void buyBag(CardZone cardZone, int claimCount)
        {
            isFromPromotion = false;
        }

        public void buyCred(CardZone cardZone, string product_ID, bool isPromotion = false)
        {
            isFromPromotion = isPromotion;
            _cardSelected = cardZone;
            buyItem(product_ID);
        }

        public void buyDiamond(CardZone cardZone, string product_ID, bool isPromotion = false)
        {
            isFromPromotion = isPromotion;
            _cardSelected = cardZone;
            buyItem(product_ID);
        }

        /// <summary>
        /// Leaves _cardSelected untouched, so a card from an earlier cred or diamond purchase stays
        /// selected.
        /// </summary>
        public void buyPromotionPack(string product_ID)
        {
            isFromPromotion = false;
            buyItem(product_ID);
        }

        /// <summary>
        /// Marks the app as busy with an in-app purchase; the success callback sets it back to
        /// finished, but the failure callback leaves this status unchanged.
        /// </summary>
        public void buyItem(string productId)
        {
            iTunesPanelVisibility(true);
            Singleton<InAppBillingManager>.Instance.Buy(productId);
            Singleton<AppStatusManager>.Instance.CurrentAppStatus = AppStatusManager.AppStatus.InAppOnProcess;

        }

        void iTunesPanelVisibility(bool status)
        {
        }

        #endregion

        #region Inteface IInAppBilling
        /// <summary>
        /// Runs once the store controller is ready, so shop prices shown in the UI come from the
        /// store's localized strings.
        /// </summary>
        public void onInAppPurchaseInitialized(IStoreController controller)
        {
            overWriteAllPriceForUI(controller);
        }

        public void onInAppPurchaseClick(string id)
        {

        }

        /// <summary>
        /// getInAppType never returns cred_Diamond; callers pick that value themselves when the
        /// shop lookup finds the id.
        /// </summary>
        enum inappType
        {
            none = 0,
            cred_Diamond = 1,
            promotionPack = 2,
            m2gUnlimitedOneday=3
        };

        /// <summary>
        /// Promotion ids are checked before the unlimited ticket id, so an id that matches both is
        /// treated as a promotion pack; an id that matches neither returns none.
        /// </summary>
        inappType getInAppType(string id)
        {
            //finding promotipn data,if exit then promotion pack purchased
            Promotions[] Promotions = Singleton<ItemsDataManager>.Instance.getPromotionsData();


            int count = Promotions.Length;
            for (int i = 0; i < count; i++)
            {
                if (id == Promotions[i].PromoProductId)
                    return inappType.promotionPack;
            }

            //check for m2G unlimitNow purchase
            var ticketInfo = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GTicketInfo>(m2GDataRetType.ticketInfo);

            string unlimited = ticketInfo.UnlimitedTicketID;
            if (id == unlimited)
                return inappType.m2gUnlimitedOneday;
            
            return inappType.none;
        }

        /// <summary>
        /// Classifies the purchased id and builds a receipt for it; an id classed as none gets no
        /// receipt, is never validated and is never granted.
        /// </summary>
        public void onInAppPurchaseSuccessful(PurchaseEventArgs args)
        {
            Singleton<AppStatusManager>.Instance.CurrentAppStatus = AppStatusManager.AppStatus.InAppFinished;
            iTunesPanelVisibility(false);
            string id = args.purchasedProduct.definition.id;
            // Clearing the recheck flag lets a failure popup appear again for this new purchase.
            isRecheckingfraud = false;
            InAppItemType type = InAppItemType.SoftCurrency;
            ShopCategoryData shopData = new ShopCategoryData();
            ShopItemType shopItem = ShopItemType.None;
            // A match in the diamond or cred lists skips the promotion and ticket checks entirely.
            bool isCredOrDiamond = getShopData_ShopItem(id, out shopData, out shopItem);

            inappType thatispackage = inappType.cred_Diamond;
            if (!isCredOrDiamond)
                thatispackage = getInAppType(id);
            if (thatispackage == inappType.cred_Diamond)
            {
                // The product id and cost come from the matched shop entry rather than from the
                // store product.
                modifyiTunesPurchaseReceipt(args, shopData.Product_ID, shopData.LocalizedCost);
            }
            else if (thatispackage == inappType.m2gUnlimitedOneday)
            {
                var ticketInfo = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GTicketInfo>(m2GDataRetType.ticketInfo);
                modifyiTunesPurchaseReceipt(args, ticketInfo.UnlimitedTicketID, ticketInfo.unlimitedTicketCost.ToString());

            }
            else if (thatispackage == inappType.promotionPack)
            {
                Promotions promotions = null;
                // This lookup also marks the matching profile promotion as claimed and syncs the
                // promotion entries, before any validation has happened.
                getPromotionsData(id, out promotions);

                modifyiTunesPurchaseReceipt(args, promotions.PromoProductId, promotions.PromoPopCost);
            }
            // Asks the UI manager for a sync with an argument of 5.
            Singleton<UIManager>.Instance.ScheduleSync(5);
        }

        //from Singleton<M2GManager>.Instance.m2gTicketManager class
        private void unlimiteEnergy()
        {
            Singleton<M2GManager>.Instance.m2gTicketManager.successfulPurchase();
        }

        void openBag(string bagString)
        {
            // Every registered stash listener is asked to show the bag.
            Singleton<AllListeners>.Instance.stashListeners.ForEach(x =>
            {
                x.showBags(bagString);

            });
        }

        #region Utility Methods
        /// <summary>
        /// Searches the diamond list first and then the cred list, and returns true on the first id
        /// match with that entry and its category. On a miss it returns false, shopItem is PACKS,
        /// and shopData is the last diamond entry read or a new empty one if the diamond list is
        /// empty.
        /// </summary>
        public bool getShopData_ShopItem(string id, out ShopCategoryData shopData, out ShopItemType shopItem)
        {
            //find shop data,if shop data not null then item is either cred or dimaond
            var UIManager = Singleton<UIManager>.Instance;
            bool found = false;

            int shopCategoryItemCount = UIManager.getShopData<int>
                              (shopDataRetType.shopCategoryItemCount, ShopItemType.DIAMONDS);

            shopData = new ShopCategoryData();
            // PACKS is only a placeholder for a miss; callers read the outputs only when the
            // method returns true.
            shopItem = ShopItemType.PACKS;
            for (int i = 0; i < shopCategoryItemCount; i++)
            {
                string id_fromStore = id;
                shopData = UIManager.getShopData<ShopCategoryData>
                    (shopDataRetType.shopCategoryItemData, ShopItemType.DIAMONDS, i);
                if (id_fromStore == shopData.Product_ID)
                {

                    shopData = UIManager.getShopData<ShopCategoryData>
                      (shopDataRetType.shopCategoryItemData, ShopItemType.DIAMONDS, i);
                    found = true;
                    shopItem = ShopItemType.DIAMONDS;
                    break;
                }
            }
            // The cred list is scanned only when no diamond entry matched, so an id in both lists
            // resolves to DIAMONDS.
            if (!found)
            {
                shopCategoryItemCount = UIManager.getShopData<int>
                                  (shopDataRetType.shopCategoryItemCount, ShopItemType.CREDS);

                for (int i = 0; i < shopCategoryItemCount; i++)
                {

                    if (id == UIManager.getShopData<ShopCategoryData>
                        (shopDataRetType.shopCategoryItemData, ShopItemType.CREDS, i).Product_ID)
                    {

                        shopData = UIManager.getShopData<ShopCategoryData>
                         (shopDataRetType.shopCategoryItemData, ShopItemType.CREDS, i);
                        shopItem = ShopItemType.CREDS;

                        found = true;
                        break;
                    }
                }
            }
            if (found)
                return true;

            return false;
        }
        /// <summary>
        /// Finds the first promotion whose product id matches. For that promotion, the profile
        /// entry with the same PromotionID gets HasClaimed "1", and syncPromoDetails is sent for
        /// every profile promotion entry, not only the matching one.
        /// </summary>
        private void getPromotionsData(string id, out Promotions promotions)
        {
            //finding promotipn data,if exit then promotion pack purchased
            Promotions[] Promotions = Singleton<ItemsDataManager>.Instance.getPromotionsData();
            int index = 0;

            int count = Promotions.Length;
            for (int i = 0; i < count; i++)
            {
                if (Promotions[i].PromoProductId == id)
                {
                    index = i;
                    for (int j = 0;
                        j <
                        Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo.Count; j++)
                    {
                        if (
                            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo[j]
                                .PromotionID ==
                            Promotions[i].PromotionID)
                        {
                            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo[j].HasClaimed = "1";
                        }
                        Singleton<DashboardManager>.Instance.syncPromoDetails(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo[j], (a) =>
                    {
                        });
                    }

                    break;
                }
            }
            // If no promotion matches, index stays 0 and the first promotion is returned; an empty
            // array makes this indexing throw.
            promotions = Promotions[index];
        }
        #endregion

        #endregion

        #region Inteface IInAppBilling faild
        /// <summary>
        /// Re-enables shop clicks and then classifies the id the same way as the success path. Only
        /// an unlimited ticket purchase is reported back, to the ticket manager.
        /// </summary>
        public void onInAppPurchaseFailed(string id, string amount)
        {
            iTunesPanelVisibility(false);
            Singleton<UIManager>.Instance.gameUIManager.shopManager.setClickActive(true);

            ShopCategoryData shopData = new ShopCategoryData();
            ShopItemType shopItem = ShopItemType.None;
            bool isCredOrDiamond = getShopData_ShopItem(id, out shopData, out shopItem);

            inappType thatispackage = inappType.cred_Diamond;
            if (!isCredOrDiamond)
                thatispackage = getInAppType(id);


            if (thatispackage == inappType.m2gUnlimitedOneday)
            {
                Singleton<M2GManager>.Instance.m2gTicketManager.unSuccessfulPurchase();
            }

        }
        #endregion

        #region Local methods

        //if cred or dimaond pack purchase,update CurrencyValue
        void AddCurrency(ShopCategoryData shopData, ShopItemType shopItem)
        {
            // Any category other than DIAMONDS keeps the SOFT default.
            CurrencyType type = CurrencyType.SOFT;
            if (shopItem == ShopItemType.CREDS)
            {
                type = CurrencyType.SOFT;
            }
            else if (shopItem == ShopItemType.DIAMONDS)
            {
                type = CurrencyType.HARD;
            }
            // The float Value is truncated, so a Value of 99.9 grants 99.
            int value = (int)shopData.Value;
            CurrencySourceType cst = CurrencySourceType.IN_APP;

            var FirstIAP = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FirstIAP;

            //if first time purchase from credPromoPack,give him promotion bonus
            if (isFromPromotion)
            {
                // On a first purchase from a promotion the amount is scaled; for example, a Value
                // of 1000 with a multiplier of 1.5 gives 1500, and FirstIAP is set to 1 so the
                // bonus applies once.
                float offerMuliplier = Singleton<UIManager>.Instance.getRewardPromotionData<float>(rewardPromotionRetType.offerMultiplier);
                cst = CurrencySourceType.CRED_MADNESS_PROMO;
                if (FirstIAP == 0)//iFirst time purchase from this pack
                {
                    value = (int)(shopData.Value * offerMuliplier);
                    Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FirstIAP = 1;
                }
            }

            //if no first IAP transcation,make it 1
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FirstIAP == 0)
            {
                // Any first purchase, promotional or not, sets FirstIAP, which rules out the
                // promotion bonus on later purchases.
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FirstIAP = 1;
            }

            // The balance is updated here without display, and the effect's first hit later calls
            // addCurrency with the same type, amount and source.
            Singleton<CurrencyManager>.Instance.addCurrencyNoDisplay(type, value, true);

            //updating
            AddCurrencyEffect(type, value, cst);
        }

        /// <summary>
        /// Spawns the diamond or cred fly effect, sets its start and target positions, and hooks
        /// the balance update and benefit confirmation to the effect's first hit. The shop tabs are
        /// locked while it plays.
        /// </summary>
        void AddCurrencyEffect(CurrencyType currency, int amount, CurrencySourceType csType)
        {
            try
            {
                // Only SOFT uses the cred effect; every other currency uses the diamond effect.
                diamondFly = Instantiate((currency != CurrencyType.SOFT ? mZone.diamondAdditionEffect : mZone.credAdditionEffect));
                var eM = diamondFly.GetComponentInChildren<EffectManager>();

                // The effect starts 100 units below the selected card for diamonds; without a
                // selected card it keeps the prefab's own position.
                if (currency == CurrencyType.HARD)
                {
                    //update diamond fly position only if card has been seleceted.   
                    if (_cardSelected != null)
                        eM.transform.position = _cardSelected.baseImg.transform.position - new Vector3(0, 100, 0);

                    // Converting the top-panel icon's position to screen space and back through
                    // the main camera gives the effect a target in world space.
                    eM.target.position =
                                    Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(
                                        Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.DiamondImage.transform.position));
                }
                else if (currency == CurrencyType.SOFT)
                {
                    // Plain cred purchases start 50 units below the card, while cred madness
                    // promotions always start from the promo coin position.
                    if (csType != CurrencySourceType.CRED_MADNESS_PROMO)
                    {
                        if (_cardSelected != null)
                            eM.transform.position = _cardSelected.baseImg.transform.position - new Vector3(0, 50, 0); ;
                        eM.target.position =
                                    Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(
                                        Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.CredImage.transform.position));
                    }
                    else
                    {
                        eM.transform.position =
                            Singleton<UIManager>.Instance.gameUIManager.mZone.credMadnessPromoCoinPos.transform.position;
                        eM.target.position =
                                   Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(
                                       Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.CredImage.transform.position));
                    }
                }
                // For cred and diamond items, the server benefit confirmation is sent only from
                // this callback, so it depends on the effect actually reaching its first hit.
                eM.firstHitCallBack =
                () =>
                {
                    Singleton<CurrencyManager>.Instance.addCurrency(csType, currency, amount, true, 50);
                    sendIapBenefitsConfirmation();
                };
                eM.playEffect(claimCredSFX.ShopCred);
                // The shop tabs stay untouchable until activateTouchTab runs 1.5 seconds later.
                // Invoke finds these methods by their string names, so renaming them breaks the
                // delayed calls without an error.
                Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.ResetTouchOfshopTabs(false);
                if (csType == CurrencySourceType.CRED_MADNESS_PROMO)
                {
                    Invoke("disableCredBoostGameObj", 2.5f);
                }
                Invoke("activateTouchTab", 1.5f);
            }
            catch (Exception ex)
            {
                // On any exception the tabs are unlocked at once. If the exception comes before
                // the callback is assigned, neither the displayed addCurrency nor the confirmation
                // runs.
                activateTouchTab();
            }

        }

        void disableCredBoostGameObj()
        {
            Singleton<UIManager>.Instance.gameUIManager.credboostManager.disbaleCurrentGameObject();

        }

        void activateTouchTab()
        {
            Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.ResetTouchOfshopTabs(true);
        }

        //after getting success response from iTunes,sent this data shopData on server 
        void savePurchaseInBackend(ShopCategoryData shopData)
        {
            try
            {
                // Sends the cost currency and product id; the empty callback means the server
                // reply is ignored.
                Singleton<DashboardManager>.Instance.sendSavePurchasedOrder(
                    new SavePurchasedOrder(shopData.CostCurrency.ToString(), shopData.Product_ID), (a) =>
                    {
                    });
            }
            catch (Exception ex)
            {

            }
        }
        void UpdateVisual()
        {
            StartCoroutine(ShowFacebookLoginPopUp());
        }

        IEnumerator ShowFacebookLoginPopUp()
        {
            // The two-second wait runs before shop clicks are re-enabled and before a player who
            // is not logged in to Facebook is asked to register.
            yield return new WaitForSeconds(2f);
            Singleton<UIManager>.Instance.gameUIManager.shopManager.setClickActive(true);
            bool check = Singleton<FacebookManager>.Instance.IsFBLoggedIn();
            if (check == false)
            {
                BManager<GameManager>.Instance.showGenericPopup("PLEASE REGISTER TO SHARE YOUR PURCHASES ON OTHER DEVICES", "FB", string.Empty);
            }
            yield break;
        }

        /// <summary>
        /// Builds the receipt sent for validation: the product, price, currency and quantity are
        /// filled in first, and then the store's receipt JSON is overlaid. It is serialized, queued
        /// in the stash's unvalidated purchases and passed to runFraudDetection.
        /// </summary>
        void modifyiTunesPurchaseReceipt(PurchaseEventArgs args,string Product_ID,string LocalizedCost)
        {
            string googleReceipt = args.purchasedProduct.receipt;
            ProductMetadata data = args.purchasedProduct.metadata;

            myITunesPurchaseReceipt = new iTunesPurchaseReceipt();
            myITunesPurchaseReceipt.product_id = Product_ID;
            string currecny = data.isoCurrencyCode;
            // localizedPrice is a decimal, and its string form later has to parse as a float in
            // OnInAppValidationSuccess.
            myITunesPurchaseReceipt.amount = data.localizedPrice.ToString();
            myITunesPurchaseReceipt.currency = currecny;
            //for promotions credits should be accounted for
            myITunesPurchaseReceipt.quantity = getQuantity(Product_ID).ToString();
            if (isFromPromotion)
            {
                var FirstIAP = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FirstIAP;

                //if first time purchase from credPromoPack,give him promotion bonus
                if (FirstIAP == 0)//iFirst time purchase from this pack
                {
                    float offerMuliplier = Singleton<UIManager>.Instance.getRewardPromotionData<float>(rewardPromotionRetType.offerMultiplier);
                    // Matches the bonus AddCurrency grants; for example, a quantity of 1000 with a
                    // multiplier of 1.5 is reported as "1500".
                    myITunesPurchaseReceipt.quantity = ((int)(getQuantity(Product_ID) * offerMuliplier)).ToString();
                }
            }
            // Fields in the store receipt JSON with matching names replace the values set above,
            // and fields it lacks keep them.
            JsonUtility.FromJsonOverwrite(googleReceipt, myITunesPurchaseReceipt);
            googleReceipt = JsonUtility.ToJson((myITunesPurchaseReceipt));

            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.notValidedPurchases.Add(googleReceipt);
            runFraudDetection(googleReceipt);

        }

        /// <summary>
        /// These two flags, with genericPopupInScreen, decide which popups createGenericPopup lets
        /// through.
        /// </summary>
        bool fraudDetectionFailed = false;
        bool isRecheckingfraud = false;
        /// <summary>
        /// A receipt that passes local validation is posted to the server. A reply containing
        /// "error", in any case, shows the failure popup and schedules another attempt one frame
        /// later, so attempts repeat until a reply without "error" arrives.
        /// </summary>
        public void runFraudDetection(string receipt)
        {
            bool validPurchase = validateInAppPurchase(receipt);
            if (validPurchase)
            {
                Singleton<DashboardManager>.Instance.saveInAppOrder(receipt, (result) =>
                {
                    Debug.Log("result received from fraud detection: " + result);

                    if (result.ToString().ToLower().Contains("error")) //it is not the result came from server;
                    {
                        fraudDetectionFailed = true;
                        createGenericPopup(false);
                        StartCoroutine(RecheckFraudDetection(receipt));
                    }
                    else
                    {
                        // Any reply without "error" removes the receipt from the unvalidated
                        // queue, even when the server marks the purchase invalid.
                        Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.notValidedPurchases.Remove(receipt);
                        myITunesPurchaseReceipt = new iTunesPurchaseReceipt();
                        JsonUtility.FromJsonOverwrite(receipt, myITunesPurchaseReceipt);
                        inAppResponse response = new inAppResponse();
                        JsonUtility.FromJsonOverwrite(result, response);

                        // "0" is tested first, so a value containing both digits counts as invalid
                        // and grants nothing.
                        if (response.inAppValid.ToLower().Contains("0")) //fraud detection failed from server side
                        {
                        }
                        else if (response.inAppValid.ToLower().Contains("1")) // succesful check from server side
                        {
                            OnInAppValidationSuccess(receipt);
                        }
                        // Every reply without "error" leads to the delayed click re-enable and the
                        // login prompt, whether or not the item was granted.
                        UpdateVisual();
                    }
                });
            }
            else
            {
                // A local validation failure drops the receipt from the queue without contacting
                // the server.
                fraudDetectionFailed = true;
                createGenericPopup(false);
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.notValidedPurchases.Remove(receipt);
            }
        }

        /// <summary>
        /// JsonUtility needs Serializable, and the field name must match the server's JSON key.
        /// </summary>
        [Serializable]
        class inAppResponse
        {
            public string inAppValid;
        }
        /// <summary>
        /// Returns false only when Validate throws IAPSecurityException; any other exception type
        /// is not caught here and reaches runFraudDetection.
        /// </summary>
        bool validateInAppPurchase(string receipt)
        {
            bool validPurchase = true;
            try
            {
                IPurchaseReceipt[] result = validator.Validate(receipt);
                foreach (IPurchaseReceipt productReceipt in result)
                {
                    GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                    if (null != google)
                    {
                    }
                }
            }
            catch (IAPSecurityException)
            {
                validPurchase = false;
            }
            return validPurchase;
        }

        /// <summary>
        /// Runs after the server accepts the receipt. It records the verified product and
        /// transaction ids, logs the purchase to Facebook and grants the item by category.
        /// </summary>
        void OnInAppValidationSuccess(string receipt)
        {
            verifiedProdId = string.Empty;
            verifiedTransId = string.Empty;

            ShopCategoryData shopData = new ShopCategoryData();
            ShopItemType shopItem = ShopItemType.None;

            iTunesPurchaseReceipt receiptTemp = new iTunesPurchaseReceipt();
            JsonUtility.FromJsonOverwrite(receipt, receiptTemp);
            createGenericPopup(true);

            verifiedProdId = receiptTemp.product_id;
            verifiedTransId = receiptTemp.TransactionID;

            // amount must parse as a float, or this throws before any item is granted.
            Singleton<FacebookManager>.Instance.LogPurchaseEvent(float.Parse(receiptTemp.amount), receiptTemp.currency, receiptTemp.product_id);
            bool isCredOrDiamond = getShopData_ShopItem(receiptTemp.product_id, out shopData, out shopItem);


            inappType thatispackage = inappType.cred_Diamond;
            if (!isCredOrDiamond)
                thatispackage = getInAppType(receiptTemp.product_id);


            if (thatispackage == inappType.cred_Diamond)
            {
                // The confirmation for currency is sent later from the fly effect callback instead
                // of here.
                AddCurrency(shopData, shopItem);
            }
            else if (thatispackage == inappType.m2gUnlimitedOneday)
            {
                unlimiteEnergy();
                sendIapBenefitsConfirmation();
            }
            else if (thatispackage == inappType.promotionPack)
            {
                Promotions promotions = null;
                // This lookup runs again, so the claimed flag is set and the promotions are synced
                // a second time.
                getPromotionsData(receiptTemp.product_id, out promotions);
                openBag(promotions.RewardBagType.ToString());
                sendIapBenefitsConfirmation();
            }
        }

        void sendIapBenefitsConfirmation()
        {
            Singleton<DashboardManager>.Instance.confirmIapBenefit(verifiedProdId, verifiedTransId, (result) =>
            {
            });
        }

        /// <summary>
        /// Setting the flag before the retry means later failures inside the retry loop do not open
        /// more failure popups.
        /// </summary>
        IEnumerator RecheckFraudDetection(string receipt)
        {
            isRecheckingfraud = true;
            yield return new WaitForEndOfFrame();
            runFraudDetection(receipt);
        }
        bool genericPopupInScreen = false;
        /// <summary>
        /// A success popup is shown only after an earlier failure, failure popups are skipped while
        /// a recheck is running, and only one popup is shown at a time. For example, after one
        /// error reply, then a retry and then a valid reply, the failure popup appears once, and
        /// the success popup appears only if the failure popup was already closed; otherwise
        /// fraudDetectionFailed stays true.
        /// </summary>
        void createGenericPopup(bool successful)
        {
            if (fraudDetectionFailed == false)
                if (successful)
                    return;
            if (isRecheckingfraud == true && successful == false)
                return;
            if (genericPopupInScreen)
                return;
            genericPopupInScreen = true;
            if (successful)
            {
                fraudDetectionFailed = false;
            }

            //instantiate pop up
            GenericPopUpZone popUp = Instantiate(mZone.genericPopupWithButton).GetOrAddComponent<GenericPopUpZone>();
            popUp.transform.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform, false);

            if (successful)
            {
                popUp.bodyText.text = "Your last purchase validated successfully & item added in your account.";
                popUp.heading.text = "Congrats...";
                // Stops every coroutine on this component, including a pending recheck.
                StopAllCoroutines();
                isRecheckingfraud = false;
            }
            else
            {
                popUp.bodyText.text = "Something went wrong with your order. Rest assured your purchase is safe. Please proceed to provide us the order information";
                popUp.heading.text = "Something wrong...";
            }

            //method call on positive button
            popUp.PositiveButton.onClick.AddListener(() =>
            {
                popUp.PositiveButton.onClick.RemoveAllListeners_Callback(popUp.PositiveButton);
                // Clearing the flag lets the next popup be shown.
                genericPopupInScreen = false;
                Destroy(popUp.gameObject);
            });

            //method call on close button
            popUp.CloseButton.onClick.AddListener(() =>
            {
                popUp.CloseButton.onClick.RemoveAllListeners_Callback(popUp.PositiveButton);
                genericPopupInScreen = false;
                Destroy(popUp.gameObject);
            });
        }
        #endregion


        #region alter price according to ios

        /// <summary>
        /// Pushes every store product's localized price to the item data, keyed by its
        /// store-specific id. localizedPriceString ends up holding the last product's price.
        /// </summary>
        void overWriteAllPriceForUI(IStoreController controller)
        {
            for (int i = controller.products.all.Length, j = 0; j < i; j++)
            {
                string id_fromStore = controller.products.all[j].definition.storeSpecificId;
                localizedPriceString = controller.products.all[j].metadata.localizedPriceString;
                Singleton<ItemsDataManager>.Instance.shopItemDataClass.updatePriceFromiTunes(id_fromStore, controller.products.all[j].metadata.localizedPriceString);
            }
        }

        /// <summary>
        /// Gives the quantity that goes into the receipt: the shop Value for a cred or diamond id,
        /// and 0 for promotion or ticket ids.
        /// </summary>
        float getQuantity(string Product_ID)
        {
            ShopCategoryData shopData = new ShopCategoryData();
            ShopItemType shopItem = ShopItemType.None;
            bool isCredOrDiamond = getShopData_ShopItem(Product_ID, out shopData, out shopItem);
            if (isCredOrDiamond)
            {
                return shopData.Value;
            }
            return 0;
        }

        #endregion

        #region M2G methods
        /// <summary>
        /// Goes through buyItem without touching isFromPromotion or _cardSelected, so both keep
        /// their values from the previous buy call.
        /// </summary>
        public void buyM2GEnergyForDay(string productID)
        {
            buyItem(productID);
        }
        #endregion

    }

}
