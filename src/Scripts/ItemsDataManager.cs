/*
 * Serves read access to a single ItemsData configuration asset. The asset is loaded from Resources
 * on first use, or supplied through registerItemsData, and kept in one static field that every
 * nested accessor class shares. The manager holds one public instance of each accessor, and each
 * accessor reads its slice of the asset on every call instead of caching it. Most accessors take
 * an enum selector and a generic T, pick one value by the selector and pass it through
 * Convert.ChangeType. They return default(T) when the conversion throws or no branch matches.
 * updatePriceFromiTunes is the only method here that writes into the asset's contents, storing
 * localized prices into shop, promotion and M2G ticket entries.
 */
using System;

using UnityEngine;

using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.bball.tournament;
using com.quavovel.util;
using com.quavovel.bball.manager;

namespace com.quavovel.bball.data
{
  /// <summary>
  /// Holds the accessor objects through which the rest of the game reads the configuration asset.
  /// The accessors carry no data of their own, so every one of them, on any manager instance, sees
  /// the same static asset.
  /// </summary>
  public class ItemsDataManager : Singleton<ItemsDataManager>
  {
    #region Singleton Instance
    /// <summary>
    /// Backing store for mInstance. It is static, so it is shared by every nested accessor class
    /// and does not belong to any one manager instance.
    /// </summary>
    private static ItemsData _Instance;

    /// <summary>
    /// One accessor per data area, created eagerly with each manager so callers can reach, for
    /// example, ballDataClass.ReturnBallData directly. The fields are public, so they stay non-null
    /// only as long as no code assigns them.
    /// </summary>
    public UniversityDataClass universityDataClass = new UniversityDataClass();
    public InAppDataClass inAppDataClass = new InAppDataClass();
    public CredboostDataClass credboostDataClass = new CredboostDataClass();
    public FreeBagDataClass freeBagDataClass = new FreeBagDataClass();
    public SwishBagDataClass swishBagDataClass = new SwishBagDataClass();
    public AchievementDataClass achievementDataClass = new AchievementDataClass();
    public ArenaDataClass arenaDataClass = new ArenaDataClass();
    public PanelDataClass panelDataClass = new PanelDataClass();
    public ProgressionDataClass progressionDataClass = new ProgressionDataClass();
    public InGameBagDataClass inGameBagDataClass = new InGameBagDataClass();
    public RewardedBagDataClass rewardedBagDataClass = new RewardedBagDataClass();
    public ReturnPurchasableBagForShopClass returnPurchasableBagForShopClass = new ReturnPurchasableBagForShopClass();
    public EloDataClass eloDataClass = new EloDataClass();
    public BallDataClass ballDataClass = new BallDataClass();
    public TournamentItemsDataClass tournamentItemsDataClass = new TournamentItemsDataClass();
    public GearDataClass gearDataClass = new GearDataClass();
    public CasualDataClass casulaDataClass = new CasualDataClass();
    public ShopItemsData shopItemDataClass = new ShopItemsData();
    public ShopCardsData shopCardDataClass = new ShopCardsData();
    public AdDataClass adDataClass = new AdDataClass();
    public BotDataClass botDataClass = new BotDataClass();
    public SevenDayRetentionDataClass sevenDayRetentionDataClass = new SevenDayRetentionDataClass();
    public SwipeModeProbability swipeModeProbability = new SwipeModeProbability();
    public M2GDataManager m2GData = new M2GDataManager();
    public GameUrlClass gameUrlClass = new GameUrlClass();
    public WeightageClass weightageClass = new WeightageClass();
    public RewardPromotionClass rewardPromotionClass = new RewardPromotionClass();
    public BankShotsParameters bankShotParamsClass = new BankShotsParameters();
    public BallShopDataABClass ballShopDataABClass = new BallShopDataABClass();
    public ThreePCParamsClass threePCParamsClass = new ThreePCParamsClass();
    public FbFriendDataClass fbFrndDataClass = new FbFriendDataClass();

    /// <summary>
    /// Private, yet the nested classes below read it directly, since C# lets nested types use the
    /// enclosing type's private static members.
    /// </summary>
    private static ItemsData mInstance
    {
      get
      {
        // Lazy load: the first read pulls the asset named by APIConst.ITEMSDATA_FILENAME from
        // Resources. The as-cast yields null when the asset is missing or not an ItemsData, and in
        // that case each later read tries the load again.
        if (_Instance == null)
          _Instance = Resources.Load(APIConst.ITEMSDATA_FILENAME) as ItemsData;

        return _Instance;
      }
      set
      {
        // Null is ignored, so a null registration never discards an asset that is already loaded.
        if (value != null)
          _Instance = value;
      }
    }
    /// <summary>
    /// Replaces the asset every accessor reads. Calling it before the first read skips the
    /// Resources load; calling it later switches all later reads to the new data. A null argument
    /// leaves the current asset in place.
    /// </summary>
    public void registerItemsData(ItemsData itemsData)
    {
      mInstance = itemsData;
    }
    /// <summary>
    /// Returns the asset's promotions array itself, so writes to its elements, such as the price
    /// writes in updatePriceFromiTunes, change the loaded data.
    /// </summary>
    public Promotions[] getPromotionsData()
    {
      return mInstance.promotions;
    }

    #endregion

    #region University package related data

    [System.Serializable]
    public class UniversityDataClass
    {
      public UniversityDataClass()
      {

      }

