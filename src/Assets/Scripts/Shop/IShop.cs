/*
 * Shop actions: a shop item click and purchases of bags, packs, creds, diamonds and promotion
 * packs. The last three are identified by a product id.
 */
using com.quavovel.bball.util;

namespace com.quavovel.bball.Shop
{
	public interface IShop
	{
		void shopClick (ShopItemType type);

		void buyBag (CardZone cardZone, int claimCount);

		void buyPack (CardZone cardZone, int claimableCount);

		void buyCred (CardZone cardZone, string product_ID, bool isPromotion = false);

		void buyDiamond (CardZone cardZone, string product_ID, bool isPromotion = false);

		void buyPromotionPack (string product_ID);
	}
}
