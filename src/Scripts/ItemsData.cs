/*
 * Each field is one section of the config asset. The nested [Serializable] classes only group
 * arrays and values so Unity can store them in the asset and edit them in the inspector; they hold
 * no logic. Readers reach these sections through ItemsDataManager rather than holding the asset,
 * so a section's shape is shared by the asset file and every reader of it.
 */
using System;

using UnityEngine;

using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.bball.tournament;
using com.quavovel.bball.manager;

namespace com.quavovel.bball.data
{
  /// <summary>
  /// The game's config (balls, gear, bags, universities, courts, leagues, M2G map, 3PC, ...): an asset loaded from
  /// Resources (APIConst.ITEMSDATA_FILENAME) or the ItemsData asset bundle, read through ItemsDataManager.
  /// </summary>
  public class ItemsData : ScriptableObject
  {
    /// <summary>
    /// Under Unity's serialization, section fields of [Serializable] class types and arrays of a
    /// loaded asset are filled in rather than left null, so an unset section reads as default
    /// values and empty arrays.
    /// </summary>
    public UniversitySection university;
    public InAppSection inAppData;
    public CredBoostData credBoostData;
    public AchievementSection achievementData;
    public GameArenaSection gameArena;
    public PanelSection panelData;
    public ProgressionSection progressionData;
    public InGameBagsSection inGameBags;
    public RewardedBagsSection rewardedBags;
    public EloSection eloData;
    public BallSection ballData;
    public TournamentSection tournamentData;
    public GearSection gearData;
    /// <summary>
    /// This array sits at the top level, beside gearData, rather than inside GearSection.
    /// </summary>
    public CasualGearData[] casulGearsData;
    public ShopCategory[] ShopData;
    public ShopCardSection shopCard;
    public AdData adData;
    public FbFriendsData fbFriendsData;
    public RewardPromotion rewardPromotion;
    public BankShotsSection bankShotsParameters;
    public BotData botdata;
    public SevenDayPrizeInfo[] sevenDayPrize;
    public FreeBagData freeBagData;
    public SwishBagData swishBagData;
    public float swipeModeProbability;
    public M2GSection m2g;
    public GameUrlsSection gameUrls;
    public BagItemWeightage bagItemWeightage;
    public ThreePCParameters threePCParams;
    public BallShopDataAB ballShopDataAB;
    public Promotions[] promotions;

    [Serializable]
    public class UniversitySection
    {
      public UniversityData[] universityArray;
      /// <summary>
      /// The tutorial's championship arena is kept apart from universityArray, so indexing the
      /// array never reaches it.
      /// </summary>
      public UniversityData tutorialChampArena;
      public CardType[] UnivGear_CardType;
    }

    [Serializable]
    public class InAppSection
    {
      /// <summary>
      /// Hard-currency packs and cred packs are kept in two separate arrays of different item
      /// types.
      /// </summary>
      public InAppHardCurrencyData[] itemArray;
      public InAppCredData[] credItemArray;
    }

    [Serializable]
    public class AchievementSection
    {
      public Achievements[] achievements;
      public string achievementAsterik;
      /// <summary>
      /// This array of strings sits beside the achievement list and is not nested in each
      /// achievement.
      /// </summary>
      public string[] requirementForStar;
    }

    [Serializable]
    public class GameArenaSection
    {
      public ArenaSelection[] arenaSelection;
    }

    [Serializable]
    public class PanelSection
    {
      public ChatSection chat;

      [Serializable]
      public class ChatSection
      {
        public ChatArray[] chatArray;
      }
    }

    [Serializable]
    public class ProgressionSection
    {
      public Level[] level;
      public Title[] title;
    }

    [Serializable]
    public class InGameBagsSection
    {
      /// <summary>
      /// Daily locker bags and level-up bags are two arrays of the same BagPack type.
      /// </summary>
      public BagPack[] dailyLockerBags;
      public BagPack[] levelUpBags;
    }

    [Serializable]
    public class RewardedBagsSection
    {
      /// <summary>
      /// The reward arrays mirror the bag sources: daily locker, in-app, and in-app university
      /// bags.
      /// </summary>
      public InGameBagRewards[] dailyLockerBagRewards;
      public InGameBagRewards[] inappBagRewards;
      public InGameBagRewards[] inappUniversityBagRewards;
      public string credBoostConstString;
    }

    [Serializable]
    public class EloSection
    {
      public EloGroup[] eloGroup;
      public EloScore eloScore;
    }

