/*
 * Fills a coin promotion popup for the last entry in the creds shop category. enablePromoPanel
 * reads an offer multiplier and that entry's value and localized price. If the user's FirstIAP
 * stat is 0, it shows the offer holder with the base and multiplied amounts. Otherwise it shows
 * the normal holder. Both buttons send the same last creds item to every registered shop
 * listener's buyCred, so the two paths differ only in what the popup displays. mZone is looked up
 * lazily and cached.
 */
using System.Globalization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.Shop;

namespace com.quavovel.bball.manager {
	/// <summary>
	/// RewardPromotionPopUpManager
	/// </summary>

	[RequireComponent (typeof(RewardPromotionPopUpZone))]
	public class RewardPromotionPopUpManager : MonoBehaviour {
		/// <summary>
		/// Set by enablePromoPanel. setOfferHolderValue receives it as a parameter instead of
		/// reading this field.
		/// </summary>
		float multiplier;
		RewardPromotionPopUpZone _mZone;

		/// <summary>
		/// Cached on first access, and RequireComponent guarantees the component exists.
		/// </summary>
		public RewardPromotionPopUpZone mZone {
			get {
				if (_mZone == null) {
					_mZone = GetComponent<RewardPromotionPopUpZone> ();
				}
				return _mZone;
			}
		}
		void setOfferHolderValue (float multiplier, int actualAmount, string cost) {
			mZone.offerHolder.mObj.SetActive (true);
			// Uses the float's default formatting, so a multiplier of 2 shows "2x COINS".
			mZone.offerHolder.credInfoText.text = multiplier + "x COINS";
			// "#,#" with the invariant culture groups thousands, so 1500 shows "1,500". A value of
			// 0 produces an empty string.
			mZone.offerHolder.earlierPrice.text = actualAmount.ToString ("#,#", CultureInfo.InvariantCulture);
			// The product is truncated to int. For example, 1000 at 1.5 gives 1500, shown as
			// "1,500".
			mZone.offerHolder.discountedPrice.text = ((int)(actualAmount * multiplier)).ToString ("#,#", CultureInfo.InvariantCulture);
			mZone.offerHolder.inAppPrice.text = cost;
		}

		void setNormalHolderValue (float actualAmount, string cost) {
			mZone.normalHolder.mObj.SetActive (true);
			mZone.normalHolder.discountedPrice.text = actualAmount.ToString ("#,#", CultureInfo.InvariantCulture);
			mZone.normalHolder.inAppPrice.text = cost;
		}

		/// <summary>
		/// Builds a card from the highest-index creds item, which needs at least one item (count 0
		/// would index -1). It then asks each shop listener to buy it, with the final argument
		/// true.
		/// </summary>
		public void onOfferBtnClicked () {
			var creds = Singleton<UIManager>.Instance.gameUIManager.shopManager.getCredsData ();
			var items = creds.creds;
			var count = Singleton<UIManager>.Instance.getShopData<int> (shopDataRetType.shopCategoryItemCount, ShopItemType.CREDS);

			CardZone m_cz = new CardZone ();
			m_cz.setData (items[count - 1], ShopItemType.CREDS);
			Singleton<AllListeners>.Instance.shopListner.ForEach (x => {
				x.buyCred (m_cz, m_cz.product_ID, true);
			});
		}

		/// <summary>
		/// Same purchase as onOfferBtnClicked.
		/// </summary>
		public void onNormalBtnClicked () {
			var creds = Singleton<UIManager>.Instance.gameUIManager.shopManager.getCredsData ();
			var items = creds.creds;
			var count = Singleton<UIManager>.Instance.getShopData<int> (shopDataRetType.shopCategoryItemCount, ShopItemType.CREDS);

			CardZone m_cz = new CardZone ();
			m_cz.setData (items[count - 1], ShopItemType.CREDS);
			Singleton<AllListeners>.Instance.shopListner.ForEach (x => {
				x.buyCred (m_cz, m_cz.product_ID, true);
			});
		}

		public void enablePromoPanel () {
			// The last argument 0 is passed through to getRewardPromotionData unchanged.
			multiplier = Singleton<UIManager>.Instance.getRewardPromotionData<float> (rewardPromotionRetType.offerMultiplier, 0);
			float actualAmount;
			string cost = string.Empty;
			int maxCount = Singleton<UIManager>.Instance.getShopData<int> (shopDataRetType.shopCategoryItemCount, ShopItemType.CREDS);
			// maxCount - 1 picks the same last item that both buttons buy.
			ShopCategoryData data = Singleton<UIManager>.Instance.getShopData<ShopCategoryData> (shopDataRetType.shopCategoryItemData, ShopItemType.CREDS, maxCount - 1);
			actualAmount = data.Value;
			cost = data.LocalizedCost;
			// Called before either holder is activated below.
			mZone.setPanel (false);
			int isFirstTime = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FirstIAP;

			// 0 sends users with a FirstIAP stat of 0 to the offer holder. Any other value shows
			// the normal holder.
			if (isFirstTime == 0) {
				setOfferHolderValue (multiplier, (int) actualAmount, cost);
			} else {
				setNormalHolderValue (actualAmount, cost);
			}
		}
	}
}
