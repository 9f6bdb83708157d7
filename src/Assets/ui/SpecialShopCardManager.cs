/*
 * Fills the special shop cards from BallShopPurchaseManager data and handles their claims. While
 * the component is enabled it sets the manager's shouldShow flag and refreshes the timer text
 * every second. Disabling clears the flag and stops the refresh. Each claim callback records the
 * claim and then repopulates all cards.
 */
namespace com.quavovel.bball.ui
{
    using com.quavovel.util;
    using com.quavovel.bball.api;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    [RequireComponent(typeof(SpecialShopCardZone))]
    public class SpecialShopCardManager : MonoBehaviour
    {
        /// <summary>
        /// Cached on first access through mZone; RequireComponent keeps that component on this
        /// object.
        /// </summary>
        private SpecialShopCardZone _mZone = null;
        public SpecialShopCardZone mZone {
            get {
                if(_mZone == null) {
                    _mZone = GetComponent<SpecialShopCardZone>();
                }
                return _mZone;
            }
        }

        void Start()
        {

        }

        void OnEnable()
        {
            PopulateSpecialCards();
            Singleton<BallShopPurchaseManager>.Instance.shouldShow = true;
            // Runs at once, then every second until OnDisable cancels it.
            InvokeRepeating("ShowTimer", 0, 1);
        }

        void OnDisable()
        {
            Singleton<BallShopPurchaseManager>.Instance.shouldShow = false;
            CancelInvoke("ShowTimer");
        }

        void ShowTimer()
        {
            mZone.timer.text = Singleton<BallShopPurchaseManager>.Instance.getTimeString();
        }

        public void PopulateSpecialCards(bool shouldPopupDirty = true)
        {
            int no_of_invisibles = 0;

            mZone.splCardBGs.SetActive(true);
            for(int i=0; i < mZone.specialCards.Length; i++)
            {
                // Copy of i so each callback claims its own card, since the for loop variable is
                // shared by all closures.
                int index = i;
                BallShopInfo shopInfo = Singleton<BallShopPurchaseManager>.Instance.GetBallShopInfo(i);
                if(shopInfo==null) {
                    ++no_of_invisibles;
                }
                mZone.specialCards[i].setData(shopInfo,mZone.ballShopPopupPrefab,shouldPopupDirty, (int noOfCardClaimed,int cost) => {
                    // Only claims of more than one card are saved to the backend, under a name
                    // such as heading_Card_3 for three cards.
                    if(noOfCardClaimed>1) {
                        Singleton<DashboardManager>.Instance.SAVE_Item(shopInfo.currencyType,cost,shopInfo.ballInfo.heading + "_Card_"+ noOfCardClaimed,"BALL",(string result) => {
                            Debug.LogError("item saved in backend for ballshopPurchase: " + result);
                        });
                    }
                    Singleton<BallShopPurchaseManager>.Instance.ClaimCard(index,noOfCardClaimed);
                    // Rebuilds every card so each one shows the state after the claim.
                    PopulateSpecialCards();
                });
            }
            // Backgrounds are hidden when no slot has shop info, which also covers an empty
            // specialCards array (0 == 0).
            if (no_of_invisibles == mZone.specialCards.Length) {
                mZone.splCardBGs.SetActive(false);
            }
        }
    }
}
