/*
 * Gets a promotion Texture by index by asking PromotionsDataManager for the asset name, fetching
 * the asset bundle keyed by the dashboard's PromotionsUrl, and loading the named Texture from that
 * bundle.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;

public class PromotionController
{

	public Texture getPromotionImage(int index)
	{
		string promotionImage = com.quavovel.util.Singleton<PromotionsDataManager>.Instance.promotionImageName(index);
		// The dashboard info must already be loaded, because the bundle lookup reads its
		// AssetBundleData.
		var PromotionImag = com.quavovel.util.Singleton<AssetBundleManager>.Instance.loadAsset <Texture>(promotionImage, 
		                                                                                              com.quavovel.util.Singleton<AssetBundleManager>.Instance.getAssetBundle 
		                                                                                              (com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.PromotionsUrl));

		return PromotionImag;
	}

}
