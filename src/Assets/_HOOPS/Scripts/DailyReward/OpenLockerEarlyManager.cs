/*
 * Popup offering to open the active daily locker early for a price in diamonds. While enabled it
 * turns off 3D touch and shows the price of the locker at the index DailyRewardManager reports as
 * active. A purchase that passes the currency check deducts, saves and displays the new balance,
 * advances the active locker index and fires that locker's open animation. Any other case closes
 * the popup and shows the insufficient-currency popup for diamonds instead.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.bball.api;


namespace com.quavovel.bball.manager
{
    public class OpenLockerEarlyManager : MonoBehaviour
    {
        int id;

        OpenLockerEarlyZone _mZone;
        /// <summary>
        /// GetComponent is called on first access and again only if the cached reference compares
        /// null.
        /// </summary>
        public OpenLockerEarlyZone mZone
        {
            get
            {
                if(_mZone == null)
                {
                    _mZone = GetComponent<OpenLockerEarlyZone>();
                }
                return _mZone;
            }
        }

        void OnEnable()
        {
            // 3D touch stays off for as long as this popup is enabled; OnDisable turns it back on.
            Touch3DManager.Instance.check3DTouch = false;
            id = Singleton<EnvironmentManager>.Instance.mZone.dailyRewMgr.getActiveLockerIndex();
            // Builds the label from the bag data's price, e.g. a count of 30 shows "OPEN FOR 30".
            mZone.cost.text = "OPEN FOR " + Singleton<UIManager>.Instance.getInGameBagData<BagPack>(ingameBagDataRetType.dailyLockerBagInfoData, id).priceInfo.count;
        }

        void OnDisable()
        {
            Touch3DManager.Instance.check3DTouch = true;
        }

        public void onClickWait()
        {
            Destroy(this.gameObject);
        }

        public void OnClickBuy()
        {
            DailyRewardManager mDailyRewData = Singleton<EnvironmentManager>.Instance.mZone.dailyRewMgr;
            // The index is read again here, so the purchase uses the locker active at click time
            // rather than at enable time.
            id = mDailyRewData.getActiveLockerIndex();

            Transform genericPopUp = Singleton<UIManager>.Instance.gameUIManager.mZone.gamePanel;
            int hardCurrency = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.HardCurrency;

            PriceInfo mPriceInfo = Singleton<UIManager>.Instance.getInGameBagData<BagPack>(ingameBagDataRetType.dailyLockerBagInfoData, id).priceInfo;

            // Only a HARD price the player can cover passes, e.g. 50 diamonds against a cost of 30
            // leaves 20; a price of any other type goes to the insufficient popup even if
            // affordable.
            if (mPriceInfo.type.Equals(CurrencyType.HARD) && hardCurrency >= mPriceInfo.count)
            {
                hardCurrency -= mPriceInfo.count;
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.HardCurrency = hardCurrency;
                // The reduced balance is saved before the two diamond labels are refreshed.
                Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
                Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.totalDiamonds.text = hardCurrency.ToString();
                Singleton<UIManager>.Instance.gameUIManager.mZone.topBar.diamond.text = hardCurrency.ToString();

                int index = mDailyRewData.incrementActiveLockerIndex();
                // The trigger comes from the value the increment returns, minus one: a return of 3
                // fires openLocker[2].
                Singleton<EnvironmentManager>.Instance.mZone.stash3D.sZone.stashAnimator.SetTrigger(HashId.openLocker[index - 1]);
                Destroy(this.gameObject);
            }

            else
            {
                // Destroy is deferred to the end of the frame, so the lines after it still run.
                Destroy(this.gameObject);
                // The currency type is set on the source object before it is instantiated, so the
                // clone starts out showing the diamond message.
                Singleton<UIManager>.Instance.gameUIManager.mZone.genericPopUp.GetComponent<InsufficientPopUp>().cType = CurrencyType.HARD;
                Touch3DManager.Instance.check3DTouch = false;
                Transform mPopUp = GameObject.Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.genericPopUp) as Transform;
                // The copy is parented under the game panel.
                mPopUp.transform.SetParentReset(genericPopUp.transform);
            }

        }
    }
}
