/*
 * Builds the gear entries shown in the player's stash and loads their images from asset bundles.
 * getGearData reloads the casual and university bundles, fills the three owned-id lists for one
 * rarity, then turns each weightage entry into a jersey, a shorts and a shoes item. Each item gets
 * a lock state from ownership and arena level, a sprite and texture, and equipped and new flags
 * read from the dashboard profile. The class also listens for university downloads and reloads the
 * bundles when one finishes.
 */
using System.Collections.Generic;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.api;
using UnityEngine;
using com.quavovel.bball.listener;

namespace com.quavovel.bball.manager 
{
	public class GearManager : Singleton<GearManager>, IDownloadListener 
	{
		/// <summary>
		/// Set by loadAssetsForGear. getGearSprite treats a null univGearBundle as the sign to load
		/// both bundles again.
		/// </summary>
		private AssetBundle casualGearBundle;
		private AssetBundle univGearBundle;

		/// <summary>
		/// These hold owned ids for the rarity last passed to getGearListAccordingToRarity. They
		/// are cleared and refilled on each getGearData call, so they only ever hold one rarity at
		/// a time.
		/// </summary>
		private List<string> jerseyList = new List<string>();
		private List<string> shortsList = new List<string>();
		private List<string> shoesList = new List<string>();

		#region GearManager Region
		/// <summary>
		/// The casual bundle comes from the dashboard's casual gear URL. The university bundle
		/// comes from the bundle id looked up for the player's selected university, so calling this
		/// again picks up a changed selection.
		/// </summary>
		public void loadAssetsForGear()
		{
			casualGearBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.gearsURL.CasualGearsURL);
			
			int univAssetbundleId = Singleton<EnvironmentManager>.Instance.getUnivData<int>(univDataRetType.univBundleId , Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);

			string univgear_url=Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.getUniversityBundleURL(univAssetbundleId);
			univGearBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(univgear_url);
		}

		/// <summary>
		/// Each weightage entry yields three items in the order jersey, shorts, shoes. For example,
		/// two entries give six StashGearInfo items, and an empty weightage array gives an empty
		/// list.
		/// </summary>
		public List<StashGearInfo> getGearData(CardType cardType)
		{
			loadAssetsForGear();
			getGearListAccordingToRarity(cardType);

			BagItemWeightage.gearInfo[] gearWeightageInfo = Singleton<ItemsDataManager>.Instance.weightageClass.returnGearData<BagItemWeightage.gearInfo[]>(cardType);
			List<StashGearInfo> tempList = new List<StashGearInfo>();

			for(int i=0;i<gearWeightageInfo.Length;i++)
			{
				StashGearInfo info = addGearItem(gearWeightageInfo[i],cardType,GearItemType.JERSEY);
				tempList.Add(info);

				info = addGearItem(gearWeightageInfo[i],cardType,GearItemType.SHORTS);
				tempList.Add(info);

				info = addGearItem(gearWeightageInfo[i],cardType,GearItemType.SHOES);
				tempList.Add(info);
			}
				
			return tempList;
		}

		/// <summary>
		/// This relies on the owned lists already being filled for the same cardType, which
		/// getGearData does before calling it.
		/// </summary>
		private StashGearInfo addGearItem(BagItemWeightage.gearInfo info, CardType cardType,GearItemType itemType)
		{
			StashGearInfo gearInfo = new StashGearInfo();

			gearInfo.gearId = info.gearId;
			gearInfo.gearName = info.gearName;
			gearInfo.cardType = cardType;
			gearInfo.gearType = info.type;
			gearInfo.gearItemtype = itemType;
			// The arena title is looked up by the gear's minimum arena level.
			gearInfo.arenaName = Singleton<ItemsDataManager>.Instance.arenaDataClass.ReturnArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer,info.minArenaLevel).title;
			// Ownership is checked first, so owned gear is UNLOCKED_CARD_FOUND even when its arena
			// level is above ArenaUnlocked. Otherwise a minimum level equal to or below
			// ArenaUnlocked counts as unlocked.
			if(getGearAccordingToType(itemType).Contains(info.gearId))
			{
				gearInfo.cardState = CardState.UNLOCKED_CARD_FOUND;
			}
			else if(info.minArenaLevel <= Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked)
			{
				gearInfo.cardState = CardState.UNLOCKED_CARD_NOTFOUND;
			}
			else
			{
				gearInfo.cardState = CardState.LOCKED;
			}

			getGearSprite(gearInfo.gearType,gearInfo.gearId,gearInfo.gearItemtype,out gearInfo.gearImage,out gearInfo.gearTexture);
			gearInfo.isEquipped = isGearActiveOnPlayer(gearInfo.gearId,gearInfo.gearItemtype);
			gearInfo.isNew  = isGearNewlyAvailable( gearInfo.gearId,gearInfo.gearItemtype);