    [Serializable]
    public class BallSection
    {
      public BallType[] ballType;
      public BallCategory[] ballCategory;
      public BoostStats[] boostStats;
      /// <summary>
      /// Two plain int tables sit next to the ball types. ballPowerMultiplier and
      /// wildBallProbability are single ints shared by all balls.
      /// </summary>
      public int[] arenaRating;
      public int[] ballPowerReqValues;
      public int ballPowerMultiplier;
      public int wildBallProbability;
    }

    [Serializable]
    public class TournamentSection
    {
      public TournamentItemsData tournamentItemsData;
      public TournamentTypeInfo[] tournamentTypeInfo;
      /// <summary>
      /// March to Glory has its own single TournamentTypeInfo, separate from the array used for the
      /// other tournaments.
      /// </summary>
      public TournamentTypeInfo tournamentTypeInfoM2G;
      public LeagueInfo[] leagueInfo;
      public LeagueLimits leagueZones;
      /// <summary>
      /// The league and March to Glory durations are floats counted in days, so fractional days are
      /// possible.
      /// </summary>
      public float leagueEndsInDays;
      public float m2gEndsInDays;
    }

    [Serializable]
    public class GearSection
    {
      public int CasualSetCount;
      public int UniversitySetCount;
      public int MaxDiffInItemPack;
      /// <summary>
      /// Each array lists university set indexes for one kind of pack; the CasualSetCount and
      /// UniversitySetCount ints above are kept separately.
      /// </summary>
      public int[] univSetIndex_ForIFPack;
      public int[] univSetIndex_ForUCPack;
      public int[] univSetIndex_ForAlumniPack;
      public int[] univSetIndex_ForAllBag;
      public int[] univSetIndex_ForStarterPack;
    }

    [Serializable]
    public class ShopCardSection
    {
      public ShopCardData shopCardData;
    }

    [Serializable]
    public class BankShotsSection
    {
      /// <summary>
      /// There is one CourtBankShots entry per court, next to the values shared by all courts.
      /// </summary>
      public CourtBankShots[] courts;
      public int total;
      public int CooldownTimer;
      public float minimumTimeBetweenBonuses;

      /// <summary>
      /// Per court: the [min, max] range of each backboard bonus.
      /// </summary>
      [Serializable]
      public class CourtBankShots
      {
        /// <summary>
        /// The five arrays match the backboard bonus kinds ScoreManager claims: 5, 2 and 1
        /// diamonds, a boost fill, and 3 points.
        /// </summary>
        public int[] Diamonds_5;
        public int[] Diamonds_2;
        public int[] Diamonds_1;
        public int[] BoostFiller;
        public int[] Points_3;
      }
    }

    [Serializable]
    public class M2GSection
    {
      public int m2GUnlockedLevel;
      public M2GTicketInfo m2gTicket;
      /// <summary>
      /// The map and the brackets share the M2GMapData shape, so the same reader code fits both.
      /// </summary>
      public M2GMapData[] m2GMap;
      public M2GMapData[] m2GBrackets;
    }

    /// <summary>
    /// One university on the March to Glory map (or one bracket): its matches and the special reward it gives.
    /// </summary>
    [Serializable]
    public class M2GMapData
    {
      /// <summary>
      /// Each node is one match of this university; its rewards are listed apart in specialRewards.
      /// </summary>
      public M2GMapNodeData[] nodeData;
      public SpecialReward[] specialRewards;

      [Serializable]
      public class SpecialReward
      {
        /// <summary>
        /// A reward pairs its kind with a bag type and a count, so one entry can grant several bags
        /// of a type.
        /// </summary>
        public M2GRewardType reward;
        public RewardBagType bagType;
        public int rewardCount;
      }
    }

    /// <summary>
    /// One match of a map node: court, entry fee and win reward.
    /// </summary>
    [Serializable]
    public class M2GMapNodeData
    {
      public int courtId;
      public int matchFees;
      public int matchWinReward;
    }

    [Serializable]
    public class GameUrlsSection
    {
      /// <summary>
      /// These are plain strings; the _Android fields carry the Android store and more-games links.
      /// </summary>
      public string termsAndConditionsUrl;
      public string privacyPolicyUrl;
      public string supportMailUrl;
      public string contactMailUrl;
      public string moreGamesUrl_Android;
      public string rateUsCaptivateUrl_Android;
      public string rateUsCollegeUSUrl_Android;
      public string rateUsCollegeBbUrl_Android;
    }
  }
}
