/*
 * Holds the shop's four card lists and builds each Card from shop category data, promotion data
 * and sprite sets. A Card takes its cost from a per-arena price list when one exists, using the
 * player's ArenaUnlocked index from the dashboard profile. For creds and diamonds it picks the
 * base image from the number in the product id; for other types it uses its own id. It also counts
 * matching bags already in the stash and maps the promotion tag to a sprite and a label.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;

namespace com.quavovel.bball.Shop {
	public class ShopInfo : IInfo
	{
		public IList<Card> creds;
		public IList<Card> bags;
		public IList<Card> packs;
		public IList<Card> diamonds;

		/// <summary>
		/// Stores the list references as given, without copying them.
		/// </summary>
		public ShopInfo (IList<Card> creds, IList<Card> bags, IList<Card> packs, IList<Card> diamonds)
		{
			this.creds = creds;
			this.bags = bags;
			this.packs = packs;
			this.diamonds = diamonds;
		}

		/// <summary>
		/// This class acts as container for all necessary values required to create Shop Card view
		/// </summary>
		public class Card {
			
			public int cardId;
			public string title;
			public string cost;
			public string localizeCost;
			public string offerText;
			public string productID;
			public float offerPrice;
			public string promoTag;
			public Sprite baseImg;
			public Sprite tagImg;
			public bool offerPrizeTag;
			PromotionCard promotionCard;
			public CurrencyType currencyType;
			public int countToClaim;


			public Card (int id, ShopCategoryData shopData, ShopItemType shopItemType, PromotionCard promotions, ShopZone.ItemsImages itemsImages, ShopZone.PromotionalImages promoTags) 
			{
				cardId = id;
				productID = shopData.Product_ID;
				title = getTitle (shopData, shopItemType);

				// Uses the flat price when costInfo is null or empty. Otherwise it uses the entry
				// at the player's ArenaUnlocked index, which must be within costInfo. The "#,#"
				// invariant format turns 1500 into "1,500", and 0 formats as an empty string.
				if (shopData.costInfo == null || shopData.costInfo.Length < 1) {
					cost = shopData.Cost.ToString ("#,#", System.Globalization.CultureInfo.InvariantCulture);
					currencyType = shopData.CostCurrency;
				} else {
					int arenaIndex = Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked;
					cost = shopData.costInfo [arenaIndex].cost.ToString ("#,#", System.Globalization.CultureInfo.InvariantCulture);
					currencyType = shopData.costInfo [arenaIndex].costCurrency;
				}
				localizeCost = shopData.LocalizedCost;
				countToClaim = getClaimableNumber (shopData, shopItemType);
				if (shopItemType == ShopItemType.CREDS) {
					// Splitting on non-digits and joining the pieces keeps only the digits, so an
					// id whose digits are 3 yields image index 2. An id with no digits parses as 0
					// and gives index -1.
					string str = String.Join(null, System.Text.RegularExpressions.Regex.Split(productID, @"[^\d]"));
					int val = 0;
					int.TryParse (str, out val);
					val = val - 1;
					baseImg = itemsImages.BaseImages [val];
				} else if (shopItemType == ShopItemType.DIAMONDS) {
					// Same digit extraction and minus-one offset as the creds branch.
					string str = String.Join(null, System.Text.RegularExpressions.Regex.Split(productID, @"[^\d]"));
					int val = 0;
					int.TryParse (str, out val);
					val = val - 1;
					baseImg = itemsImages.BaseImages [val];
				} else {
					// Other item types use the card id directly and leave baseImg null when the id
					// is past the end of the image array.
					if (itemsImages.BaseImages.Length > id)
						baseImg = itemsImages.BaseImages [id];
				}

				// Tags other than MOST_POPULAR and BEST_VALUE leave tagImg null and promoTag
				// unset.
				tagImg = getPromotionalTag (promotions.Tag, promoTags);
				if (promotions.Tag == PromotionTagType.BEST_VALUE) {
					promoTag = "BEST VALUE";
				} else if (promotions.Tag == PromotionTagType.MOST_POPULAR) {
					promoTag = "MOST POPULAR";
				}
				offerText = promotions.PromoText;
				offerPrice = promotions.CostChangePercentage;
			}

			private int getClaimableNumber(ShopCategoryData shopData,ShopItemType shopItemType) {
				
					// Bags, or any type whose numeric value is 0, count the entries in the stash's
					// new-bag list that equal this item's bagType string; for example, two
					// matching entries give 2. Other types return 0.
					if (shopItemType==ShopItemType.BAGS || (int) shopItemType == 0) {
						
						string thisBagType = shopData.bagType.ToString ();

						int currentCountOfBag = 0;
						List<string> currentNewBagsInStash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentNewBagsInStash;

						foreach (string bagTypeInStash in currentNewBagsInStash) {
							if(thisBagType==bagTypeInStash) {
								currentCountOfBag++;
							}
						}
						return currentCountOfBag;

					} else {
						return 0;
					}
				
			}

			private string getTitle(ShopCategoryData shopData,ShopItemType shopItemType) {
				// Uses the same bag test as getClaimableNumber. Bags show their Title; other types
				// show Value with thousands separators.
				if (shopItemType==ShopItemType.BAGS || (int) shopItemType == 0) {
					return shopData.Title.ToString (); 
				} else {
					return shopData.Value.ToString ("#,#", System.Globalization.CultureInfo.InvariantCulture);
				}
			}

			private Sprite getPromotionalTag(PromotionTagType tag,ShopZone.PromotionalImages promoTags) {

				Sprite spr = null;

				switch(tag) {
					case PromotionTagType.MOST_POPULAR:
						spr = promoTags.MostPopular;
						break;	
					case PromotionTagType.BEST_VALUE:
						spr = promoTags.BestValue;
						break;
				}

				return spr;
			}
		}
	}
}