			return gearInfo;
		}

		/// <summary>
		/// Both outputs stay null when the gear type is neither University nor Casual.
		/// </summary>
		public void getGearSprite(GearType gearType, string gearId, GearItemType itemType , out Sprite gearImage , out Texture gearTexture)
		{
			if(univGearBundle == null)
			{
				loadAssetsForGear();
			}
			
			gearImage = null;
			gearTexture  = null;
			// The prefix letter depends on item type: J for jerseys by default, S for shoes, P for
			// shorts.
			string initialCharacter = "J";

			if(itemType == GearItemType.SHOES)
			{
				initialCharacter = "S";
			}
			else if(itemType == GearItemType.SHORTS)
			{
				initialCharacter = "P";
			}

			DashboardInfo dashboardInfo = Singleton<DashboardManager>.Instance.dashboardInfo;

			if(gearType == GearType.University)
			{
				// University asset names start with the selected university id. For example,
				// university 7, shorts, gear 12 gives sprite 7_P12s and texture 7_P12.
				gearImage = Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>(dashboardInfo.UserProfileData.UserStats.selectedUniversityId + "_" + initialCharacter + gearId + "s" , univGearBundle);
				gearTexture = Singleton<AssetBundleManager>.Instance.loadAsset<Texture>(dashboardInfo.UserProfileData.UserStats.selectedUniversityId + "_" + initialCharacter + gearId , univGearBundle);
			}
			else if(gearType == GearType.Casual)
			{
				// Casual names drop the university part, so shoes with gear 12 give sprite S12s
				// and texture S12.
				gearImage = Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>(initialCharacter + gearId + "s" , casualGearBundle);
				gearTexture = Singleton<AssetBundleManager>.Instance.loadAsset<Texture>(initialCharacter + gearId , casualGearBundle);
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// A card type other than COMMON, RARE or EPIC leaves all three lists empty, so no item is
		/// marked as found.
		/// </summary>
		private void getGearListAccordingToRarity(CardType cardType)
		{
			jerseyList.Clear();
			shortsList.Clear();
			shoesList.Clear();

			switch(cardType)
			{
			case CardType.COMMON:
				jerseyList.AddRange(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.CommonJerseyArray);
				shortsList.AddRange(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.CommonShortsArray);
				shoesList.AddRange(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.CommonShoesArray);
				break;
				
			case CardType.RARE:
				jerseyList.AddRange(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.RareJerseyArray);
				shortsList.AddRange(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.RareShortsArray);
				shoesList.AddRange(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.RareShoesArray);
				break;
				
			case CardType.EPIC:
				jerseyList.AddRange(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.EpicJerseyArray);
				shortsList.AddRange(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.EpicShortsArray);
				shoesList.AddRange(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.EpicShoesArray);
				break;
			}
		}

		/// <summary>
		/// This returns the live field list, not a copy. Any other item type returns null.
		/// </summary>
		private List<string> getGearAccordingToType(GearItemType itemType)
		{
			if(itemType == GearItemType.JERSEY)
			{
				return jerseyList;
			}
			else if(itemType == GearItemType.SHORTS)
			{
				return shortsList;
			}
			else if(itemType == GearItemType.SHOES)
			{
				return shoesList;
			}
			return null;
		}

		/// <summary>
		/// The result is true only when the selected id for this item type compares equal to
		/// gearId. Other item types give false.
		/// </summary>
		private bool isGearActiveOnPlayer(string gearId,GearItemType itemType)
		{
			bool isActive = false;
			if(itemType == GearItemType.JERSEY)
			{
				isActive = (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedJerseyId.CompareTo(gearId) == 0 ) ? true : false;
			}

			else if(itemType == GearItemType.SHORTS)
			{
				isActive = (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShortsId.CompareTo(gearId)== 0 ) ? true : false;
			}

			else if(itemType == GearItemType.SHOES)
			{
				isActive = (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShoesId.CompareTo(gearId)== 0 ) ? true : false;
			}
			return isActive;
		}
		private bool isGearNewlyAvailable(string gearId,GearItemType itemType)
		{
			bool isNew = false;
			// This one id is never reported as new, whatever the stash lists hold.
			if(gearId == "1001C")
				return false;
			if(itemType == GearItemType.JERSEY)
			{	
				isNew =  Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedJersies.Contains(gearId);
			}
			
			else if(itemType == GearItemType.SHORTS)
			{
				isNew = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShorts.Contains(gearId);
			}
			else if(itemType == GearItemType.SHOES)
			{
				isNew =  Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShoes.Contains(gearId);
			}

			return isNew;
		}
		#endregion

		/// <summary>
		/// The class registers for university download events before the first load, so later
		/// downloads trigger reloads.
		/// </summary>
		public override void onInstanceCreated()
		{
			Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.univDownloadListener, this);

			loadAssetsForGear();
		}
		
		/// <summary>
		/// This removes the listener registration made in onInstanceCreated.
		/// </summary>
		void OnDestroy()
		{
			Singleton<AllListeners>.Instance.Remove(Singleton<AllListeners>.Instance.univDownloadListener, this);
		}
		
		public void downloadingStarted()
		{
		}
		
		public void downloadingComplete(string url)
		{	
			// A completion for this exact URL is ignored. Any other finished download reloads both
			// bundles so newly fetched assets are used.
			if(url.Equals("AssetBundle/aburl_list_and"))
				return;

			loadAssetsForGear();
		}
		
		public void downloadingGoingOn(float percentage)
		{
		}
		
	}
}