      /// <summary>
      /// Selects one university value by typeUniv. id is read only by the id lookup and bundle-id
      /// branches, and index only by the index branch. A selector matching no branch returns
      /// default(T).
      /// </summary>
      public T ReturnUniversityData<T>(univDataRetType typeUniv, string id, int index = -1)
      {
        T returnType = default(T);

        //Used for some Tutorial code
        if (typeUniv == univDataRetType.univTutChampArena)
        {
          // The tutorial champion arena entry is a single object, so this branch needs neither id
          // nor index.
          UniversityData univDataClass = mInstance.university.tutorialChampArena;

          try
          {
            // A data object that does not implement IConvertible converts only when T is its own
            // type, as with T = UniversityData. Any other T throws, and the empty catch leaves
            // default(T).
            returnType = (T)Convert.ChangeType(univDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeUniv == univDataRetType.univInfoContainer)
        {
          // Array.Find returns the first entry whose id equals the argument, or null when none
          // does. ChangeType passes that null through, so an unknown id yields null for a class T.
          UniversityData univDataClass = Array.Find(mInstance.university.universityArray, x => x.id == id);

          try
          {
            returnType = (T)Convert.ChangeType(univDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeUniv == univDataRetType.univInfoContainer_Index)
        {
          // A negative index pauses the Unity editor with Debug.Break and returns default(T). An
          // index past the end is not checked here and throws on the array read below.
          if (index < 0)
          {
            Debug.Break();
            return returnType;
          }

          // This read sits outside the try, so an out-of-range index escapes to the caller instead
          // of becoming default(T).
          UniversityData univDataClass = mInstance.university.universityArray[index];

          try
          {
            returnType = (T)Convert.ChangeType(univDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeUniv == univDataRetType.univGearCardType)
        {
          // Returns the stored CardType array itself, so only T = CardType[] gets it back.
          CardType[] univGearTypes = mInstance.university.UnivGear_CardType;

          try
          {
            returnType = (T)Convert.ChangeType(univGearTypes, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeUniv == univDataRetType.univArray)
        {
          // Builds a new array of the same length and fills it slot by slot. A caller who replaces
          // or reorders slots in the result therefore leaves the asset's array unchanged.
          int univLength = mInstance.university.universityArray.Length;
          UniversityData[] univDataClass = new UniversityData[univLength];

          for (int i = 0; i < univLength; i++)
          {
            UniversityData tempUnivClass = mInstance.university.universityArray[i];
            univDataClass[i] = tempUnivClass;
          }

          try
          {
            returnType = (T)Convert.ChangeType(univDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeUniv == univDataRetType.univCount)
        {
          // An int count converts numerically: T = int returns it unchanged, T = float turns a
          // length of 12 into 12f, and T = string gives "12". A T with no conversion from int
          // lands in the catch.
          int univLength = mInstance.university.universityArray.Length;

          try
          {
            returnType = (T)Convert.ChangeType(univLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeUniv == univDataRetType.univBundleId)
        {
          // Linear search for the first university whose id matches. With ids a and b holding
          // bundle ids 4 and 7, asking for b stops at i = 1 and returns 7. An unknown id leaves 0,
          // which looks the same as a match whose AssetBundleArrayId is 0.
          int univLength = mInstance.university.universityArray.Length;
          int univBundleID = 0;
          for (int i = 0; i < univLength; i++)
          {
            if (mInstance.university.universityArray[i].id == id)
            {
              univBundleID = mInstance.university.universityArray[i].AssetBundleArrayId;
              break;
            }
          }
          try
          {
            returnType = (T)Convert.ChangeType(univBundleID, typeof(T));
          }
          catch (System.Exception e)
          {

          }
        }
        return returnType;
      }
    }

    #endregion

    #region In-App Purchase data

    [System.Serializable]
    public class InAppDataClass
    {
      public InAppDataClass()
      {

      }

      /// <summary>
      /// index is read only by the two container branches; the two count branches ignore it.
      /// </summary>
      public T ReturnInAppData<T>(inAppDataRetType typeInApp, int index)
      {
        T returnType = default(T);

        if (typeInApp == inAppDataRetType.inAppHardCurrencyInfoContainer)
        {
          // Hard-currency entries come from itemArray and soft-currency ones from credItemArray.
          // The index is read outside the try, so an out-of-range value throws.
          InAppHardCurrencyData inAppDataClass = mInstance.inAppData.itemArray[index];

          try
          {
            returnType = (T)Convert.ChangeType(inAppDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeInApp == inAppDataRetType.inAppHardCurrencyCount)
        {
          // Length of itemArray, the same array the hard-currency container branch indexes, so
          // valid indices there run from 0 to this count minus one.
          int itemArrayLength = mInstance.inAppData.itemArray.Length;

          try
          {
            returnType = (T)Convert.ChangeType(itemArrayLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeInApp == inAppDataRetType.inAppSoftCurrencyInfoContainer)
        {
          // Soft-currency entries live in a separate array whose bound is given by the
          // inAppSoftCurrencyCount branch, not by the hard-currency count.
          InAppCredData inAppDataClass = mInstance.inAppData.credItemArray[index];

          try
          {
            returnType = (T)Convert.ChangeType(inAppDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeInApp == inAppDataRetType.inAppSoftCurrencyCount)
        {
          int itemArrayLength = mInstance.inAppData.credItemArray.Length;

          try
          {
            returnType = (T)Convert.ChangeType(itemArrayLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        return returnType;
      }
    }




    #endregion

    #region In-App Credboost data
    [System.Serializable]
    public class CredboostDataClass
    {
      public CredboostDataClass()
      {

      }

      /// <summary>
      /// Only credInfoContainer is handled; any other selector returns default(T).
      /// </summary>
      public T ReturnCredData<T>(credDataRetType typeCred)
      {
        T returnType = default(T);

        if (typeCred == credDataRetType.credInfoContainer)
        {
          CredBoostData credData = mInstance.credBoostData;
          try
          {
            returnType = (T)Convert.ChangeType(credData, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }
    #endregion

    #region Achievement data

    [System.Serializable]
    public class AchievementDataClass
    {
      public AchievementDataClass()
      {

      }

      /// <summary>
      /// achievementIndex matters only for the container branch; the length, asterisk and
      /// requirement branches ignore it.
      /// </summary>
      public T ReturnAchievementData<T>(achDataRetType typeAch, int achievementIndex)
      {
        T returnType = default(T);

        if (typeAch == achDataRetType.achievementInfoContainer)
        {
          // Only -1 returns default(T) without touching the array. Any other negative value still
          // reaches the indexer and throws.
          if (achievementIndex == -1)
          {
            return returnType;
          }

          Achievements achievements = mInstance.achievementData.achievements[achievementIndex];
          try
          {
            returnType = (T)Convert.ChangeType(achievements, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeAch == achDataRetType.achievementLength)
        {
          // Gives the exclusive upper bound for achievementIndex in the container branch.
          int achievementLength = mInstance.achievementData.achievements.Length;

          try
          {
            returnType = (T)Convert.ChangeType(achievementLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeAch == achDataRetType.asterik)
        {
          // Returns achievementAsterik as stored. Since string is IConvertible, T = string gives
          // it back, while a numeric T tries to parse it and falls to default(T) when parsing
          // fails.
          string asterik = mInstance.achievementData.achievementAsterik;

          try
          {
            returnType = (T)Convert.ChangeType(asterik, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeAch == achDataRetType.requirementForStar)
        {
          // A string[] is not IConvertible, so only T = string[] returns it.
          string[] requirement = mInstance.achievementData.requirementForStar;

          try
          {
            returnType = (T)Convert.ChangeType(requirement, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        return returnType;
      }
    }
    #endregion

    #region Arena Selection data

    [System.Serializable]
    public class ArenaDataClass
    {
      public ArenaDataClass()
      {

      }

      /// <summary>
      /// arenaIndex is read only by the container branch, and an out-of-range value throws on the
      /// indexer outside the try. The count branch gives the valid bound.
      /// </summary>
      public T ReturnArenaData<T>(arenaDataRetType typeArena, int arenaIndex)
      {
        T returnType = default(T);

        if (typeArena == arenaDataRetType.arenaInfoContainer)
        {
          ArenaSelection arenaSelection = mInstance.gameArena.arenaSelection[arenaIndex];
          try
          {
            returnType = (T)Convert.ChangeType(arenaSelection, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeArena == arenaDataRetType.arenaCount)
        {
          int arenaLength = mInstance.gameArena.arenaSelection.Length;

          try
          {
            returnType = (T)Convert.ChangeType(arenaLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }
    #endregion

    #region Panel Data
    [System.Serializable]
    public class PanelDataClass
    {
      public PanelDataClass()
      {

      }

      /// <summary>
      /// The chat entries live under panelData.chat. The length branch gives the bound for index in
      /// the container branch and ignores index itself.
      /// </summary>
      public T returnPanelData<T>(panelDataRetType typeProg, int index)
      {
        T returnType = default(T);

        if (typeProg == panelDataRetType.chatInfoContainer)
        {
          ChatArray chatArray = mInstance.panelData.chat.chatArray[index];

          try
          {
            returnType = (T)Convert.ChangeType(chatArray, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeProg == panelDataRetType.chatLength)
        {
          int chatArrayLength = mInstance.panelData.chat.chatArray.Length;

          try
          {
            returnType = (T)Convert.ChangeType(chatArrayLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        return returnType;
      }
    }
    #endregion

    #region Progression data

    [System.Serializable]
    public class ProgressionDataClass
    {
      public ProgressionDataClass()
      {

      }

      /// <summary>
      /// Levels and titles are separate arrays with their own counts. A level index is checked
      /// against neither count, so callers bound each index with the matching count selector.
      /// </summary>
      public T returnProgressionData<T>(progressionDataRetType typeProg, int index)
      {
        T returnType = default(T);

        if (typeProg == progressionDataRetType.levelDataInfoContainer)
        {
          // index picks from progressionData.level and is read outside the try.
          Level levelUpDataClass = mInstance.progressionData.level[index];

          try
          {
            returnType = (T)Convert.ChangeType(levelUpDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeProg == progressionDataRetType.titleDataInfoContainer)
        {
          // Same pattern for titles; index is read from the title array, not the level array.
          Title titleDataClass = mInstance.progressionData.title[index];

          try
          {
            returnType = (T)Convert.ChangeType(titleDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeProg == progressionDataRetType.levelCount)
        {
          int levelArrayLength = mInstance.progressionData.level.Length;

          try
          {
            returnType = (T)Convert.ChangeType(levelArrayLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeProg == progressionDataRetType.titleCount)
        {
          int titleArrayLength = mInstance.progressionData.title.Length;
          try
          {
            returnType = (T)Convert.ChangeType(titleArrayLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        return returnType;
      }

    }

    #endregion

    #region InGameBag Unlock data

    [System.Serializable]
    public class InGameBagDataClass
    {
      public InGameBagDataClass()
      {

      }

      /// <summary>
      /// bagIndex selects from dailyLockerBags for the daily locker selector and from levelUpBags
      /// for the level-up selector. Any other selector returns default(T).
      /// </summary>
      public T ReturnInGameBagData<T>(ingameBagDataRetType typeInGameBag, int bagIndex, int starIndex)
      {
        T returnType = default(T);

        if (typeInGameBag == ingameBagDataRetType.dailyLockerBagInfoData)
        {
          BagPack bagPackClass = mInstance.inGameBags.dailyLockerBags[bagIndex];

          try
          {
            returnType = (T)Convert.ChangeType(bagPackClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeInGameBag == ingameBagDataRetType.LevelUpBagInfoData)
        {
          BagPack bagPackClass = mInstance.inGameBags.levelUpBags[bagIndex];

          try
          {
            returnType = (T)Convert.ChangeType(bagPackClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        return returnType;
      }
    }
    #endregion

    #region InGameBag Reward data

    [System.Serializable]
    public class RewardedBagDataClass
    {
      public RewardedBagDataClass()
      {

      }

      /// <summary>
      /// index picks an entry from dailyLockerBagRewards, inappBagRewards or
      /// inappUniversityBagRewards, depending on the selector. The three count branches give the
      /// matching bounds and ignore index.
      /// </summary>
      public T ReturnRewardedBagData<T>(rewardedBagDataRetType typeRewardedBag, int index)
      {
        T returnType = default(T);

        if (typeRewardedBag == rewardedBagDataRetType.lockerBagRewardWithAllTier)
        {
          // Each InGameBagRewards entry is returned whole, including all of its tiers.
          InGameBagRewards inGameBagRewards = mInstance.rewardedBags.dailyLockerBagRewards[index];

          try
          {
            returnType = (T)Convert.ChangeType(inGameBagRewards, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeRewardedBag == rewardedBagDataRetType.puchaseRewardBagWithAllTier)
        {
          InGameBagRewards inGameBagRewards = mInstance.rewardedBags.inappBagRewards[index];
          try
          {
            returnType = (T)Convert.ChangeType(inGameBagRewards, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeRewardedBag == rewardedBagDataRetType.puchaseUniversityRewardBagWithAllTier)
        {
          InGameBagRewards inGameBagRewards = mInstance.rewardedBags.inappUniversityBagRewards[index];

          try
          {
            returnType = (T)Convert.ChangeType(inGameBagRewards, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeRewardedBag == rewardedBagDataRetType.lockerBagCount)
        {
          int lockerBagRewardsLength = mInstance.rewardedBags.dailyLockerBagRewards.Length;

          try
          {
            returnType = (T)Convert.ChangeType(lockerBagRewardsLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeRewardedBag == rewardedBagDataRetType.purchaseBagCount)
        {
          int puchaseRewardBagLength = mInstance.rewardedBags.inappBagRewards.Length;

          try
          {
            returnType = (T)Convert.ChangeType(puchaseRewardBagLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeRewardedBag == rewardedBagDataRetType.univPackCount)
        {
          int puchaseRewardBagLength = mInstance.rewardedBags.inappUniversityBagRewards.Length;

          try
          {
            returnType = (T)Convert.ChangeType(puchaseRewardBagLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeRewardedBag == rewardedBagDataRetType.credBoostConstString)
        {
          // Reads credBoostConstString from rewardedBags; index plays no part in this branch.
          string str = mInstance.rewardedBags.credBoostConstString;

          try
          {
            returnType = (T)Convert.ChangeType(str, typeof(T));
          }
          catch (Exception e)
          {
          }
        }
        else if (typeRewardedBag == rewardedBagDataRetType.bagRarityPrediction)
        {
          // Reads the same in-app bag array as the purchase-reward branch, one level deeper, to
          // get its rarityPrediction. The packRarityPrediction branch below does the same for
          // university packs.
          RarityPredictionInfoInBag str = mInstance.rewardedBags.inappBagRewards[index].rarityPrediction;

          try
          {
            returnType = (T)Convert.ChangeType(str, typeof(T));
          }
          catch (Exception e)
          {
          }
        }
        else if (typeRewardedBag == rewardedBagDataRetType.packRarityPrediction)
        {
          RarityPredictionInfoInBag str = mInstance.rewardedBags.inappUniversityBagRewards[index].rarityPrediction;

          try
          {
            returnType = (T)Convert.ChangeType(str, typeof(T));
          }
          catch (Exception e)
          {
          }
        }
        return returnType;
      }
    }
    #endregion

    #region purchasableBagInfoForShop

    [System.Serializable]
    public class ReturnPurchasableBagForShopClass
    {
      public ReturnPurchasableBagForShopClass()
      {

      }

      /// <summary>
      /// Builds and returns a new purchasableBagInfoForShop. bagRewardInfo must have at least one
      /// tier, because the reward count is taken from its last tier: with tiers of 3, 5 and 6
      /// rewards, rewardLength is 6.
      /// </summary>
      public purchasableBagInfoForShop purchasableBagShop(InGameBagRewards bagRewardInfo)
      {
        purchasableBagInfoForShop bagDataToShop = new purchasableBagInfoForShop();

        int rewardLength = bagRewardInfo.bagTier[bagRewardInfo.bagTier.Length - 1].reward.Length;

        int tier = bagRewardInfo.bagTier.Length - 1;

        for (var i = 0; i < rewardLength; i++)
        {
          // Each pass reads prizes_Range[i] from the freshly built object, so that array must hold
          // at least rewardLength entries or the read throws.
          var prizeRange = bagDataToShop.prizes_Range[i];
        }
        return bagDataToShop;
      }
    }
    #endregion

    #region ELO data
    [System.Serializable]
    public class EloDataClass
    {
      public EloDataClass()
      {

      }

      /// <summary>
      /// index is read only by the group container branch; the score container and the group count
      /// ignore it.
      /// </summary>
      public T ReturnEloData<T>(eloDataRetType typeElo, int index)
      {
        T returnType = default(T);

        if (typeElo == eloDataRetType.eloGroupDataInfoContainer)
        {
          // The eloGroupCount branch below gives the bound for this index.
          EloGroup eloGroup = mInstance.eloData.eloGroup[index];

          try
          {
            returnType = (T)Convert.ChangeType(eloGroup, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeElo == eloDataRetType.eloScoreInfoContainer)
        {
          EloScore eloScore = mInstance.eloData.eloScore;

          try
          {
            returnType = (T)Convert.ChangeType(eloScore, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeElo == eloDataRetType.eloGroupCount)
        {
          int eloGroupLength = mInstance.eloData.eloGroup.Length;

          try
          {
            returnType = (T)Convert.ChangeType(eloGroupLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }
    #endregion

    #region Ball Data

    [System.Serializable]
    public class BallDataClass
    {
      public BallDataClass()
      {

      }

      /// <summary>
      /// index defaults to 0 and selects a ball type, tier list, power value, category, arena
      /// rating or boost entry, depending on the selector. The whole-array and scalar branches
      /// ignore it.
      /// </summary>
      public T ReturnBallData<T>(ballDataRetType typeBall, int index = 0)
      {
        T returnType = default(T);

        if (typeBall == ballDataRetType.ballTypeInfoContainer)
        {
          BallType ballType = mInstance.ballData.ballType[index];

          try
          {
            returnType = (T)Convert.ChangeType(ballType, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        //Return Array data of BallType
        else if (typeBall == ballDataRetType.ballTypeInfoArray)
        {
          // The assignment replaces the new array with the stored one. The result is therefore the
          // asset's own ballType array, and writes into it change the loaded data.
          BallType[] ballType = new BallType[mInstance.ballData.ballType.Length];
          ballType = mInstance.ballData.ballType;

          try
          {
            returnType = (T)Convert.ChangeType(ballType, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBall == ballDataRetType.ballLevelInfoArray)
        {
          // Likewise returns the stored ballTier array of ball type index itself, not a copy.
          BallTier[] ballTier = new BallTier[mInstance.ballData.ballType[index].ballTier.Length];
          ballTier = mInstance.ballData.ballType[index].ballTier;
          try
          {
            returnType = (T)Convert.ChangeType(ballTier, typeof(T));
          }
          catch (Exception e)
          {

          }
        }
        else if (typeBall == ballDataRetType.ballPowerMultiplier)
        {
          int ballPowerMultiplier = mInstance.ballData.ballPowerMultiplier;

          try
          {
            returnType = (T)Convert.ChangeType(ballPowerMultiplier, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBall == ballDataRetType.wildBallProbability)
        {
          int wildBallProbability = mInstance.ballData.wildBallProbability;

          try
          {
            returnType = (T)Convert.ChangeType(wildBallProbability, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        //Return data of BallType length
        else if (typeBall == ballDataRetType.ballTypeLength)
        {
          int ballTypelength = mInstance.ballData.ballType.Length;

          try
          {
            returnType = (T)Convert.ChangeType(ballTypelength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        //Return data of BallLevel length
        else if (typeBall == ballDataRetType.ballLevelLength)
        {
          // Always reads the tier count of ball type 0, whatever index is passed, and throws when
          // ballType is empty.
          int ballLevellength = mInstance.ballData.ballType[0].ballTier.Length;

          try
          {
            returnType = (T)Convert.ChangeType(ballLevellength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBall == ballDataRetType.ballPowerValues)
        {
          // index selects one entry of ballPowerReqValues, read outside the try.
          int ballPowerReqValues = mInstance.ballData.ballPowerReqValues[index];

          try
          {
            returnType = (T)Convert.ChangeType(ballPowerReqValues, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBall == ballDataRetType.ballCategoryArray)
        {
          BallCategory[] ballCategory = mInstance.ballData.ballCategory;

          try
          {
            returnType = (T)Convert.ChangeType(ballCategory, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBall == ballDataRetType.ballCategoryItem)
        {
          BallCategory ballCategory = mInstance.ballData.ballCategory[index];

          try
          {
            returnType = (T)Convert.ChangeType(ballCategory, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBall == ballDataRetType.arenaRating)
        {
          int arenaRating = mInstance.ballData.arenaRating[index];

          try
          {
            returnType = (T)Convert.ChangeType(arenaRating, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBall == ballDataRetType.boostStat)
        {
          // boostStat, boostDuration and boostFeelPoint all index the same boostStats entry, so
          // one index gives the three values of one boost. Duration is a float; the other two are
          // ints.
          int boostStat = mInstance.ballData.boostStats[index].boostStat;

          try
          {
            returnType = (T)Convert.ChangeType(boostStat, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBall == ballDataRetType.boostDuration)
        {
          float boostDuration = mInstance.ballData.boostStats[index].boostDuration;

          try
          {
            returnType = (T)Convert.ChangeType(boostDuration, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBall == ballDataRetType.boostFeelPoint)
        {
          int boostFeelPoint = mInstance.ballData.boostStats[index].boostFeelPoints;

          try
          {
            returnType = (T)Convert.ChangeType(boostFeelPoint, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        return returnType;
      }
    }
    #endregion

    #region Tournament Items data

    [System.Serializable]
    public class TournamentItemsDataClass
    {
      public TournamentItemsDataClass()
      {

      }

      /// <summary>
      /// index is read only by tournamentTypeInfo and tournamentLeagueInfo. The other selectors
      /// return a single value or the whole league array.
      /// </summary>
      public T ReturnTournamentItemsData<T>(tournamentDataRetType typeTournament, int index)
      {
        T returnType = default(T);

        if (typeTournament == tournamentDataRetType.tournamentItemsData)
        {
          // This branch returns only the leaderboard profile count, as an int.
          int noOfProfileToShowLeaderboard = mInstance.tournamentData.tournamentItemsData.NoOfProfileToShow_Leaderboard;

          try
          {
            returnType = (T)Convert.ChangeType(noOfProfileToShowLeaderboard, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeTournament == tournamentDataRetType.tournamentTypeInfo)
        {
          // Regular tournament types are an array indexed here; the M2G type info below is a
          // separate single object.
          TournamentTypeInfo tournamentsTypeInfo = mInstance.tournamentData.tournamentTypeInfo[index];

          try
          {
            returnType = (T)Convert.ChangeType(tournamentsTypeInfo, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeTournament == tournamentDataRetType.tournamentTypeInfoM2G)
        {
          // The M2G type info is not an element of tournamentTypeInfo, so index is ignored.
          TournamentTypeInfo tournamentsTypeInfo = mInstance.tournamentData.tournamentTypeInfoM2G;

          try
          {
            returnType = (T)Convert.ChangeType(tournamentsTypeInfo, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeTournament == tournamentDataRetType.tournamentLeagueInfo)
        {
          LeagueInfo tournamentsLeagueInfo = mInstance.tournamentData.leagueInfo[index];

          try
          {
            returnType = (T)Convert.ChangeType(tournamentsLeagueInfo, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeTournament == tournamentDataRetType.tournamentLeagueWholeData)
        {
          // Returns the stored leagueInfo array itself, so T must be LeagueInfo[].
          LeagueInfo[] tournamentsLeagueInfo = mInstance.tournamentData.leagueInfo;

          try
          {
            returnType = (T)Convert.ChangeType(tournamentsLeagueInfo, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeTournament == tournamentDataRetType.tournamentLeagueLimits)
        {
          LeagueLimits tournamentsLeagueLimits = mInstance.tournamentData.leagueZones;

          try
          {
            returnType = (T)Convert.ChangeType(tournamentsLeagueLimits, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeTournament == tournamentDataRetType.m2gFinishTimer)
        {
          // Both timers are floats. T = int converts through Convert, which rounds half to even:
          // 2.5 becomes 2 and 3.5 becomes 4.
          float tournamentsFinishTimer = mInstance.tournamentData.m2gEndsInDays;

          try
          {
            returnType = (T)Convert.ChangeType(tournamentsFinishTimer, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeTournament == tournamentDataRetType.leagueFinishTimer)
        {
          float tournamentsFinishTimer = mInstance.tournamentData.leagueEndsInDays;

          try
          {
            returnType = (T)Convert.ChangeType(tournamentsFinishTimer, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }
    #endregion

    #region Gear Configs

    [System.Serializable]
    public class GearDataClass
    {
      public GearDataClass()
      {

      }

      /// <summary>
      /// Every branch here returns a scalar count or a whole index array from gearData, so index
      /// has no effect.
      /// </summary>
      public T ReturnGearData<T>(gearDataRetType typeGear, int index)
      {
        T returnType = default(T);

        if (typeGear == gearDataRetType.NoOfCasualSet)
        {
          int casulaSetCount = mInstance.gearData.CasualSetCount;

          try
          {
            returnType = (T)Convert.ChangeType(casulaSetCount, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeGear == gearDataRetType.NoOfUnivSet)
        {
          int univSetCount = mInstance.gearData.UniversitySetCount;

          try
          {
            returnType = (T)Convert.ChangeType(univSetCount, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeGear == gearDataRetType.MaxDiffInItem)
        {
          int maxDiffInItemPack = mInstance.gearData.MaxDiffInItemPack;

          try
          {
            returnType = (T)Convert.ChangeType(maxDiffInItemPack, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeGear == gearDataRetType.uSetIndex_IFPack ||
                 typeGear == gearDataRetType.uSetIndex_UCPack ||
                 typeGear == gearDataRetType.uSetIndex_AlumniPack ||
                 typeGear == gearDataRetType.uSetIndex_Bag ||
                 typeGear == gearDataRetType.usetIndex_StarterPack)
        {
          // Starts as a one-element zero array. Each of the five pack selectors below replaces it
          // with the stored array for that pack, so the result is the asset's own array.
          int[] uIndex_forPack = new int[1];
          if (typeGear == gearDataRetType.uSetIndex_IFPack)
          {
            uIndex_forPack = new int[mInstance.gearData.univSetIndex_ForIFPack.Length];
            uIndex_forPack = mInstance.gearData.univSetIndex_ForIFPack;
          }
          else if (typeGear == gearDataRetType.uSetIndex_UCPack)
          {
            uIndex_forPack = new int[mInstance.gearData.univSetIndex_ForUCPack.Length];
            uIndex_forPack = mInstance.gearData.univSetIndex_ForUCPack;
          }
          else if (typeGear == gearDataRetType.uSetIndex_AlumniPack)
          {
            uIndex_forPack = new int[mInstance.gearData.univSetIndex_ForAlumniPack.Length];
            uIndex_forPack = mInstance.gearData.univSetIndex_ForAlumniPack;
          }
          else if (typeGear == gearDataRetType.uSetIndex_Bag)
          {
            uIndex_forPack = new int[mInstance.gearData.univSetIndex_ForAllBag.Length];
            uIndex_forPack = mInstance.gearData.univSetIndex_ForAllBag;
          }
          else if (typeGear == gearDataRetType.usetIndex_StarterPack)
          {
            uIndex_forPack = new int[mInstance.gearData.univSetIndex_ForStarterPack.Length];
            uIndex_forPack = mInstance.gearData.univSetIndex_ForStarterPack;
          }

          // int[] is not IConvertible, so only T = int[] returns the pack indices.
          try
          {
            returnType = (T)Convert.ChangeType(uIndex_forPack, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }

    #endregion

    #region CasualGearData

    [System.Serializable]
    public class CasualDataClass
    {
      public CasualDataClass()
      {

      }

      /// <summary>
      /// casualCount and allData ignore index, while casualSet reads casulGearsData[index] outside
      /// the try.
      /// </summary>
      public T ReturnCasualData<T>(casualGearRetType type, int index)
      {
        T returnType = default(T);

        if (type == casualGearRetType.casualCount)
        {
          int casualGearArrayLength = mInstance.casulGearsData.Length;

          try
          {
            returnType = (T)Convert.ChangeType(casualGearArrayLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (type == casualGearRetType.casualSet)
        {
          CasualGearData casualGearData = mInstance.casulGearsData[index];

          try
          {
            returnType = (T)Convert.ChangeType(casualGearData, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (type == casualGearRetType.allData)
        {
          // Copies into a fresh array of the same length, so rearranging the result leaves
          // casulGearsData unchanged.
          CasualGearData[] returnCasualGearData = new CasualGearData[mInstance.casulGearsData.Length];

          for (int i = 0; i < mInstance.casulGearsData.Length; i++)
          {
            CasualGearData tempCasualGearData = mInstance.casulGearsData[i];
            returnCasualGearData[i] = tempCasualGearData;
          }

          try
          {
            returnType = (T)Convert.ChangeType(returnCasualGearData, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }
    #endregion

    #region Shop data - shop items

    [System.Serializable]
    public class ShopItemsData
    {
      public ShopItemsData()
      {

      }

      /// <summary>
      /// Finds the shop category whose Type equals itemType, then returns that category, one of its
      /// items at index, or its item count. productID plays no part in these branches.
      /// </summary>
      public T ReturnShopData<T>(shopDataRetType type, ShopItemType itemType, int index = 0, string productID = "")
      {
        T returnType = default(T);

        if (type == shopDataRetType.shopCategoryData)
        {
          // The first matching category wins. With no match, shopCategory stays null and the
          // caller gets null for a class T.
          ShopCategory shopCategory = null;
          for (var i = 0; i < mInstance.ShopData.Length; i++)
          {
            if (mInstance.ShopData[i].Type == itemType)
            {
              shopCategory = mInstance.ShopData[i];
              break;
            }
          }
          try
          {
            returnType = (T)Convert.ChangeType(shopCategory, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (type == shopDataRetType.shopCategoryItemData)
        {
          // Breaks on the first matching category. index is applied to that category's ShopCatData
          // outside the try, so an out-of-range index throws. No matching category returns
          // default(ShopCategoryData).
          ShopCategoryData shopCategoryItem = default(ShopCategoryData);
          for (var i = 0; i < mInstance.ShopData.Length; i++)
          {
            if (mInstance.ShopData[i].Type == itemType)
            {
              shopCategoryItem = mInstance.ShopData[i].ShopCatData[index];
              break;
            }
          }
          try
          {
            returnType = (T)Convert.ChangeType(shopCategoryItem, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (type == shopDataRetType.shopCategoryItemCount)
        {
          // There is no break here, so if two categories share a Type, the later one's count is
          // returned. With no match the count stays 0.
          int shopCategoryLength = 0;
          for (var i = 0; i < mInstance.ShopData.Length; i++)
          {
            if (mInstance.ShopData[i].Type == itemType)
            {
              shopCategoryLength = mInstance.ShopData[i].ShopCatData.Length;
            }
          }
          try
          {
            returnType = (T)Convert.ChangeType(shopCategoryLength, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }

      /// <summary>
      /// Writes a store-supplied price string into the first place product_id is found, searching
      /// in order: DIAMONDS and CREDS shop items, then promotions, then the M2G unlimited ticket.
      /// Each later stage runs only while foundFlag is still false.
      /// </summary>
      public void updatePriceFromiTunes(string product_id, string price)
      {
        int lengthOfShopCategories = mInstance.ShopData.Length;
        bool foundFlag = false; //to determine if the price is found in DIAMONDS and CREDS category.

        // Every DIAMONDS or CREDS category is scanned. The inner break stops at the first match
        // within one category, but the outer loop keeps going, so the same id in two categories
        // gets the price in both.
        for (var i = 0; i < lengthOfShopCategories; i++)
        {
          ShopItemType itemType = ItemsDataManager.mInstance.ShopData[i].Type;
          if (itemType == ShopItemType.DIAMONDS || itemType == ShopItemType.CREDS)
          {
            int itemsInCategory = ItemsDataManager.mInstance.ShopData[i].ShopCatData.Length;
            ShopCategoryData[] data = ItemsDataManager.mInstance.ShopData[i].ShopCatData;
            for (var j = 0; j < itemsInCategory; j++)
            {
              // String.Equals is ordinal and case-sensitive, and treats two nulls as equal.
              if (String.Equals(data[j].Product_ID, product_id))
              {
                // Written into the array element in place, so it changes the loaded asset whether
                // ShopCategoryData is a class or a struct.
                data[j].LocalizedCost = price;
                foundFlag = true;
                break;
              }
            }
          }
        }

        if (!foundFlag)
        {
          // Reached through ItemsDataManager.Instance, but getPromotionsData reads the same static
          // asset as the loop above.
          Promotions[] allPromotions = ItemsDataManager.Instance.getPromotionsData();

          for (var i = 0; i < allPromotions.Length; i++)
          {
            // Stops at the first promotion whose PromoProductId equals product_id, using string
            // equality.
            if (product_id == allPromotions[i].PromoProductId)
            {
              allPromotions[i].PromoPopCost = price;
              foundFlag = true;
              break;
            }
          }
        }

        if (!foundFlag)
        {
          // The ticket info is fetched once for its id and again to set the cost. Assigning a
          // field of a method result compiles only for a reference type, so the cost lands in the
          // stored ticket.
          String m2gTicketID = ItemsDataManager.Instance.m2GData.returnM2GData<M2GTicketInfo>(m2GDataRetType.ticketInfo,0,0).UnlimitedTicketID;
          if (product_id == m2gTicketID)
          {
            ItemsDataManager.Instance.m2GData.returnM2GData<M2GTicketInfo>(m2GDataRetType.ticketInfo, 0, 0).unlimitedTicketCost = price;
            foundFlag = true;
          }
        }

      }
    }
    #endregion

    #region Shop data - shop cards
    [System.Serializable]
    public class ShopCardsData
    {
      public ShopCardsData()
      {

      }

      public ShopCardData getShopCardData()
      {
        // Returns the stored shopCardData directly, with no selector or conversion.
        return mInstance.shopCard.shopCardData;
      }
    }
    #endregion

    #region Ad data

    [System.Serializable]
    public class AdDataClass
    {
      public AdDataClass()
      {

      }

      public T ReturnAdData<T>(adDataRetType typeAd)
      {
        T returnType = default(T);

        // Only adInfoContainer is handled; any other selector returns default(T).
        if (typeAd == adDataRetType.adInfoContainer)
        {
          AdData adDataClass = mInstance.adData;
          try
          {
            returnType = (T)Convert.ChangeType(adDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }
    #endregion

    #region Fb Data
    [System.Serializable]
    public class FbFriendDataClass
    {
      public FbFriendDataClass()
      {

      }

      public T ReturnFbFriendData<T>(fbFriendDataRetType type)
      {
        T returnType = default(T);

        // fbFriendAskGiftData returns the whole fbFriendsData, while fbGift returns only its
        // nested fbGiftData.
        if (type == fbFriendDataRetType.fbFriendAskGiftData)
        {
          FbFriendsData fbFriendsData = mInstance.fbFriendsData;

          try
          {
            returnType = (T)Convert.ChangeType(fbFriendsData, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (type == fbFriendDataRetType.fbGift)
        {
          FbGiftData fbGiftData = mInstance.fbFriendsData.fbGiftData;

          try
          {
            returnType = (T)Convert.ChangeType(fbGiftData, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }
    #endregion

    #region RewardPromotion Data
    [System.Serializable]
    public class RewardPromotionClass
    {
      public RewardPromotionClass()
      {

      }

      public T ReturnRewardPromotionData<T>(rewardPromotionRetType type)
      {
        T returnType = default(T);

        // rewardPromoContainer returns the whole promotion object, and offerMultiplier returns
        // just its float multiplier. Asking for the multiplier as an int rounds it through
        // Convert.
        if (type == rewardPromotionRetType.rewardPromoContainer)
        {
          RewardPromotion rewardPromo = mInstance.rewardPromotion;
          try
          {
            returnType = (T)Convert.ChangeType(rewardPromo, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (type == rewardPromotionRetType.offerMultiplier)
        {
          float offerMultiplier = mInstance.rewardPromotion.multiplier;

          try
          {
            returnType = (T)Convert.ChangeType(offerMultiplier, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }
    #endregion

    #region Bank Shot Parameters

    [System.Serializable]
    public class BankShotsParameters
    {
      public BankShotsParameters()
      {

      }

      /// <summary>
      /// Returns the array held by the court at courtIndex for the given bank-shot type. An
      /// out-of-range courtIndex throws.
      /// </summary>
      public int[] returnNumberRange(BankShotTypes bsType, int courtIndex)
      {
        // Stays a new array of two zeros only when bsType matches none of the five cases.
        // Otherwise it is replaced by the court's own array, which the caller then shares with the
        // asset.
        int[] typeNumberRange = new int[2];
        switch (bsType)
        {
          case BankShotTypes.DIAMOND_5:
            typeNumberRange = mInstance.bankShotsParameters.courts[courtIndex].Diamonds_5;
            break;
          case BankShotTypes.DIAMOND_2:
            typeNumberRange = mInstance.bankShotsParameters.courts[courtIndex].Diamonds_2;
            break;
          case BankShotTypes.DIAMOND_1:
            typeNumberRange = mInstance.bankShotsParameters.courts[courtIndex].Diamonds_1;
            break;
          case BankShotTypes.BOOSTFILLER:
            typeNumberRange = mInstance.bankShotsParameters.courts[courtIndex].BoostFiller;
            break;
          case BankShotTypes.POINTS_3:
            typeNumberRange = mInstance.bankShotsParameters.courts[courtIndex].Points_3;
            break;
        }
        return typeNumberRange;
      }
      /// <summary>
      /// These three getters read single values from bankShotsParameters and need no court index.
      /// </summary>
      public int returnTotal()
      {
        return mInstance.bankShotsParameters.total;
      }
      public int returnCoolDownTimer()
      {
        return mInstance.bankShotsParameters.CooldownTimer;
      }
      public float returnMinimumTimeBetweenBonuses()
      {
        return mInstance.bankShotsParameters.minimumTimeBetweenBonuses;
      }

    }

    #endregion

    #region Bot Data

    [System.Serializable]
    public class BotDataClass
    {
      public BotDataClass()
      {

      }

      /// <summary>
      /// index is read by botPerGameData, botEloArenaInfoContainer, displayBall and
      /// scoreInitialMatches. The other selectors return single values or objects from botdata or
      /// its martianData.
      /// </summary>
      public T returnBotData<T>(botDataRetType typeBot, int index)
      {
        T returnType = default(T);

        if (typeBot == botDataRetType.botPerGameData)
        {
          BotPerGameData botPerGameDataClass = mInstance.botdata.botPerGameData[index];

          try
          {
            returnType = (T)Convert.ChangeType(botPerGameDataClass, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.botEloArenaInfoContainer)
        {
          BotArenaEloData botArenaEloData = mInstance.botdata.botArenaEloData[index];

          try
          {
            returnType = (T)Convert.ChangeType(botArenaEloData, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.userResultThreshold)
        {
          // Thresholds, factors and tentative-match info are single objects on botdata, so index
          // is ignored in these branches.
          UserResultThreshold userResultThreshold = mInstance.botdata.userResultThreshold;

          try
          {
            returnType = (T)Convert.ChangeType(userResultThreshold, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.userResultFactor)
        {
          UserResultFactor userResultFactor = mInstance.botdata.userResultFactor;

          try
          {
            returnType = (T)Convert.ChangeType(userResultFactor, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.userTentativeMatchInfo)
        {
          UserTentativeMatchInfo userTentativeMatchInfo = mInstance.botdata.userTentativeMatchInfo;

          try
          {
            returnType = (T)Convert.ChangeType(userTentativeMatchInfo, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.ballInfo)
        {
          // The bot's ball uses the same BallType class that the ball accessor returns, so the
          // same T works for both.
          BallType botBallType = mInstance.botdata.ballType;

          try
          {
            returnType = (T)Convert.ChangeType(botBallType, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.displayBall)
        {
          string displayBall = mInstance.botdata.displayBall[index];

          try
          {
            returnType = (T)Convert.ChangeType(displayBall, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.scoreInitialMatches)
        {
          // Reads expectedScoreFirstFewMatches at index; valid indices run up to that array's
          // length minus one.
          int scoreInitialMatches = mInstance.botdata.expectedScoreFirstFewMatches[index];

          try
          {
            returnType = (T)Convert.ChangeType(scoreInitialMatches, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.realPicProbability)
        {
          float realPicProbability = mInstance.botdata.realPicProbability;

          try
          {
            returnType = (T)Convert.ChangeType(realPicProbability, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.maxBotID)
        {
          // Held here as a float, so an integral T goes back through Convert's rounding.
          float maxBotID = mInstance.botdata.maxBotID;

          try
          {
            returnType = (T)Convert.ChangeType(maxBotID, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.ballBasedData)
        {
          BallBasedAIAlgoData ballBasedAIAlgoData = mInstance.botdata.ballBasedAIAlgoData;

          try
          {
            returnType = (T)Convert.ChangeType(ballBasedAIAlgoData, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.bankshotProbability)
        {
          float bankshotProbability = mInstance.botdata.bankshotProbability;

          try
          {
            returnType = (T)Convert.ChangeType(bankshotProbability, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.maxScore)
        {
          // The maxScore selector returns maxScoreFactor.
          float maxScore = mInstance.botdata.maxScoreFactor;

          try
          {
            returnType = (T)Convert.ChangeType(maxScore, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.shotDelayFactor)
        {
          float shotDelayFactor = mInstance.botdata.shotDelayFactor;

          try
          {
            returnType = (T)Convert.ChangeType(shotDelayFactor, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.trailMargin)
        {
          // trailMargin and the five probabilities below all come from botdata.martianData, so
          // that object must be set for any of them to be read.
          int trailMargin = mInstance.botdata.martianData.trailMargin;

          try
          {
            returnType = (T)Convert.ChangeType(trailMargin, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.quitProbability)
        {
          float quitProbability = mInstance.botdata.martianData.quitProbability;

          try
          {
            returnType = (T)Convert.ChangeType(quitProbability, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.quitNoReasonProbability)
        {
          float quitNoReasonProbability = mInstance.botdata.martianData.quitNoReasonProbability;

          try
          {
            returnType = (T)Convert.ChangeType(quitNoReasonProbability, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.quickMatchProbability)
        {
          float quickMatchProbability = mInstance.botdata.martianData.quickMatchProbability;

          try
          {
            returnType = (T)Convert.ChangeType(quickMatchProbability, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.rematchProbability)
        {
          float rematchProbability = mInstance.botdata.martianData.rematchProbability;

          try
          {
            returnType = (T)Convert.ChangeType(rematchProbability, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (typeBot == botDataRetType.chatProbability)
        {
          float chatProbability = mInstance.botdata.martianData.chatProbability;

          try
          {
            returnType = (T)Convert.ChangeType(chatProbability, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        return returnType;
      }
    }
    #endregion

    #region sevenDayRetention data
    [System.Serializable]
    public class SevenDayRetentionDataClass
    {
      public SevenDayRetentionDataClass()
      {

      }
      public SevenDayPrizeInfo returnSevenDayRetentionData(int index)
      {
        // The new SevenDayPrizeInfo is immediately replaced by the stored entry at index, so the
        // caller receives the asset's own entry. An out-of-range index throws.
        SevenDayPrizeInfo returnType = new SevenDayPrizeInfo();

        returnType = mInstance.sevenDayPrize[index];

        return returnType;
      }
    }
    #endregion
    #region Fre-Bag Data

    public class FreeBagDataClass
    {
      public FreeBagDataClass()
      {

      }

      public FreeBagData ReturnFreeBagData()
      {
        // Returns freeBagData from the asset directly, with no selector.
        return mInstance.freeBagData;
      }
    }
    #endregion

    #region Swish Bag Data

    public class SwishBagDataClass
    {
      public SwishBagDataClass()
      {
      }

      public SwishBagData ReturnSwishBagData()
      {
        // Returns swishBagData from the asset directly, with no selector.
        return mInstance.swishBagData;
      }
    }

    #endregion

    #region Swipe Mode Probability

    [System.Serializable]
    public class SwipeModeProbability
    {
      public SwipeModeProbability()
      {
      }

      public float getSwipeModeProbability()
      {
        // Returns the float straight from the asset, with no selector.
        return mInstance.swipeModeProbability;
      }
    }

    #endregion

    #region M2G Related Classes
    [System.Serializable]
    public class M2GDataManager
    {
      public M2GDataManager()
      {

      }

      /// <summary>
      /// index picks a map or bracket, and subNodeIndex picks a node inside it. Both default to 0,
      /// and the unlock-level, ticket and count branches ignore them.
      /// </summary>
      public T returnM2GData<T>(m2GDataRetType m2gRetType, int index=0, int subNodeIndex=0)
      {
        T returnType = default(T);

        if(m2gRetType == m2GDataRetType.unlockLevel)
        {
          int m2g_BasicInfo = mInstance.m2g.m2GUnlockedLevel;

          try
          {
            returnType = (T)Convert.ChangeType(m2g_BasicInfo, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        
        else if (m2gRetType == m2GDataRetType.ticketInfo)
        {
          // Returns the stored ticket object, which updatePriceFromiTunes also reads and writes
          // through this method.
          M2GTicketInfo m2gTicketInfo = mInstance.m2g.m2gTicket;

          try
          {
            returnType = (T)Convert.ChangeType(m2gTicketInfo, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (m2gRetType == m2GDataRetType.m2gMapDataType)
        {
          ItemsData.M2GMapData m2gMapDataType = mInstance.m2g.m2GMap[index];

          try
          {
            returnType = (T)Convert.ChangeType(m2gMapDataType, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (m2gRetType == m2GDataRetType.m2gMapNodeDataType)
        {
          // Two-level lookup: the map at index first, then node subNodeIndex within that map's
          // nodeData. Either index out of range throws outside the try.
          ItemsData.M2GMapNodeData m2gMapNodeDataType = mInstance.m2g.m2GMap[index].nodeData[subNodeIndex];

          try
          {
            returnType = (T)Convert.ChangeType(m2gMapNodeDataType, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (m2gRetType == m2GDataRetType.m2gMapDataCount)
        {
          int m2gMapDataTypeCount = mInstance.m2g.m2GMap.Length;

          try
          {
            returnType = (T)Convert.ChangeType(m2gMapDataTypeCount, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (m2gRetType == m2GDataRetType.m2gBracketDataType)
        {
          // Brackets use the same ItemsData.M2GMapData type as maps, so the same T serves both
          // selectors, though they read different arrays.
          ItemsData.M2GMapData m2gBracketDataType = mInstance.m2g.m2GBrackets[index];

          try
          {
            returnType = (T)Convert.ChangeType(m2gBracketDataType, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }
        else if (m2gRetType == m2GDataRetType.m2gBracketNodeDataType)
        {
          ItemsData.M2GMapNodeData m2gFinalNodeDataType = mInstance.m2g.m2GBrackets[index].nodeData[subNodeIndex];

          try
          {
            returnType = (T)Convert.ChangeType(m2gFinalNodeDataType, typeof(T));
          }
          catch (System.Exception e)
          {
          }
        }

        return returnType;
      }
    }
    #endregion

    #region Game Urls Data
    [System.Serializable]
    public class GameUrlClass
    {
      public GameUrlClass()
      {

      }

      /// <summary>
      /// Maps each gameUrlsType to one field of gameUrls. The more-games and rate-us selectors read
      /// the fields suffixed _Android, and any other selector returns String.Empty.
      /// </summary>
      public string GetUrl(gameUrlsType url)
      {
        if (url == gameUrlsType.termsAndConditions)
        {
          return mInstance.gameUrls.termsAndConditionsUrl;
        }
        else if (url == gameUrlsType.privacyPolicy)
        {
          return mInstance.gameUrls.privacyPolicyUrl;
        }
        else if (url == gameUrlsType.supportMail)
        {
          return mInstance.gameUrls.supportMailUrl;
        }
        else if (url == gameUrlsType.contactMail)
        {
          return mInstance.gameUrls.contactMailUrl;
        }
        else if (url == gameUrlsType.moreGames)
        {
          return mInstance.gameUrls.moreGamesUrl_Android;
        }
        else if (url == gameUrlsType.rateUsCaptivate)
        {
          return mInstance.gameUrls.rateUsCaptivateUrl_Android;
        }
        else if (url == gameUrlsType.rateUsCollegeUS)
        {
          return mInstance.gameUrls.rateUsCollegeUSUrl_Android;
        }
        else if (url == gameUrlsType.rateUsCollegeBb)
        {
          return mInstance.gameUrls.rateUsCollegeBbUrl_Android;
        }
        else
        {
          return String.Empty;
        }
      }
    }
    #endregion

    #region Weightage class

    public class WeightageClass
    {
      public WeightageClass()
      {

      }

      /// <summary>
      /// Returns the whole bagItemWeightage; returnGearData below reads one rarity's gear list from
      /// it.
      /// </summary>
      public BagItemWeightage getWeightageClass()
      {
        return mInstance.bagItemWeightage;
      }

      /// <summary>
      /// Maps COMMON, RARE and EPIC to gearWeightage slots 0, 1 and 2, so RARE returns
      /// gearWeightage[1].totalGears. gearWeightage needs at least three entries for EPIC to be
      /// read.
      /// </summary>
      public T returnGearData<T>(CardType cardType)
      {
        T returnType = default(T);

        if (cardType == CardType.COMMON)
        {
          BagItemWeightage.gearInfo[] gearInfo2 = mInstance.bagItemWeightage.gearWeightage[0].totalGears;
          try
          {
            returnType = (T)Convert.ChangeType(gearInfo2, typeof(T));
          }
          catch (System.Exception e)
          {

          }
        }

        else if (cardType == CardType.RARE)
        {
          BagItemWeightage.gearInfo[] gearInfo2 = mInstance.bagItemWeightage.gearWeightage[1].totalGears;
          try
          {
            returnType = (T)Convert.ChangeType(gearInfo2, typeof(T));
          }
          catch (System.Exception e)
          {

          }

        }
        else if (cardType == CardType.EPIC)
        {
          BagItemWeightage.gearInfo[] gearInfo2 = mInstance.bagItemWeightage.gearWeightage[2].totalGears;
          try
          {
            returnType = (T)Convert.ChangeType(gearInfo2, typeof(T));
          }
          catch (System.Exception e)
          {

          }

        }
        else
        {
          // Any other card type gets an empty gearInfo array. This conversion sits outside a try,
          // so a T other than gearInfo[] throws here instead of returning default(T).
          returnType = (T)Convert.ChangeType(new BagItemWeightage.gearInfo[0], typeof(T));
        }

        return returnType;
      }
    }
    #endregion

    #region 3PC params
    /// <summary>
    /// Plain getters over threePCParams, each reading the asset on every call.
    /// </summary>
    public class ThreePCParamsClass
    {

      public ThreePCParamsClass()
      {

      }
      /// <summary>
      /// The fee count and its currency type come from the same HHFirstMatchFee entry, just as the
      /// normal-match pair below both come from normalMatchFee.
      /// </summary>
      public int getHHFirstMatchFee()
      {
        return mInstance.threePCParams.HHFirstMatchFee.count;
      }
      public CurrencyType getHHFirstMatchCurrType()
      {
        return mInstance.threePCParams.HHFirstMatchFee.type;
      }

      public int getNormalMatchFee()
      {
        return mInstance.threePCParams.normalMatchFee.count;
      }
      public CurrencyType getNormalMatchFeeCurrency()
      {
        return mInstance.threePCParams.normalMatchFee.type;
      }

      public int getUnlockLevel()
      {
        return mInstance.threePCParams.unlockLevel;
      }

      /// <summary>
      /// Returns a fixed value without reading the asset.
      /// </summary>
      public int getCourtIndex()
      {
        return 3;
      }

      public double getPlayWindowInSecs()
      {
        return mInstance.threePCParams.playWindowInSecs;
      }

      public ThreePCRoundReward[] getMidRoundWinRewards()
      {
        return mInstance.threePCParams.midRoundWinRewards;
      }

      public ThreePCRewardsParams getRewardsParameters()
      {
        return mInstance.threePCParams.rewardParams;
      }

      public ThreePCRoundData[] getThreePCRoundsData()
      {
        return mInstance.threePCParams.roundsData;
      }
      /// <summary>
      /// Start and end times are separate arrays. The indexed getters read one element each and
      /// throw on an out-of-range index.
      /// </summary>
      public string[] getThreePCHappyHourStartTimes()
      {
        return mInstance.threePCParams.happyHourStartTimes;
      }
      public string getThreePCHappyHourStartTime(int index)
      {
        return mInstance.threePCParams.happyHourStartTimes[index];
      }
      public string[] getThreePCHappyHourEndTimes()
      {
        return mInstance.threePCParams.happyHourEndTimes;
      }
      public string getThreePCHappyHourEndTime(int index)
      {
        return mInstance.threePCParams.happyHourEndTimes[index];
      }


      /// <summary>
      /// hhNotificationIds is indexed directly, so an out-of-range index throws.
      /// </summary>
      public NotificationIDs getNotificationID(int index)
      {
        return mInstance.threePCParams.hhNotificationIds[index];
      }
    }
    #endregion

    #region Ball Shop Data - Split Test A/B
    public class BallShopDataABClass
    {
      public BallShopDataABClass()
      {

      }

      public BallShopDataAB ReturnBallShopData()
      {
        // Returns ballShopDataAB from the asset directly, with no selector.
        return mInstance.ballShopDataAB;
      }
    }
    #endregion
  }
}
