/*
 * Shows a discounted bag offer popup and handles buying or dismissing it. initializePopup must run
 * first: it fills the bag picture, name, prices and currency icons, and stores the bag type, cost
 * info and discounted price that claimBag reads later. Dismissing the popup or buying clears two
 * promo keys in PlayerPrefs and destroys the popup, while a purchase refused for lack of funds
 * closes it with those keys left set.
 */
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using UnityEngine;
using UnityEngine.UI;

public class ThreePCPromoManager : BManager
{
	ThreePCPromoZone _mZone;
	/// <summary>
	/// The zone component is looked up on first access and cached.
	/// </summary>
	public ThreePCPromoZone mZone{
		get{
			if(_mZone == null){
				_mZone = GetComponent<ThreePCPromoZone>();
			}
			return _mZone;
		}
		set{
			_mZone = value;
		}
	}

	RewardBagType bagType;
	ShopCategoryData.CostInfo costInfo;
	int discountedCost;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Clears the same keys as a purchase; THREEPC_LAST_ROUND_PLAYED is the key the rule manager
	/// sets after a round with match count 1.
	/// </summary>
	public void onCrossBtnClick(){
		PlayerPrefs.SetString(PrefsConsts.THREEPC_LAST_ROUND_PLAYED,string.Empty);
		PlayerPrefs.SetString(PrefsConsts.THREEPC_ROUND_PROMO_INPROG, string.Empty);		
		Destroy(gameObject);
	}
	
	#region Public Methods

	public void initializePopup(ThreePCRoundReward offer){
		bagType = offer.bagType;
		mZone.bagImage.sprite = UIManager.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages[BagManager.Instance.bagIndexFromString(bagType.ToString())];
		// Only platinum and MVP bags get a name, taken from shop bag entries 1 and 2; other types
		// keep the existing name text.
		if (this.bagType == RewardBagType.PlatinumBag) {
			mZone.bagName.text = ItemsDataManager.Instance.shopItemDataClass.ReturnShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.BAGS,1,string.Empty).Title.ToUpper() + " BAG";
		}else if(this.bagType == RewardBagType.MVPNewBag){
			mZone.bagName.text = ItemsDataManager.Instance.shopItemDataClass.ReturnShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.BAGS,2,string.Empty).Title.ToUpper() + " BAG";
		}
		costInfo = getBagsData (offer.bagType);
		showCurrencyIcon(costInfo.costCurrency);
		mZone.orignalCost.text = string.Empty + (int)costInfo.cost;
		// The discounted price is cost times the offer factor, truncated: cost 250 with 0.6 gives
		// 150, and 99 with 0.55 gives 54.45, shown as 54.
		discountedCost = (int)((float)costInfo.cost * offer.discountPercentage);
		mZone.dicountedCost.text = string.Empty+ discountedCost ;
	}
	
	public void claimBag(){
		// Without enough currency a diamond or cred warning appears and the popup closes with the
		// promo keys still set.
		if (!CurrencyManager.Instance.isCurrencySufficientForPurchase(costInfo.costCurrency, discountedCost)){

			if (costInfo.costCurrency == CurrencyType.HARD) {
				UIManager.Instance.showInsufficientPopUP("TO MAKE THIS PURCHASE.",costInfo.costCurrency,"OUT OF DIAMONDS!");
				}else if(costInfo.costCurrency == CurrencyType.SOFT){
				UIManager.Instance.showInsufficientPopUP ("TO MAKE THIS PURCHASE.",costInfo.costCurrency,"OUT OF CRED!");
			}
			Destroy (gameObject);
			return;
		}

		PlayerPrefs.SetString(PrefsConsts.THREEPC_LAST_ROUND_PLAYED,string.Empty);
		PlayerPrefs.SetString(PrefsConsts.THREEPC_ROUND_PROMO_INPROG, string.Empty);

		CurrencyManager.Instance.subtractCurrency(costInfo.costCurrency,discountedCost);
		BagManager.Instance.savePurchasedBagInBackend(bagType.ToString(), discountedCost,costInfo.costCurrency);
		UIManager.Instance.gameUIManager.shopManager.claimBag(bagType.ToString(),DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked);
		Destroy (gameObject);
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Finds the bag category entry whose bag type matches and returns its cost for the unlocked
	/// arena, which indexes costInfo; null if none matches.
	/// </summary>
	private ShopCategoryData.CostInfo getBagsData(RewardBagType bagType){
		int totalShopItems = UIManager.Instance.getShopData<int>(shopDataRetType.shopCategoryItemCount, ShopItemType.BAGS, 0);
		for(int i=0; i < totalShopItems; i++){
			ShopCategoryData shopCategoryData = UIManager.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.BAGS, i);
			if(shopCategoryData.bagType == bagType){
				return shopCategoryData.costInfo[DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked];
			}
		}
		return null;
	}

	private void showCurrencyIcon(CurrencyType costCurrency){
		if (costCurrency == CurrencyType.HARD) {
			mZone.currencyImg1.sprite =mZone.diamond;
			mZone.currencyImg2.sprite =mZone.diamond;
		}else if(costCurrency == CurrencyType.SOFT){
			mZone.currencyImg1.sprite =mZone.gold;
			mZone.currencyImg2.sprite =mZone.gold;
		}
	}

	#endregion

}
