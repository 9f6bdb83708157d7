/*
 * Drives the shop screen. It builds card views for bag, cred and diamond offers from data fetched
 * through UIManager and PromotionsDataManager, scrolls the view to a requested section, and
 * handles bag and pack purchases. A card tap is not handled directly: the callback given to each
 * card calls every entry in the AllListeners shop listener list, which this component joins in
 * Awake, and that leads back into buyBag or buyPack. Those methods either claim a bag already
 * earned or open the purchase popup. The popup's buy handler checks currency against the cost for
 * the player's unlocked arena, saves the bag to the stash, charges the currency unless it is the
 * FTUE pack, and records the purchase. requestType is shared state: click handlers set it, and
 * reArrangeScrollView consumes and clears it once the cards exist.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.quavovel.bball.Shop
{
    /// <summary>
    /// RequireComponent makes Unity add a ShopZone to the same GameObject, which the sZone getter
    /// below depends on.
    /// </summary>
    [RequireComponent(typeof(ShopZone))]
    public class ShopManager : BManager, IShop
    {
        private ShopInfo info;
        private ShopZone _sZone;
        /// <summary>
        /// Pending scroll target. The click handlers and shopClick set it; reArrangeScrollView
        /// reads it and resets it to None.
        /// </summary>
        private ShopItemType requestType = ShopItemType.None;
        private int credTire1;
        private int credTire3;
        private int diamondTier1;
        private int diamondTier2;
        private int gear1;
        private int gear2;
        /// <summary>
        /// Records the section container of the last card whose callback ran; it is set before the
        /// purchase listeners are called.
        /// </summary>
        private Transform currentActiveParent;
        public ShopZone sZone
        {
            get
            {
                // Fetches the ShopZone lazily and caches it, so the lookup runs only once. Because
                // of RequireComponent, the lookup finds a component on this object.
                if (_sZone == null)
                {
                    _sZone = GetComponent<ShopZone>();
                }
                return _sZone;
            }
        }
        int widthOfSet = 640;

        void Awake()
        {
            // Registers this manager as a shop listener. The card callbacks broadcast buyBag,
            // buyPack, buyCred and buyDiamond to that list, so without this line card taps would
            // not reach the purchase code here.
            Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.shopListner, this);
        }

        void OnEnable()
        {
            // Applies the ShopZone avatar and camera settings each time the shop object is
            // enabled, not only on the first enable.
            sZone.setAvatarAndCamAttributes();
        }
        
        void OnDisable()
        {
            // When the shop closes, the main bottom-bar shop button goes back to its normal sprite
            // from the in-app manager.
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.shop.GetComponent<BImage>().sprite = Singleton<UIManager>.Instance.inAppManager.mZone.ShopNormal;
        }

        #region callbackFromButton
        public void onClickBag()
        {
            Debug.LogError("Bag Clicked");
            // An empty bag container means the cards have not been built yet, so the full build
            // runs through shopClick. Otherwise the existing bag section is activated without
            // rebuilding.
            if (sZone.bcardContainer.childCount == 0)
            {
                shopClick(ShopItemType.BAGS);
            }
            else
            {
                sZone.activeBtn(ShopItemType.BAGS);
            }
        }

        public void onClickCred()
        {
            Debug.LogError("Cred Clicked");
            // Scrolls to position 3 at once and also leaves CREDS pending, so the next
            // reArrangeScrollView call scrolls there again and then clears it.
            requestType = ShopItemType.CREDS;
            sZone.scrollController.calculatePosition(3);
        }

        public void onClickDiamond()
        {
            Debug.LogError("Diamond Clicked");
            // Same as the cred handler, with position 4 for the diamond section.
            requestType = ShopItemType.DIAMONDS;
            sZone.scrollController.calculatePosition(4);
        }

        public void onClickPack()
        {
          
        }

        #endregion

        IEnumerator initiateCards(ShopInfo info)
        {
            // Builds the shop cards once per populated shop and then scrolls. The zone state is
            // reset on every call, but cards are only created while the inner card container of
            // the bag section is still empty, so repeated calls do not duplicate cards.
            sZone.resetZoneState();

            if(sZone.bcardContainer.GetComponent<BallTypeZone>().ballCardContainer.childCount == 0)
            {
                if (info.bags != null)
                {
                    // Each yield on StartCoroutine waits for that section's coroutine to finish.
                    // Sections are therefore filled in order: bags, then creds, then diamonds. A
                    // null list skips its section.
                    yield return StartCoroutine(populateCards(info.bags, ShopItemType.BAGS, sZone.bcardContainer));

                }
                if (info.creds != null)
                {
                    yield return StartCoroutine(populateCards(info.creds, ShopItemType.CREDS, sZone.ccardContainer));
                }
                if (info.diamonds != null)
                {
                    yield return StartCoroutine(populateCards(info.diamonds, ShopItemType.DIAMONDS, sZone.dcardContainer));
                }
            }
            // Runs whether or not cards were built, so a pending requestType is always consumed
            // here.
            reArrangeScrollView();
        }


        private void reArrangeScrollView()
        {
            // Maps the pending section to a scroll position index: BAGS to 1, CREDS to 3, DIAMONDS
            // to 4. Any other value, including None, leaves the scroll position unchanged.
            switch (requestType)
            {
                case ShopItemType.BAGS:
                    sZone.scrollController.calculatePosition(1);
                    break;
                case ShopItemType.CREDS:
                    sZone.scrollController.calculatePosition(3);
                    break;
                case ShopItemType.DIAMONDS:
                    sZone.scrollController.calculatePosition(4);
                    break;
            }
            // Clearing here stops a later rebuild from jumping back to an old request.
            requestType = ShopItemType.None;

        }

        IEnumerator populateCards(IList<ShopInfo.Card> info, ShopItemType type, Transform parent)
        {
            // Creates one card per entry under the section's inner container. The card's list
            // index is what the callback later uses as info[m_cz.cardId], so each card's id must
            // equal its position in the list; getShopData keeps this by using the loop index as
            // the id.
            int totalCardCount = info.Count;

            // The parent passed in is a section root. Cards go into its BallTypeZone's
            // ballCardContainer, not directly under the parent.
            BallTypeZone btZone = parent.GetComponent<BallTypeZone>();
            Transform cardsContainer = btZone.ballCardContainer;

            for (int i = 0; i < totalCardCount; i++)
            {
                GameObject go = Instantiate(sZone.cardPrefab);
                go.transform.SetParent(cardsContainer);
                // SetParent keeps world position by default, which can change the local scale, so
                // the scale is forced back to one.
                go.transform.localScale = Vector3.one;
                CardZone mCardZone = go.GetComponent<CardZone>();

                ShopItemType t = type;
                // Gives both buttons a readable name with a one-based index. For example, the
                // second cred card becomes "GET CREDS 2".
                mCardZone.click.gameObject.name = "GET " + t + " " + (i + 1);
                mCardZone.bgBtn.gameObject.name = "GET " + t + " " + (i + 1);
                // The callback receives the tapped card's own CardZone (m_cz). Bags and packs pass
                // the list entry's countToClaim; creds and diamonds pass the card's product_ID.
                // Cred and diamond taps also call setClickActive(false) after the broadcast.
                mCardZone.setData(info[i], type, (m_cz) =>
                {
                    currentActiveParent = parent;
                    switch (t)
                    {
                        case ShopItemType.BAGS:
                            Singleton<AllListeners>.Instance.shopListner.ForEach(x => x.buyBag(m_cz, info[m_cz.cardId].countToClaim));
                            break;
                        case ShopItemType.CREDS:
                            Singleton<AllListeners>.Instance.shopListner.ForEach(x => x.buyCred(m_cz, m_cz.product_ID));
                            setClickActive(false);
                            break;
                        case ShopItemType.DIAMONDS:
                            Singleton<AllListeners>.Instance.shopListner.ForEach(x => x.buyDiamond(m_cz, m_cz.product_ID));
                            setClickActive(false);
                            break;
                        case ShopItemType.PACKS:
                            Singleton<AllListeners>.Instance.shopListner.ForEach(x => x.buyPack(m_cz, info[m_cz.cardId].countToClaim));
                            break;
                    }
                });
            }
            // Waits one frame after every card of this section has been created, before
            // initiateCards moves on.
            yield return null;
        }

        public void setClickActive(bool status)
        {
        }

        //Called when the user clicks on the shop button in the game
        #region CallbackFromShopButton
        public void shopClick(ShopItemType type)
        {
            // Marks the bag section as the scroll target and starts the card build with freshly
            // gathered shop data.
            requestType = ShopItemType.BAGS;
            StartCoroutine(initiateCards(getShopData()));
        }
        #endregion

        #region Callback after card is clicked

        //Called when the user clicks on the pack button in shop
        public void buyPack(CardZone cardZone, int ClaimableCount)
        {
            // Reads the pack's category data by card id. A positive claimable count claims the
            // pack's bag type right away; otherwise the purchase popup opens. In both cases the
            // card is rebuilt afterwards.
            int cardID = cardZone.cardId;
            ShopCategoryData cardData;
            cardData = new ShopCategoryData();
            cardData = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.PACKS, cardID);
            if (ClaimableCount > 0)
            {
                claimBag(cardData.bagType.ToString());
            }
            else
            {
                showPurchaseInfo(cardData, cardZone, BagPackType.PACK, cardData.bagType.ToString());
            }
            UpdatePackUI(cardData, cardZone);

        }

        //Called when the user clicks on the bag/normal button in the shop
        public void buyBag(CardZone cardZone, int ClaimableCount)
        {
            // Loads the bag data for this card. A positive claimable count claims the bag at once;
            // otherwise the purchase popup opens. The card is then rebuilt with fresh data.
            int cardID = cardZone.cardId;
            ShopCategoryData cardData;
            cardData = new ShopCategoryData();
            cardData = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.BAGS, cardID);

            // First-time-user rule. With exactly 3 matches played, the FTUE flag below 1 (GetInt
            // returns 0 when the key is absent) and a GoldBag card, the bag is treated as an
            // FTUEPack. The flag is set to 1 only when the bag is actually claimed, so opening the
            // popup alone does not use up the offer.
            int gamesPlayed = Singleton<DashboardManager>.Instance.dashboardInfo.TOTAL_MATCHES();
            if (gamesPlayed== 3 && PlayerPrefs.GetInt("FTUE_PACK_ACHVD") < 1 && cardData.bagType == RewardBagType.GoldBag)
            {
                cardData.bagType = RewardBagType.FTUEPack;

                if (ClaimableCount > 0)
                    PlayerPrefs.SetInt("FTUE_PACK_ACHVD",1);
            }

            if (ClaimableCount > 0)
            {
                claimBag(cardData.bagType.ToString());
            }
            else
            {
                showPurchaseInfo(cardData, cardZone, BagPackType.BAG,cardData.bagType.ToString());
            }
            UpdateBagUI(cardData, cardZone);
        }

        //Called when the user claims the Bag then the bag slot associated with that bag type is made active
        public void claimBag(string bagString,int slotIndex = -1)
        {
            // Tells every stash listener to show the bag (slot -1 when no slot is given). It then
            // removes the bag string from the new-bags list and refreshes the bottom-bar badge
            // with the remaining count, in that order, so the badge never counts the bag just
            // claimed.
            Singleton<AllListeners>.Instance.stashListeners.ForEach(x => x.showBags(bagString, slotIndex));
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentNewBagsInStash.Remove(bagString);
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setBagCount(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentNewBagsInStash.Count);
        }

        /// <summary>
        /// Rebuilds the card's data from the given category data and the current promotion for this
        /// card id. It then rebinds the card's callback to send buyBag to all shop listeners with
        /// this new card's countToClaim. The callback uses the captured cardZone, not its m_cz
        /// argument.
        /// </summary>
        private void UpdateBagUI(ShopCategoryData myBagData, CardZone cardZone) {
     
            int cardID = cardZone.cardId;
            UIManager uiMan = Singleton<UIManager>.Instance;
            PromotionsDataManager promomentionMan = Singleton<PromotionsDataManager>.Instance;

            ShopInfo.Card card = new ShopInfo.Card(cardID, myBagData, ShopItemType.BAGS,
                             promomentionMan.getPromotionDataForCard<PromotionCard>(
                             promotionsDataRetType.promotionOnCard, ShopItemType.BAGS, cardID),
                             sZone.bagsImages, sZone.promotionalImages);

            cardZone.setData(card, ShopItemType.BAGS, (m_cz) =>
            {
                Singleton<AllListeners>.Instance.shopListner.ForEach(x => x.buyBag(cardZone, card.countToClaim));
            });
        }

        private void UpdatePackUI(ShopCategoryData myBagData, CardZone cardZone)
        {
            int cardID = cardZone.cardId;
            UIManager uiMan = Singleton<UIManager>.Instance;
            PromotionsDataManager promomentionMan = Singleton<PromotionsDataManager>.Instance;
            // The data passed in is replaced by a fresh PACKS lookup for this card id, so the card
            // always shows current pack data whatever the caller passed.
            myBagData = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.PACKS, cardID);
            ShopInfo.Card card = new ShopInfo.Card(cardID, myBagData, ShopItemType.PACKS,
                             promomentionMan.getPromotionDataForCard<PromotionCard>(
                             promotionsDataRetType.promotionOnCard, ShopItemType.PACKS, cardID),
                             sZone.packsImages, sZone.promotionalImages);

            cardZone.setData(card, ShopItemType.PACKS, (m_cz) =>
            {
                Singleton<AllListeners>.Instance.shopListner.ForEach(x => x.buyPack(cardZone, card.countToClaim));

            });

        }

        

        /// <summary>
        /// Fills the shared purchase popup from the card's visible texts and sprites and the bag's
        /// reward table, then shows it. It wires the buy and close buttons for this bag. bagId is
        /// the bag type's name and is used to find the matching reward entry.
        /// </summary>
        private void showPurchaseInfo(ShopCategoryData myBagData, CardZone cardZone, BagPackType bagPackType,string bagId)
        {
            ShopZone.PurchaseInfo purchaseInfo = sZone.purchaseInfo;
            
            // The close button is shown by default; the FTUE branch below hides it again.
            purchaseInfo.CloseButon.SetActive(true);

            int cardID = cardZone.cardId;
            purchaseInfo.IconImage.sprite = cardZone.currencyIcon.sprite;
            purchaseInfo.IconImage.SetActive(true);
            purchaseInfo.Price.text = cardZone.InGameMoneyPrice.text;
            purchaseInfo.Title.text = cardZone.title.text;
            purchaseInfo.Description.text = myBagData.Description;
            purchaseInfo.ItemImage.sprite = cardZone.baseImg.sprite;

            // The FTUE pack popup has no close button and no currency icon, shows "OPEN" instead
            // of a price, and runs a scale tween on the buy button, so buying is the only way to
            // leave it.
            if (myBagData.bagType == RewardBagType.FTUEPack)
            {
                purchaseInfo.CloseButon.SetActive(false);
                purchaseInfo.Price.text = "   OPEN";
                purchaseInfo.IconImage.SetActive(false);
                purchaseInfo.BuyButton.GetComponent<TweenScale>().enabled = true;
            }
            else
            {
                purchaseInfo.BuyButton.GetComponent<TweenScale>().enabled = false;
            }


            rewardedBagDataRetType rewardedBagDataRet = rewardedBagDataRetType.lockerRewardBagWithAllTier;
            int totalPackCount = 0;

            BagType RewardedBagType = BagType.P;

            RarityPredictionInfoInBag bagRarityPredictionInfo = null;
            if(bagPackType==BagPackType.BAG)
            {
                rewardedBagDataRet = rewardedBagDataRetType.puchaseRewardBagWithAllTier;
                totalPackCount = Singleton<UIManager>.Instance.getRewardedBagData<int>(rewardedBagDataRetType.purchaseBagCount, -1);
                RewardedBagType = BagType.P;

            }
            else if(bagPackType == BagPackType.PACK)
            {
                rewardedBagDataRet = rewardedBagDataRetType.puchaseUniversityRewardBagWithAllTier;
                totalPackCount = Singleton<UIManager>.Instance.getRewardedBagData<int>(rewardedBagDataRetType.univPackCount, -1);
                RewardedBagType =  BagType.U;
            }

            InGameBagRewards BagWithRewards = new InGameBagRewards();
            bool bagMatched = false;
            int matchdID = 0;

            if (!bagMatched)
            {
                // Looks for the reward entry by matching the bag type name, first among purchase
                // bags and then among university packs. matchdID records the entry's index for the
                // rarity lookup. If neither list matches, BagWithRewards stays a new, empty
                // InGameBagRewards.
                int bagCount = Singleton<UIManager>.Instance.getRewardedBagData<int>(rewardedBagDataRetType.purchaseBagCount, -1);
                for (int i = 0; i < bagCount; i++)
                {
                    if (string.Compare(bagId, Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier, i).rewardBagType.ToString()) == 0)
                    {
                        BagWithRewards = Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier, i);
                        bagMatched = true;
                        matchdID = i;
                        break;
                    }
                }
            }

            if (!bagMatched)
            {
                int bagCount = Singleton<UIManager>.Instance.getRewardedBagData<int>(rewardedBagDataRetType.univPackCount, -1);
                for (int i = 0; i < bagCount; i++)
                {
                    if (string.Compare(bagId, Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseUniversityRewardBagWithAllTier, i).rewardBagType.ToString()) == 0)
                    {
                        BagWithRewards = Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseUniversityRewardBagWithAllTier, i);
                        bagMatched = true;
                        matchdID = i;
                        break;
                    }
                }
            }

            int tierLength = BagWithRewards.bagTier.Length;

            // The reward tier is chosen by the player's unlocked arena, used as an index into
            // bagTier. The FTUE pack always uses tier 0.
            int playerArenaTier = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked;
            if (BagWithRewards.rewardBagType == RewardBagType.FTUEPack)
                playerArenaTier = 0;

            credTire1 = BagWithRewards.bagTier[playerArenaTier].reward[0].credMin;
            // Rarity prediction is read at the matched index from the bag table or the pack table,
            // depending on which kind opened the popup.
            if (bagPackType == BagPackType.BAG)
                bagRarityPredictionInfo = Singleton<UIManager>.Instance.getRewardedBagData<RarityPredictionInfoInBag>(rewardedBagDataRetType.bagRarityPrediction, matchdID);
            else if (bagPackType == BagPackType.PACK)
                bagRarityPredictionInfo = Singleton<UIManager>.Instance.getRewardedBagData<RarityPredictionInfoInBag>(rewardedBagDataRetType.packRarityPrediction, matchdID);
            
            Reward rewardBagContent = BagWithRewards.bagTier[playerArenaTier].reward[0];
            // "#,#" adds thousands separators, so credMin 1500 and credMax 3000 show
            // "1,500-3,000". "#,#" prints nothing for 0, so 0 and 0 would show only "-"; the check
            // below shows "0" whenever credMax is 0 or less.
            purchaseInfo.amountCred.text = rewardBagContent.credMin.ToString("#,#", CultureInfo.InvariantCulture) + "-" + rewardBagContent.credMax.ToString("#,#", CultureInfo.InvariantCulture);
            if (rewardBagContent.credMax <= 0)
            {
                purchaseInfo.amountCred.text = "0";
            }
            purchaseInfo.amountDiamond.text = rewardBagContent.diamond.ToString();

            purchaseInfo.gearItemAmount.text = rewardBagContent.gearCards.ToString();
            // Guaranteed card slot 0 feeds the rare line and slot 1 the epic line. A count of 2
            // shows "x2". A missing slot or a zero count shows "  -".
            if (rewardBagContent.guaranteedCards.Length >= 1)
            {
                if (rewardBagContent.guaranteedCards[0].NoOfCards > 0)
                    purchaseInfo.ballCardRareText.text = "x" + rewardBagContent.guaranteedCards[0].NoOfCards.ToString();
                else
                    purchaseInfo.ballCardRareText.text = "  -";
            }
            else
                purchaseInfo.ballCardRareText.text = "  -";

            if (rewardBagContent.guaranteedCards.Length >= 2)
            {
                if (rewardBagContent.guaranteedCards[1].NoOfCards > 0)
                    purchaseInfo.gearItemEpicText.text = "x" + rewardBagContent.guaranteedCards[1].NoOfCards.ToString();
                else
                    purchaseInfo.gearItemEpicText.text = "  -";
            }
            else
                purchaseInfo.gearItemEpicText.text = "  -";
                        
            purchaseInfo.ballUpgradeCards.text = "x" + rewardBagContent.totalCards.ToString();

            
            
            // The parent, the dark background and the holder are all turned on;
            // destroyObjAfterSomeTime later turns off only the background and the parent.
            purchaseInfo.PurchaseInfoParent.SetActive(true);
            purchaseInfo.blackBg.SetActive(true);
            purchaseInfo.Holder.SetActive(true);

            // The FTUE tap-to-buy metric is sent each time the popup opens, whatever the bag.
            Singleton<UIManager>.Instance.coachMsgsManager.sendFTUE_Metrics(GameConstants.FTUE_TAP_TO_BUY_A_BAG, 3);

            // This check runs without bagId, so the FTUE shortcut does not apply. The buy button
            // is renamed only when the player can afford the bag when the popup opens.
            if (haveSufficientCurrency(myBagData))
            {
                purchaseInfo.BuyButton.name = "PURCHASE OF " + cardZone.title.text + " " + bagPackType + " DONE";
            }
            //To buy bags etc
            purchaseInfo.BuyButton.onClick.AddListener(delegate {
                
                
                // A listener is added each time the popup opens, so both branches end by calling
                // RemoveAllListeners_Callback on the buy button. The bag string is the type name
                // for the FTUE pack; for other bags it is built by BagManager from BagType P or U
                // and the card id.
                string bagString = string.Empty;

                if (haveSufficientCurrency(myBagData,bagId))
                {
                    if(myBagData.bagType != RewardBagType.FTUEPack)
                        bagString = Singleton<BagManager>.Instance.createBagSaveString(RewardedBagType, cardZone.cardId);
                    else
                    {
                        int gamesPlayed = Singleton<DashboardManager>.Instance.dashboardInfo.TOTAL_MATCHES();
                        // Buying the FTUE pack at exactly 3 matches sends the confirm metric, sets
                        // the two tutorial prefs to 0 and 1, and turns the game tutorial on.
                        if (gamesPlayed == 3)
                        {
                            Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_CONFIRM_BAG_PURCHASE, true);
                            PlayerPrefs.SetInt(PrefsConsts.FTUE_TUT_GAME_3_STARTED, 0);
                            PlayerPrefs.SetInt(PrefsConsts.FTUE_TUT_GAME_CONTINUE_STASH_STARTED, 1);
                            BManager<GameManager>.Instance.tutorialType = Tutorial.ENABLED;
                        }

                        bagString = myBagData.bagType.ToString();
                    }

                    // The bag is saved to the stash before the card is rebuilt and its buttons are
                    // invoked, so the rebuilt card sees the saved bag.
                    Singleton<BagManager>.Instance.saveBagInStash(bagString, false);

                    if (bagPackType == BagPackType.BAG)
                    {
                        UpdateBagUI(myBagData, cardZone);
                        // Invokes the rebuilt card's button handlers as if the player had tapped
                        // them. Bags fire both the click and background buttons; packs fire only
                        // the click button.
                        cardZone.click.onClick.Invoke();
                        cardZone.bgBtn.onClick.Invoke();
                    }
                    else if (bagPackType == BagPackType.PACK)
                    {
                        UpdatePackUI(myBagData, cardZone);
                        cardZone.click.onClick.Invoke();

                    }
                    // The FTUE pack is free. For other bags, the cost and currency at
                    // costInfo[ArenaUnlocked] are charged, with the cost cast to int.
                    if(bagId!=RewardBagType.FTUEPack.ToString())
                        Singleton<CurrencyManager>.Instance.subtractCurrency(
                        myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].costCurrency, 
                        (int)myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].cost);

                    // Keeps a running count of purchases in PlayerPrefs, whatever the bag type.
                    int bagsPurchased = PlayerPrefs.GetInt(PrefsConsts.BAGS_PURCHASED, 0);
                    PlayerPrefs.SetInt(PrefsConsts.BAGS_PURCHASED, bagsPurchased + 1);
                
                // This block is still inside the affordable branch, so the item is saved only
                // after a successful purchase. With exactly 3 matches played, it is saved with
                // currency NONE and cost 1 instead of the arena cost. The result callback does
                // nothing.
                CurrencyType _currencyType = myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].costCurrency;
                float _cost = myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].cost;
                if (Singleton<DashboardManager>.Instance.dashboardInfo.TOTAL_MATCHES() == 3)
                {
                    _currencyType = CurrencyType.NONE;
                    _cost = 1;
                }


                Singleton<DashboardManager>.Instance.SAVE_Item(_currencyType, 
                    _cost, 
                    bagString,
                    "BAG",delegate (string result) { }
            );
                }
                else
                {
                    // When the player cannot afford the bag, the popup's close animation starts,
                    // the overlay is hidden 0.25 s later, and the insufficient-currency popup
                    // opens.
                    purchaseInfo.Holder.transform.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
                    Invoke("destroyObjAfterSomeTime", 0.25f);
                    handleNotEnoughCurrency(myBagData, bagPackType);
                }
                purchaseInfo.BuyButton.onClick.RemoveAllListeners_Callback(purchaseInfo.BuyButton);
            });

            // Closing removes the listeners on both buttons, so the next popup does not pile
            // handlers onto them. It then plays the close animation and hides the overlay after
            // 0.25 s.
            purchaseInfo.CloseButon.onClick.AddListener(delegate
            {
                purchaseInfo.CloseButon.onClick.RemoveAllListeners_Callback(purchaseInfo.CloseButon);
                purchaseInfo.BuyButton.onClick.RemoveAllListeners_Callback(purchaseInfo.BuyButton);
                purchaseInfo.Holder.transform.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
                Invoke("destroyObjAfterSomeTime", 0.25f);
            });
        }

        /// <summary>
        /// Called by name through Invoke, so renaming this method breaks the delayed hide without
        /// any compile error. It turns off the background and the popup parent but leaves the
        /// holder as it is.
        /// </summary>
        private void destroyObjAfterSomeTime()
        {
            sZone.purchaseInfo.blackBg.SetActive(false);
            sZone.purchaseInfo.PurchaseInfoParent.SetActive(false);
        }

        /// <summary>
        /// Checks the price at costInfo[ArenaUnlocked] against the matching balance. For example, a
        /// HARD cost of 50 with 40 hard currency returns false. The FTUE pack name always returns
        /// true. A currency other than HARD or SOFT returns false.
        /// </summary>
        private bool haveSufficientCurrency(ShopCategoryData myBagData, string bagID = "")
        {
            if (bagID == RewardBagType.FTUEPack.ToString())
                return true;
            if (myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].costCurrency == CurrencyType.HARD)
            {
                if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.HardCurrency >=
                    myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].cost)
                    return true;
                else
                    return false;
            }
            else if (myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].costCurrency == CurrencyType.SOFT)
            {
                if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency >=
                    myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].cost)
                    return true;
                else
                    return false;
            }
            return false;
        }

        private void handleNotEnoughCurrency(ShopCategoryData myBagData, BagPackType type)
        {
            // Creates a generic popup under the game panel and sets its currency type from the
            // arena cost. Its label depends on whether a bag or a pack was being bought.
            Transform PopupObj =  Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.genericPopUp) as Transform;
            PopupObj.SetParent(Singleton<UIManager>.Instance.gameUIManager.mZone.gamePanel.transform);

            if (myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].costCurrency == CurrencyType.HARD)
                PopupObj.GetComponent<InsufficientPopUp>().cType = CurrencyType.HARD;
            else if (myBagData.costInfo[Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked].costCurrency == CurrencyType.SOFT)
                PopupObj.GetComponent<InsufficientPopUp>().cType = CurrencyType.SOFT;

            if (type == BagPackType.BAG)
                PopupObj.GetComponent<InsufficientPopUp>().setLabel("TO PURCHASE THIS BAG", "");
            else if (type == BagPackType.PACK)
                PopupObj.GetComponent<InsufficientPopUp>().setLabel("TO PURCHASE THIS PACK", "");
            PopupObj.Reset();
        }

        public void buyCred(CardZone cardZone, string product_ID, bool isPromotion = false)
        {
        }


        public void buyDiamond(CardZone cardZone, string product_ID, bool isPromotion = false)
        {
        }

        public void buyPromotionPack(string product_ID)
        {
        }


        #endregion


        #region SHOPDATAINTIALIZATION
        /// <summary>
        /// Gathers every bag, cred and diamond card from UIManager's shop data. Each card's id is
        /// its index within its category, and each gets that index's promotion plus the category's
        /// image set. The ShopInfo constructor takes creds before bags, and its third slot is
        /// passed null.
        /// </summary>
        private ShopInfo getShopData()
        {
            List<ShopInfo.Card> bags = new List<ShopInfo.Card>();

            int bagsCount = Singleton<UIManager>.Instance.getShopData<int>(shopDataRetType.shopCategoryItemCount, ShopItemType.BAGS);
            for (int bagsIndex = 0; bagsIndex < bagsCount; bagsIndex++)
            {
                ShopCategoryData data = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.BAGS, bagsIndex);
                bags.Add(new ShopInfo.Card(bagsIndex, data, ShopItemType.BAGS,
                    Singleton<PromotionsDataManager>.Instance.getPromotionDataForCard<PromotionCard>(
                        promotionsDataRetType.promotionOnCard, ShopItemType.BAGS, bagsIndex),
                    sZone.bagsImages, sZone.promotionalImages));
            }


            List<ShopInfo.Card> creds = new List<ShopInfo.Card>();
            int credsCount = Singleton<UIManager>.Instance.getShopData<int>(shopDataRetType.shopCategoryItemCount, ShopItemType.CREDS);
            for (int credsIndex = 0; credsIndex < credsCount; credsIndex++)
            {
                ShopCategoryData data = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.CREDS, credsIndex);
                creds.Add(new ShopInfo.Card(credsIndex, data, ShopItemType.CREDS,
                    Singleton<PromotionsDataManager>.Instance.getPromotionDataForCard<PromotionCard>(
                        promotionsDataRetType.promotionOnCard, ShopItemType.CREDS, credsIndex),
                    sZone.credsImages, sZone.promotionalImages));
            }

            List<ShopInfo.Card> diamonds = new List<ShopInfo.Card>();
            int diamondsCount = Singleton<UIManager>.Instance.getShopData<int>(shopDataRetType.shopCategoryItemCount, ShopItemType.DIAMONDS);
            for (int diamondIndex = 0; diamondIndex < diamondsCount; diamondIndex++)
            {
                ShopCategoryData data = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.DIAMONDS, diamondIndex);
                diamonds.Add(new ShopInfo.Card(diamondIndex, data, ShopItemType.DIAMONDS,
                    Singleton<PromotionsDataManager>.Instance.getPromotionDataForCard<PromotionCard>(
                        promotionsDataRetType.promotionOnCard, ShopItemType.DIAMONDS, diamondIndex),
                    sZone.diamondsImages, sZone.promotionalImages));
            }

            ShopInfo shopinfo = new ShopInfo(creds, bags, null, diamonds);
            return shopinfo;
        }

        private ShopInfo getBagsData()
        {
            List<ShopInfo.Card> bags = new List<ShopInfo.Card>();

            int bagsCount = Singleton<UIManager>.Instance.getShopData<int>(shopDataRetType.shopCategoryItemCount, ShopItemType.BAGS);
            for (int bagsIndex = 0; bagsIndex < bagsCount; bagsIndex++)
            {
                ShopCategoryData data = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.BAGS, bagsIndex);
                bags.Add(new ShopInfo.Card(bagsIndex, data, ShopItemType.BAGS,
                    Singleton<PromotionsDataManager>.Instance.getPromotionDataForCard<PromotionCard>(
                        promotionsDataRetType.promotionOnCard, ShopItemType.BAGS, bagsIndex),
                    sZone.bagsImages, sZone.promotionalImages));
            }
            ShopInfo shopinfo = new ShopInfo(null, bags, null, null);
            return shopinfo;
        }

        /// <summary>
        /// Builds a ShopInfo that holds only cred cards, with ids equal to their index, in the same
        /// way getShopData builds creds.
        /// </summary>
        public ShopInfo getCredsData()
        {
            List<ShopInfo.Card> creds = new List<ShopInfo.Card>();
            int credsCount = Singleton<UIManager>.Instance.getShopData<int>(shopDataRetType.shopCategoryItemCount, ShopItemType.CREDS);
            for (int credsIndex = 0; credsIndex < credsCount; credsIndex++)
            {
                ShopCategoryData data = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.CREDS, credsIndex);
                creds.Add(new ShopInfo.Card(credsIndex, data, ShopItemType.CREDS,
                    Singleton<PromotionsDataManager>.Instance.getPromotionDataForCard<PromotionCard>(
                        promotionsDataRetType.promotionOnCard, ShopItemType.CREDS, credsIndex),
                    sZone.credsImages, sZone.promotionalImages));
            }
            ShopInfo shopinfo = new ShopInfo(creds, null, null, null);
            return shopinfo;
        }

        private ShopInfo getDiamondsData()
        {
            List<ShopInfo.Card> diamonds = new List<ShopInfo.Card>();
            int diamondsCount = Singleton<UIManager>.Instance.getShopData<int>(shopDataRetType.shopCategoryItemCount, ShopItemType.DIAMONDS);
            for (int diamondIndex = 0; diamondIndex < diamondsCount; diamondIndex++)
            {
                ShopCategoryData data = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.DIAMONDS, diamondIndex);
                diamonds.Add(new ShopInfo.Card(diamondIndex, data, ShopItemType.DIAMONDS,
                    Singleton<PromotionsDataManager>.Instance.getPromotionDataForCard<PromotionCard>(
                        promotionsDataRetType.promotionOnCard, ShopItemType.DIAMONDS, diamondIndex),
                    sZone.diamondsImages, sZone.promotionalImages));
            }
            ShopInfo shopinfo = new ShopInfo(null, null, null, diamonds);
            return shopinfo;
        }
        #endregion
        
        public void showBagCount()
        {
            // Shows the unopened bag count. The badge's parent object is hidden when the count is
            // zero or less.
            int BagCount = Singleton<BagManager>.Instance.getBagPackCount(BagPackType.BAG);
            sZone.BagCount.text = BagCount.ToString();
            
            if (BagCount > 0)
                sZone.BagCount.transform.parent.SetActive(true);
            else
                sZone.BagCount.transform.parent.SetActive( false);
        }

        public void showPackCount()
        {
            // Same as showBagCount for packs: the pack badge is hidden when the count is zero or
            // less.
            int packCount = Singleton<BagManager>.Instance.getBagPackCount(BagPackType.PACK);
            sZone.packCount.text = packCount.ToString();
            
            if (packCount > 0)
                sZone.packCount.transform.parent.SetActive(true);
            else
                sZone.packCount.transform.parent.SetActive( false);
        }

        public void UpdateBagUIInFTUE(int cardID, CardZone cardZone)
        {
            // Rebuilds the bag card through UpdateBagUI and then binds it again with a new card.
            // This callback, after broadcasting buyBag, also calls RefreshDataInShopFTUE.
            ShopCategoryData b = Singleton<UIManager>.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.BAGS, cardID);
            UpdateBagUI(b, cardZone);

            ShopInfo.Card card = new ShopInfo.Card(cardID, b, ShopItemType.BAGS,
                             Singleton<PromotionsDataManager>.Instance.getPromotionDataForCard<PromotionCard>(
                             promotionsDataRetType.promotionOnCard, ShopItemType.BAGS, cardID),
                             sZone.bagsImages, sZone.promotionalImages);

            cardZone.setData(card, ShopItemType.BAGS, (m_cz) =>
            {
                Singleton<AllListeners>.Instance.shopListner.ForEach(x => x.buyBag(cardZone, card.countToClaim));
                RefreshDataInShopFTUE(cardID);
            });

        }

        public void RefreshDataInShopFTUE(int cardId)
        {
            // Calls the coach message manager's SwitchToShop with false, once the FTUE bag tap has
            // been broadcast.
            Singleton<UIManager>.Instance.coachMsgsManager.SwitchToShop(false);
        }
    }
}
