/*
 * Turns reward bags into prizes and tracks the player's bag stash and timed bag slots. Opening a
 * bag runs claimBag, then getExactBagAfterClaim and getMyBag, which look the bag name up in the
 * rewarded-bag tables, then getTierForBag and openInsideBag, which start the AddReward coroutine.
 * AddReward grants currency, gear and ball cards and pushes one display entry per prize into
 * bagInfoQueue, which the UI drains through getPrizeFromBag. The slot methods fill, time, claim
 * and clear the four stash slots, and getBallPowerFromDB turns a number or an arithmetic formula
 * string into ball power. Several fields (bagInfoQueue, currentBag, ballPowerToAdd and the formula
 * scratch values) are shared between these coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using com.quavovel.bball.manager;
using com.quavovel.util;
using com.quavovel.bball.data;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.bball.listener;
using static com.quavovel.bball.api.ProfileData;
using com.quavovel.bball.vfx;
using com.quavovel.bball.ui;
using com.quavovel.bball.play.manager;

/// <summary>
/// Runs coroutines through StartCoroutine, so it must be a Unity component reached through the
/// Singleton base. It also fulfils IStash, and most IStash members here have empty bodies.
/// </summary>
public class BagManager : Singleton<BagManager>,IStash {

	/// <summary>
	/// Prizes of the bag being opened, in display order. addRewardToQueue enqueues them,
	/// getPrizeFromBag dequeues them one at a time and getPrizeLeft reports how many are still
	/// waiting.
	/// </summary>
	Queue<BagRewardsInfo> bagInfoQueue = new Queue<BagRewardsInfo> ();

	bool bagInfoIntoCacheOnce;


	public bool showGUI;

	private GUISkin mySkin;

	myStash myStash;

	/// <summary>
	/// Result shared by getBallPowerFromDB and formulaAlgo: the formula coroutine leaves its final
	/// value here for the caller to read once it finishes.
	/// </summary>
	int ballPowerToAdd;

	public void upgradeBall(int ballID,int upgradeCost,UnityEngine.Events.UnityAction<bool> action){
		
	}

	#region STASH_IMPLEMENTATIONS

	/// <summary>
	/// bagID given to the most recent addRewardToQueue call; calls that pass no bagID reset it to
	/// the default empty value. getPrizeFromBag hands it out alongside each prize.
	/// </summary>
	string currentBag = string.Empty;
	Stack<BagRewardsInfo> bagInfoQueue_Cache = new Stack<BagRewardsInfo>();
	//for bagID: --> bag.bagType|bag.Index|star.Index

	#region Bag_SaveAND_GetAsData_Methods

	public string createBagSaveString(BagType bagType,int bagIndex,int starIndex=0)
	{
		// Resolves a source kind and an index to a reward bag name. D and L read in-game bag data,
		// P reads the shop BAGS entry, U reads the shop PACKS entry, and A reads the rewardBag of
		// partition starIndex of an achievement. Any other kind leaves the result empty.
		string bagString = string.Empty;
		if (bagType == BagType.D) {
			bagString = Singleton<UIManager>.Instance.getInGameBagData<BagPack>(ingameBagDataRetType.dailyLockerBagInfoData,bagIndex,-1).rewardBagType.ToString();
		} else if (bagType == BagType.P) {
			com.quavovel.bball.data.ShopCategoryData shopData = Singleton<UIManager>.Instance.getShopData<com.quavovel.bball.data.ShopCategoryData>(shopDataRetType.shopCategoryItemData,ShopItemType.BAGS,bagIndex);
			bagString = shopData.bagType.ToString();
		}
		else if (bagType == BagType.U) {
			com.quavovel.bball.data.ShopCategoryData shopData = Singleton<UIManager>.Instance.getShopData<com.quavovel.bball.data.ShopCategoryData>(shopDataRetType.shopCategoryItemData,ShopItemType.PACKS,bagIndex);
			bagString = shopData.bagType.ToString();
		} else if (bagType == BagType.L) {
			bagString = Singleton<UIManager>.Instance.getInGameBagData<BagPack>(ingameBagDataRetType.LevelUpBagInfoData,bagIndex,-1).rewardBagType.ToString();
		}else if (bagType == BagType.A) {
			bagString = Singleton<UIManager>.Instance.getAchievementData<Achievements>(achDataRetType.dataInfoContainer,bagIndex).achievementPartitions [starIndex].rewardBag.ToString();
		}
		return bagString;
	}

	public void saveBagInStash(string bagString,bool freeBag=false, int bagAmount = 1)
	{
		// The stash list allows duplicates, so saving the same bag twice adds two entries. The
		// badge count and the local save follow every add.
		myStash myStash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
		myStash.currentNewBagsInStash.Add (bagString);
		Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setBagCount (myStash.currentNewBagsInStash.Count);
		Singleton<DashboardManager>.Instance.dashboardInfo.save ();
		// Only free bags are recorded on the backend here; bagAmount matters only for that call,
		// because the local list always gets exactly one entry.
		if (freeBag) {
			saveBagInBackend (bagString, bagAmount);
		}
	}

	public void saveBagInBackend(string bagString, int bagAmount = 1)
	{
		// Recorded with CurrencyType.NONE under the "BAG" category. The callback does nothing, so
		// the caller learns nothing about the outcome.
		Singleton<DashboardManager>.Instance.SAVE_Item (CurrencyType.NONE, bagAmount, bagString, "BAG",
			(result) => {

			});
	}
	public void savePurchasedBagInBackend(string bagString,int bagAmount,CurrencyType type)
	{
		// Same record as saveBagInBackend, but it carries the currency the bag was bought with.
		Singleton<DashboardManager>.Instance.SAVE_Item (type, bagAmount, bagString,"BAG",
			(result) => {

			});
	}

	#endregion

	public int claimBag(string bagString,int slotIndex = -1)
	{
		// Returns how many new bags were in the stash before opening. Opening does not remove the
		// entry from currentNewBagsInStash here.
		myStash myStash = Singleton<DashboardManager> .Instance.dashboardInfo.UserProfileData.MyStash;

		int prevCount = myStash.currentNewBagsInStash.Count;
		// slotIndex is passed on and, when it is 0 or more, openInsideBag uses it in place of the
		// player's arena to pick the reward row.
		getExactBagAfterClaim(bagString,slotIndex);
		return prevCount;
	}

	#region Bag_Computation_FOR_UI

	public int getBagPackCount(BagPackType type)
	{
		// The three named packs count as packs and every other name counts as a bag. For example,
		// a stash holding DonorPack and two other names gives PACK 1 and BAG 2; a type that is
		// neither BAG nor PACK returns 0.
		int BagCount = 0;
		int PackCount = 0;

		List<string> bags = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentNewBagsInStash;
		foreach (string bag in bags) {
			if (bag == RewardBagType.StudentPack.ToString () ||
				bag == RewardBagType.DonorPack.ToString () ||
				bag == RewardBagType.GraduatePack.ToString ()) {
				PackCount += 1;
			} else {
				BagCount += 1;
			}
		}

		if (type == BagPackType.BAG) {
			return BagCount;
		} else if (type == BagPackType.PACK) {
			return PackCount;
		}
		return 0;
	}

	public int bagIndexFromString(string bagString)
	{
		// Returns the position in the shop BAGS list, else the position in the PACKS list, else a
		// fixed index for four special names, else 0. The same number can therefore mean a bag or
		// a pack; the overload below also reports which list matched.
		int index = 0;
		ShopCategory localBagShopData = Singleton<UIManager>.Instance.getShopData<ShopCategory> (shopDataRetType.shopCategoryData,ShopItemType.BAGS);
		int count = localBagShopData.ShopCatData.Length;
		bool iFound = false;

		for (int i = 0; i < count; i++) {
			if (localBagShopData.ShopCatData[i].bagType.ToString() == bagString) {
				index = i;
				iFound = true;
				break;
			}
		}

		if (!iFound) {
			localBagShopData = Singleton<UIManager>.Instance.getShopData<ShopCategory> (shopDataRetType.shopCategoryData,ShopItemType.PACKS);
			count = localBagShopData.ShopCatData.Length;

			for (int x = 0; x < count; x++) {
				if (localBagShopData.ShopCatData [x].bagType.ToString () == bagString) {
					index = x;
					iFound = true;
					break;
				}
			}
		}

		if (!iFound) {
			// Fixed indexes for names found in neither shop list; an unknown name keeps index 0.
			if (bagString == RewardBagType.MVPBag.ToString ()) {
				index = 2; //for 2nd index of special bag
			} else if (bagString == RewardBagType.FreeBag.ToString ()) {
				index = 3; //for 3rd index of special bag
			} else if (bagString == RewardBagType.SwishBag.ToString ()) {
				index = 4; //for 4th index of special bag
			}else if (bagString == RewardBagType.SilverBag.ToString ()) {
				index = 5; //for 5th index of special bag
			}
		}
		return index;
	}

	public int bagIndexFromString(string bagString,out BagPackType bagPack)
	{
		// Works like the overload above, but also reports whether the match came from the BAGS or
		// the PACKS list. A name found in neither list reports BAG.
		int index = 0;
		ShopCategory localBagShopData = Singleton<UIManager>.Instance.getShopData<ShopCategory> (shopDataRetType.shopCategoryData,ShopItemType.BAGS);
		int count = localBagShopData.ShopCatData.Length;
		bool iFound = false;
		bagPack = BagPackType.BAG;

		for (int i = 0; i < count; i++) {
			if (localBagShopData.ShopCatData[i].bagType.ToString() == bagString) {
				index = i;
				iFound = true;
				bagPack = BagPackType.BAG;
				break;
			}
		}

		if (!iFound) {
			localBagShopData = Singleton<UIManager>.Instance.getShopData<ShopCategory> (shopDataRetType.shopCategoryData,ShopItemType.PACKS);
			count = localBagShopData.ShopCatData.Length;

			for (int x = 0; x < count; x++) {
				if (localBagShopData.ShopCatData [x].bagType.ToString () == bagString) {
					index = x;
					iFound = true;
					bagPack = BagPackType.PACK;
					break;
				}
			}
		}

		// Unlike the overload above, MVPBag has no fixed index here and falls through to 0.
		if (!iFound) {
			if (bagString == RewardBagType.FreeBag.ToString ()) {
				index = 3; //for 3rd index of special bag
			} else if (bagString == RewardBagType.SwishBag.ToString ()) {
				index = 4; //for 4th index of special bag
			} else if (bagString == RewardBagType.SilverBag.ToString ()) {
				index = 5; //for 5th index of special bag
			}
		}
		return index;
	}
	#endregion
	

	#region Open_Bags


	/// <summary>
	/// Thin wrapper. Its default slotIndex of 0 differs from getMyBag's -1, so a call with no slot
	/// forces reward row 0 instead of the player's arena.
	/// </summary>
	public void getExactBagAfterClaim(string bagId,int slotIndex = 0)
	{
		getMyBag( bagId,slotIndex);
	}

	void getMyBag(string bagId,int slotIndex = -1)
	{
		// If neither table has the name, this default-constructed InGameBagRewards is what gets
		// opened.
		InGameBagRewards inGameBag = new InGameBagRewards();

		bool isBagFound = false;
		int bagRewardIndex = 0;
		int noOfBagsPurchase10k = Singleton<UIManager>.Instance.getRewardedBagData<int>(rewardedBagDataRetType.purchaseBagCount);
		// The !isBagFound condition stops the search at the first purchase-table match.
		// bagRewardIndex is the position within whichever table matched.
		for(int i = 0; i < noOfBagsPurchase10k && !isBagFound;i++){
			if (string.Compare (bagId,Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier,i).rewardBagType.ToString()) == 0) {
				inGameBag = Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier,i);
				isBagFound = true;
				bagRewardIndex = i;
			}
		}


		if (!isBagFound) {
			// The university pack table is searched only when the purchase table had no entry with
			// this name.
			int uniPackcount = Singleton<UIManager>.Instance.getRewardedBagData<int>(rewardedBagDataRetType.univPackCount);
			for (int i = 0; i < uniPackcount; i++) {
				if (string.Compare (bagId, Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseUniversityRewardBagWithAllTier,i).rewardBagType.ToString ()) == 0) {
					inGameBag = Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseUniversityRewardBagWithAllTier,i);
					isBagFound = true;
					bagRewardIndex = i;
					break;
				}
			}
		}

		int bagTier = 0;
		// The tier is drawn by weighted chance, and openInsideBag receives both the tier array and
		// the drawn tier.
		bagTier = getTierForBag (inGameBag.bagTier);

		openInsideBag (inGameBag.bagTier, bagTier, bagRewardIndex, bagId,slotIndex);
	}

	void GetBagType_n_Index(string bagId,out string bagType,out int bagIndex,out int starIndex)
	{
		// Expects "type|index" or "type|index|star". An unparsable index or star becomes 0, and a
		// missing star defaults to 0. Text with no '|' makes tempStr[1] throw
		// IndexOutOfRangeException.
		string[] tempStr = bagId.Split ('|');
		bagType = tempStr [0];
		int.TryParse (tempStr [1],out bagIndex);
		if (tempStr.Length > 2) {
			int.TryParse (tempStr [2],out starIndex);
		} else {
			starIndex = 0;
		}
	}


	int getTierForBag(BagTier[] bagTier)
	{
		// During the basic tutorial the first tier is always used, so the result is predictable.
		if (BManager<GameManager>.Instance.tutorialType == TutorialType.BASIC) {
			return 0;
		}
		int numberOfTiers = bagTier.Length;
		int totalChanceCount = 0;
		for (int i = 0; i < numberOfTiers; i++)
		{
			totalChanceCount += bagTier[i].chance;
		}

		// Weighted draw: Random.Range with ints excludes the maximum, so the value lies from 0 to
		// the total minus 1. For chances [70,25,5] the total is 100; a draw of 72 is not below 70
		// but is below 95, so tier 1 is returned. If every chance is 0, no tier matches and 0 is
		// returned.
		int randomNumber = Random.Range(0, totalChanceCount);
		int currentRunningChance = 0;
		int totalChance = 0;
		for (int k = 0; k < numberOfTiers; k++)
		{
			totalChance += bagTier[k].chance;
			if (randomNumber < totalChance)
			{
				return currentRunningChance = k;
			}
		}
		return 0;

	}

	void openInsideBag(BagTier[] myBag,int bagTier,int bagRewardIndex,string bagId,int slotIndex = -1)
	{
		// The reward row is indexed by arena. FTUEPack, StarterPack and SpecialBag always start at
		// row 0, and every other bag starts at the player's unlocked arena.
		int unlockArena = 0;
		if(bagId == RewardBagType.FTUEPack.ToString()||bagId == RewardBagType.StarterPack.ToString()||bagId == RewardBagType.SpecialBag.ToString()) {
			unlockArena = 0;
		}
		else
		unlockArena = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked;
		// A slot index of 0 or more replaces the arena, for example the arena the slot bag was
		// earned on.
		if (slotIndex >= 0) {
			unlockArena = slotIndex;
		}
		// The row is capped at 4. For example, arena 6 with no slot opens row 4, so every tier
		// array must have at least five rows.
		unlockArena = Mathf.Min (4, unlockArena);

		// AddReward runs over several frames, so the user info panel is shown before the prizes
		// are queued.
		StartCoroutine(AddReward(myBag[unlockArena].reward,bagRewardIndex,bagId));
		Singleton<UIManager>.Instance.gameUIManager.showUserInfo(true);
	}

	#endregion


	#region Rewards_FromBag

	public BagRewardsInfo getPrizeFromBag(out string bagID,out int prizeLeft)
	{
		// prizeLeft is computed before the dequeue. With 3 prizes queued, the first prize comes
		// back with prizeLeft 2; an empty queue returns null with prizeLeft -1.
		bagID = currentBag;
		prizeLeft = bagInfoQueue.Count - 1;
		if (bagInfoQueue.Count > 0) {
			return bagInfoQueue.Dequeue ();
		}

		return null;
	}

	public int getPrizeLeft()
	{
		return bagInfoQueue.Count;
	}

	/// <summary>
	/// Grants and queues the contents of one reward row, in three passes: creds, then diamonds,
	/// then cards. Ball cards are spread over eligible balls by weight; gear is drawn in separate
	/// coroutines. It ends with a sync request and a 9.2 second wait.
	/// </summary>
	IEnumerator AddReward(Reward[] rewards,int bagRewardIndex,string bagId)
	{
		string debugText = string.Empty;

		int ballCommonStartingIndex = 0;
		int ballRareStartingIndex = 0;
		int ballEpicStartingIndex = 0;

		int gearCommonStartingIndex = 0;
		int gearRareStartingIndex = 0;
		int gearEpicStartingIndex = 0;

		int ballCommonEndingIndex = 0;
		int ballRareEndingIndex = 0;
		int ballEpicEndingIndex = 0;

		int gearCommonEndingIndex = 0;
		int gearRareEndingIndex = 0;
		int gearEpicEndingIndex = 0;


		int commonTotalWeightage = 0;
		int rareTotalWeightage = 0;
		int epicTotalWeightage = 0;
		int totalBallWeightage = 0;
		int totalBallCommonWeightage = 0;
		int totalBallRareWeightage = 0;
		int totalBallEpicWeightage = 0;

		int totalGearWeightage = 0;

		// Per-ball and per-gear-group weights that drive every random pick below.
		BagItemWeightage bagItemWeightage = com.quavovel.util.Singleton<ItemsDataManager>.Instance.weightageClass.getWeightageClass();

		bool commonFound = false;
		bool rareFound = false;
		bool EpicFound = false;
		List<int> eligibleCommonBall = new List<int> ();
		List<int> eligibleRareBall = new List<int> ();
		List<int> eligibleEpicBall = new List<int> ();
		List<int> eligibleAllBall = new List<int> ();
		//computing total weightage inorder to get "actual percentage" eg. if only one card
		//we do not want to show 20% chance increased as compared to 5 cards scenario
		for (int i = 0; i < bagItemWeightage.ballWeightage.Length; i++) {
			// A ball is eligible when its card state is not IRRELEVANT and it is below its
			// rarity's level cap. For each rarity the loop records the first and last eligible
			// index, the summed weight and the eligible list. The span from first to last may
			// include ineligible indexes in between.
			if (Singleton<BallArchitectureManager>.Instance.getBallCardState(i)!= com.quavovel.bball.api.ProfileData.CardStatus.IRRELEVANT && !getMaxLevelOut(bagItemWeightage.ballWeightage[i].type,i,0)) {
				if (bagItemWeightage.ballWeightage [i].type == CardType.COMMON) {
					if (!commonFound) {
						ballCommonStartingIndex = i;
						commonFound = true;
					}
					ballCommonEndingIndex = i;
					commonTotalWeightage += bagItemWeightage.ballWeightage [i].weightage;

					totalBallCommonWeightage += bagItemWeightage.ballWeightage [i].weightage;
					eligibleCommonBall.Add (i);
				} else if (bagItemWeightage.ballWeightage [i].type == CardType.RARE) {
					if (!rareFound) {
						ballRareStartingIndex = i;
						rareFound = true;
					}
					ballRareEndingIndex = i;
					rareTotalWeightage += bagItemWeightage.ballWeightage [i].weightage;

					totalBallRareWeightage += bagItemWeightage.ballWeightage [i].weightage;
					eligibleRareBall.Add (i);
				} else if (bagItemWeightage.ballWeightage [i].type == CardType.EPIC) {
					if (!EpicFound) {
						ballEpicStartingIndex = i;
						EpicFound = true;
					}
					ballEpicEndingIndex = i;
					epicTotalWeightage += bagItemWeightage.ballWeightage [i].weightage;

					totalBallEpicWeightage += bagItemWeightage.ballWeightage [i].weightage;
					eligibleEpicBall.Add (i);
				}
				totalBallWeightage += bagItemWeightage.ballWeightage [i].weightage;
				eligibleAllBall.Add (i);
			}
		}

		// For every gear that is not arena-locked, the weight of its whole group is added once.
		// For example, a group of weight 10 with three gears, two of them unlocked, adds 20.
		// getGearCardRandomly rebuilds the running sum in exactly the same way.
		commonFound = rareFound = EpicFound = false;
		for (int i = 0; i < bagItemWeightage.gearWeightage.Length; i++) {
			for (int j = 0; j < bagItemWeightage.gearWeightage[i].totalGears.Length; j++) {
				if (checkIfLocked (bagItemWeightage.gearWeightage [i].totalGears [j].minArenaLevel)) {
					continue;
				}
				totalGearWeightage += bagItemWeightage.gearWeightage [i].weightage;
			}
		}

		// The loop handles creds, diamonds and cards in that order. rewardIndex is fixed at 0, so
		// only the first Reward of the row is used.
		for (int i = 0; i < 3; i++)
		{
			const int rewardIndex = 0;
      
			if (i == 0)
			{
				debugText = "Cred: " + rewards[rewardIndex].credMin ;
				BagRewardsInfo reward = new BagRewardsInfo();
				reward.RewardType = RewardTypeForBag.SoftCurrency;
				reward.GameObject = new GameObject();
				if (bagId.ToUpper().Contains ("DIAMONDBAG") || bagId == RewardBagType.StarterPack.ToString () || BManager<GameManager>.Instance.tutorialType == TutorialType.BASIC) {
					rewards [rewardIndex].credMin = rewards [rewardIndex].credMin;
				}
				// The upper bound is credMax+1 because int Random.Range excludes it. For example,
				// credMin 100 and credMax 150 give 100 to 150 inclusive.
				reward.Count = Random.Range(rewards[rewardIndex].credMin,rewards[rewardIndex].credMax+1);
				if (bagId == RewardBagType.FTUEPack.ToString ()) {
					// FTUEPack always gets the midpoint instead, so (100+150)/2 = 125.
					reward.Count = (rewards [rewardIndex].credMin + rewards [rewardIndex].credMax) / 2;
				}
				reward.Texture = null;
				reward.Name = "Cred";
				// The display rarity comes from credMin, not from the rolled count.
				reward.cardType = getCardType (rewards [rewardIndex].credMin, CurrencyType.SOFT);
				// The currency is added even when no display entry is queued; the entry is skipped
				// only when credMin is 0.
				addCurrency (CurrencyType.SOFT, reward.Count);
				if(rewards[rewardIndex].credMin != 0)
				addRewardToQueue(reward,bagId);

			}
			else if (i == 1)
			{
				if(rewards[rewardIndex].diamond > 0)
				{
					debugText = "Diamond: " + rewards[rewardIndex].diamond;
					BagRewardsInfo reward = new BagRewardsInfo();
					reward.RewardType = RewardTypeForBag.HardCurrency;
					reward.GameObject = new GameObject();
					int diamondCount = rewards [rewardIndex].diamond;
					// Bags whose upper-cased name contains DIAMONDBAG, and StarterPack, give the
					// exact amount.
					if (bagId.ToUpper().Contains ("DIAMONDBAG") || bagId == RewardBagType.StarterPack.ToString ()) {
						diamondCount = rewards [rewardIndex].diamond;
					} else {
						// Any other bag varies by up to 20 percent and truncates. For example, 50
						// diamonds with a roll of 0.13 gives (int)56.5 = 56.
						diamondCount = (int)(rewards [rewardIndex].diamond * (1f + Random.Range (-0.2f, 0.2f)));
					}
						reward.Count = diamondCount;
						reward.Texture = null;
						reward.Name = "Diamond";
						reward.cardType = getCardType (diamondCount, CurrencyType.HARD);
					addCurrency(CurrencyType.HARD,diamondCount);
					if(diamondCount != 0)
					addRewardToQueue(reward,bagId);

				}

			}
			else if (i == 2)
			{
				// Despite their names, these flags become true when at least one ball in that
				// rarity's span is still below the level cap. They are false when every ball in
				// the span is capped, or when the span is just index 0 and that ball is capped.
				bool isBallCommonMax = false;
				bool isBallRareMax = false;
				bool isBallEpicMax = false;

				for (int j = 0; j <= ballCommonEndingIndex - ballCommonStartingIndex; j++) {
					if (!getMaxLevelOut(CardType.COMMON, j, ballCommonStartingIndex)) {
						isBallCommonMax = true;
						break;
					}
				}
				for (int j = 0; j <= ballRareEndingIndex - ballRareStartingIndex; j++) {
					if (!getMaxLevelOut(CardType.RARE, j, ballRareStartingIndex)) {
						isBallRareMax = true;
						break;
					}
				}
				for (int j = 0; j <= ballEpicEndingIndex - ballEpicStartingIndex; j++) {
					if (!getMaxLevelOut(CardType.EPIC, j, ballEpicStartingIndex)) {
						isBallEpicMax = true;
						break;
					}
				}
				// When no rarity has an upgradable ball, the coroutine stops here. No gear and no
				// ball cards are granted, and the sync request at the end is never sent.
				if(!isBallCommonMax && !isBallRareMax && !isBallEpicMax) {
						Debug.Log("All ball maxed out... so disabling ball-algo calculation");
					yield break;
				}
				if (bagId != RewardBagType.FTUEPack.ToString ()) {

					int rand = Random.Range (0, 100);
					// Gear has a GearDrop_Percentage in 100 chance, for example 30 for 30 percent.
					// On success one gear coroutine starts per gear card; these run at the same
					// time and enqueue their gear a few frames later.
					if (rand < rewards [rewardIndex].GearDrop_Percentage) {
						Debug.LogError ("it's positive, so giving gear");
						for (int j = 0; j < rewards [rewardIndex].gearCards; j++)
						{
							StartCoroutine (getGearCardRandomly (gearCommonStartingIndex, gearCommonEndingIndex, bagItemWeightage, CardType.COMMON, totalGearWeightage));
						}
					}
				}

				// Fresh per-bag array of 12 entries, set before this bag makes any
				// ReceiveBallCards call.
				Singleton<BallArchitectureManager>.Instance.ballType_NoOfCardsToShow = new int[12];

				// Distinct ball indexes given cards in this bag; the guaranteed passes use it to
				// avoid repeats and the final split reads it.
				List<int> allBallCardIndex = new List<int> ();

				// to get the number of cardsalloted to distinct balls ...
				// if no of cards alloted to a particular ball is more than max level/usable cards, it will show 5
				int allocatedToBall = 0;
				int cardsAllocatedTillNow = 0;

				int gcCardFillPercentage = com.quavovel.util.Singleton<ItemsDataManager>.Instance.weightageClass.getWeightageClass ().gcCardFillPercentage;
				// allocatedToBall is still 0 here. Slots taken by creds (1 if credMin > 0),
				// diamonds (1 if any) and gear cards are subtracted. For example, 8 slots, creds,
				// no diamonds and 2 gear cards leave 5 ball slots.
				int allBallTypesTotalItems = (rewards [rewardIndex].credMin <= 0 ? 0 : 1) + (rewards [rewardIndex].diamond <= 0 ? 0 : 1) + allocatedToBall + rewards [rewardIndex].gearCards;
				int totalBallTypeSlotAvailable = rewards [rewardIndex].totalSlots - allBallTypesTotalItems;
					foreach (Reward.GuaranteedCards guaranteedCards in rewards [rewardIndex].guaranteedCards) {
						int indCard = 0;
						int max = 5;
					// Guaranteed rare cards are handed out only when the first eligible rare ball
					// is not at index 0.
					if (guaranteedCards.cardTYpe == CardType.RARE && ballRareStartingIndex != 0) {

						// Rare cards go to half the ball slots, rounded up, less one slot reserved
						// for the epic entry when a second guaranteed entry has cards. For
						// example, 5 slots give ceil(2.5) = 3, minus 1 = 2 balls. A result of 0
						// would make the integer division throw DivideByZeroException.
						int numberOfBalls = Mathf.CeilToInt (totalBallTypeSlotAvailable / 2f) - (rewards [rewardIndex].guaranteedCards.Length <= 1 || rewards [rewardIndex].guaranteedCards [1].NoOfCards <= 0 ? 0 : 1);
						int remainingCards = (guaranteedCards.NoOfCards / numberOfBalls);
						for (int numBallSlot = 0; numBallSlot < numberOfBalls; numBallSlot++) {
							indCard = getIndexByWeightage (ballRareStartingIndex, ballRareEndingIndex, bagItemWeightage, totalBallRareWeightage, eligibleRareBall);

							if (indCard == -1) {
								continue;
							}
							// Redraws while the pick repeats a ball already chosen, until every
							// ball in the span is taken or the shared budget of 5 redraws runs
							// out. After that a repeat is accepted.
							while (allBallCardIndex.Contains( indCard) && allBallCardIndex.Count < ballRareEndingIndex - ballRareStartingIndex + 1 && max > 0) {
								indCard = getIndexByWeightage (ballRareStartingIndex, ballRareEndingIndex, bagItemWeightage, totalBallRareWeightage, eligibleRareBall);
								max--;
								if (indCard == -1) {
									continue;
								}

							}
							if (numBallSlot == numberOfBalls - 1) {
								// The last rare ball takes whatever is left, so 10 cards over 3
								// balls give 3, 3 and 4.
								remainingCards = guaranteedCards.NoOfCards - cardsAllocatedTillNow;
							}
							if (indCard >= 0) {
								allBallCardIndex.Add (indCard);
								com.quavovel.util.Singleton<BallArchitectureManager>.Instance.ReceiveBallCards (indCard, remainingCards);
							}
							// Used slots and the card count advance only when the entry actually
							// holds cards.
							if (guaranteedCards.NoOfCards > 0) {
								cardsAllocatedTillNow += remainingCards;
								allocatedToBall++;
							}
						}

					} else if (guaranteedCards.cardTYpe == CardType.EPIC) {
						// Runs when any epic span was recorded; a single weighted epic ball
						// receives all of the guaranteed epic cards.
						if (ballEpicStartingIndex !=0 || ballEpicEndingIndex !=0) {
						
							indCard = getIndexByWeightage (ballEpicStartingIndex, ballEpicEndingIndex, bagItemWeightage, totalBallEpicWeightage, eligibleEpicBall);
							if (indCard == -1) {
								continue;
							}
							while (allBallCardIndex.Contains (indCard) && allBallCardIndex.Count < ballEpicEndingIndex - ballEpicStartingIndex + 1 && max > 0) {
								indCard = getIndexByWeightage (ballEpicStartingIndex, ballEpicEndingIndex, bagItemWeightage, totalBallEpicWeightage, eligibleEpicBall);

								max--;
								if (indCard == -1) {
								}
							}
							if (indCard >= 0) {
								allBallCardIndex.Add (indCard);
								com.quavovel.util.Singleton<BallArchitectureManager>.Instance.ReceiveBallCards (indCard, guaranteedCards.NoOfCards);
							}
							if (guaranteedCards.NoOfCards > 0) {
								cardsAllocatedTillNow += guaranteedCards.NoOfCards;
								allocatedToBall++;
							}
						}

					}
					}
				
				// re-assign after computing for each type of balls .. 1 per type
				allocatedToBall = com.quavovel.util.Singleton<BallArchitectureManager>.Instance.GetReceivedBallTypesCount ();
				// Recounted with the distinct ball types actually received, so the remaining slots
				// and cards reflect the guaranteed passes.
				totalBallTypeSlotAvailable = rewards [rewardIndex].totalSlots - (rewards [rewardIndex].credMin <= 0 ? 0 : 1) - (rewards [rewardIndex].diamond <= 0 ? 0 : 1) - allocatedToBall - rewards [rewardIndex].gearCards;
				int totalBallCardsAvailable = rewards [rewardIndex].totalCards - cardsAllocatedTillNow;

				int indCard2 = 0;

				if(bagId == RewardBagType.FTUEPack.ToString()) {
					// The first-time pack is fixed: 5 cards to ball 0 and three common University
					// gear items with a fixed name and id, and no random pick.
					com.quavovel.util.Singleton<BallArchitectureManager>.Instance.ReceiveBallCards (0, 5);
					List<BagRewardsInfo> targetBalls = com.quavovel.util.Singleton<BallArchitectureManager>.Instance.GetBallsToShow ();
					foreach (BagRewardsInfo targetBall in targetBalls) {
						// Called without a bagID, so currentBag is cleared until the gear entries
						// below set it back.
						addRewardToQueue (targetBall);
					}
					for (int k = 0; k < 3; k++) {
						addRewardToQueue (Singleton<GearArchitectureController>.Instance.GetGear (0, GearType.University, CardType.COMMON, 0, 0,
							"HOME", "1001C"), bagId);
					}

				} else {
					// First fill: each newly drawn ball gets one card and takes a slot, until the
					// free slots or the eligible-but-unused balls run out, or no cards remain. A
					// repeated draw still gets a card but uses no slot.
					int firstFillCount = Mathf.Min(totalBallTypeSlotAvailable, eligibleAllBall.Count - allocatedToBall);
					while (firstFillCount > 0 && totalBallCardsAvailable > 0) {
						indCard2 = getIndexByWeightage (0, bagItemWeightage.ballWeightage.Length - 1, bagItemWeightage, totalBallWeightage, eligibleAllBall);
						if (indCard2 == -1) {
							continue;
						}

						if (firstFillCount > 0) {

							if (!allBallCardIndex.Contains (indCard2)) {	
								allBallCardIndex.Add (indCard2);
								com.quavovel.util.Singleton<BallArchitectureManager>.Instance.ReceiveBallCards (indCard2, 1);
								totalBallCardsAvailable--;
								totalBallTypeSlotAvailable--;
								firstFillCount--;
							}
							else {
								com.quavovel.util.Singleton<BallArchitectureManager>.Instance.ReceiveBallCards (indCard2, 1);
								totalBallCardsAvailable--;
							}

							continue;
						}
					}
					int commonChance = 0;
					int rareChance = 0;
					int epicChance = 0;
					int sumOfChance = 0;
					if(isBallCommonMax) {
						commonChance = 1200;
						sumOfChance += commonChance;
					}
					if(isBallRareMax) {
						rareChance = 60;
						sumOfChance += rareChance;
					}
					if(isBallEpicMax) {
						epicChance = 3;
						sumOfChance += epicChance;
					}

					// The remaining cards are split common:rare:epic in the ratio 1200:60:3 out of
					// 1263. With no guaranteed entries and an upgradable common ball, everything
					// goes to common; with one entry the split is 1203:60.
					if(rewards[rewardIndex].guaranteedCards.Length == 0 && isBallCommonMax != false) {
						commonChance = totalBallCardsAvailable * 1263 / 1263;
					}
					else if (rewards[rewardIndex].guaranteedCards.Length == 1) {
						commonChance = totalBallCardsAvailable * 1203 / 1263;
						rareChance = totalBallCardsAvailable * 60 / 1263;
					}
					else {
						commonChance = totalBallCardsAvailable * 1200 / 1263;
						rareChance = totalBallCardsAvailable * 60 / 1263;
						epicChance = totalBallCardsAvailable * 3 / 1263;
					}

					// Integer rounding leaves a shortfall, which is moved onto common. For
					// example, 100 cards with two entries give 95, 4 and 0; the sum of 99 is below
					// 100, so common becomes 100 - 4 = 96.
					if(totalBallCardsAvailable > commonChance + rareChance + epicChance) {
						commonChance = totalBallCardsAvailable - (rareChance + epicChance);
					}

					List<int> commonIndexes = new List<int>();
					List<int> rareIndexes = new List<int>();
					List<int> epicIndexes = new List<int>();
					// Groups the balls already picked by rarity; only these balls receive the
					// split.
					for (int i1 = 0; i1 < allBallCardIndex.Count; i1++) {
						if (bagItemWeightage.ballWeightage[allBallCardIndex[i1]].type == CardType.COMMON) {
							commonIndexes.Add(allBallCardIndex[i1]);
						}
						else if (bagItemWeightage.ballWeightage[allBallCardIndex[i1]].type == CardType.RARE) {
							rareIndexes.Add(allBallCardIndex[i1]);
						}
						else if (bagItemWeightage.ballWeightage[allBallCardIndex[i1]].type == CardType.EPIC) {
							epicIndexes.Add(allBallCardIndex[i1]);
						}
					}

					int commonDivision = 0;
					int rareDivision = 0;
					int epicDivision = 0;
					if(commonIndexes.Count > 0) {
						commonDivision = commonChance / commonIndexes.Count;
					}
					if(rareIndexes.Count > 0) {
						rareDivision = rareChance / rareIndexes.Count;
					}
					if(epicIndexes.Count > 0) {
						epicDivision = epicChance / epicIndexes.Count;
					}
					// Cards not covered by the even shares go to one random common ball. For
					// example, 96 common over 5 balls is 19 each (95), 4 rare over 1 ball is 4, so
					// 1 card is left over. Shares meant for a rarity with no picked ball also end
					// up here. With no common ball, the loop is empty and the leftover is not
					// granted.
					int remainderKaAdjustment = totalBallCardsAvailable - ( commonDivision * commonIndexes.Count + rareDivision * rareIndexes.Count  + epicDivision * epicIndexes.Count);
					int randomIndex = Random.Range(0, commonIndexes.Count);

					for(int ci = 0; ci < commonIndexes.Count; ci++) {
						Singleton<BallArchitectureManager>.Instance.ReceiveBallCards (commonIndexes[ci], commonDivision + (ci==randomIndex ? remainderKaAdjustment:0));
					}
					for(int ri = 0; ri < rareIndexes.Count; ri++) {
						Singleton<BallArchitectureManager>.Instance.ReceiveBallCards (rareIndexes[ri], rareDivision);
					}
					for(int ei = 0; ei < epicIndexes.Count; ei++) {
						Singleton<BallArchitectureManager>.Instance.ReceiveBallCards (epicIndexes[ei], epicDivision);
					}
				}

				if (bagId != RewardBagType.FTUEPack.ToString ()) {
					// The display entries for the balls are queued once, after all card grants for
					// this bag.
					List<BagRewardsInfo> targetBalls = com.quavovel.util.Singleton<BallArchitectureManager>.Instance.GetBallsToShow ();
					foreach (BagRewardsInfo targetBall in targetBalls) {
						addRewardToQueue (targetBall);
					}
				}
			}
		}

		// Asks for a data sync after the grants; the callback only logs.
		Singleton<DashboardManager>.Instance.sendSyncDataRequest ((a) => {
			Debug.Log("sync data successful after bag-opening");
		});

		// Keeps the coroutine alive for 9.2 seconds after queuing; nothing follows, so only its
		// completion is delayed.
		yield return new WaitForSeconds(9.2f);
	}

	IEnumerator getGearCardRandomly(int gearRarityStartingIndex,int gearRarityEndingIndex,BagItemWeightage bagItemWeightage,CardType _cardType,int totalGearWeightage)
	{
		// Waits a frame first, so gear entries are queued after the current grants.
		yield return new WaitForEndOfFrame ();
		GearType gearType = GearType.Casual;
		int totalProgress = 0;
		// Draws from 0 to totalGearWeightage-2, and walks the same weighted sequence that
		// AddReward used to build the total.
		int randomValue = Random.Range(0, totalGearWeightage-1);

		bool shouldBreak = false;
		CardType cardType = CardType.COMMON;
		int maxIteration = 50;
		while(!shouldBreak) {
			for (int i = 0; i < bagItemWeightage.gearWeightage.Length; i++) {
				yield return new WaitForEndOfFrame ();
				// The group's gearType field is used as the card rarity passed to containsGear and
				// GetGear.
				cardType = bagItemWeightage.gearWeightage [i].gearType;
				yield return new WaitForEndOfFrame ();

				for (int j = 0; j < bagItemWeightage.gearWeightage[i].totalGears.Length; j++) {
					if (checkIfLocked (bagItemWeightage.gearWeightage [i].totalGears [j].minArenaLevel)) {
						continue;
					}
					totalProgress += bagItemWeightage.gearWeightage [i].weightage;

					gearType = bagItemWeightage.gearWeightage [i].totalGears [j].type;
					if (randomValue < totalProgress) {
						// If the drawn gear is already fully owned or is locked, the walk
						// restarts: the break leaves the gear loop, and the outer loop's i++ turns
						// i = -1 into 0, with a new draw. After 50 restarts it gives up without a
						// gear.
						if (
							containsGear (bagItemWeightage.gearWeightage [i].totalGears [j].gearId, gearType, cardType)
							|| checkIfLocked (bagItemWeightage.gearWeightage [i].totalGears [j].minArenaLevel)) {
							i = -1;
							j = 0;
							randomValue = Random.Range(0, totalGearWeightage-1);
							totalProgress = 0;
							maxIteration--;
							if (maxIteration <= 0) {
								shouldBreak = true;
								break;
							}
							break;
						}
						shouldBreak = true;
						// Enqueued with an empty bagID, which clears currentBag. j is the gear's
						// position inside its group.
						addRewardToQueue (Singleton<GearArchitectureController>.Instance.GetGear (j, gearType, cardType, gearRarityStartingIndex, gearRarityEndingIndex,
							bagItemWeightage.gearWeightage[i].totalGears[j].gearName, bagItemWeightage.gearWeightage[i].totalGears[j].gearId), string.Empty);	
						break;
					}
				}
				if(shouldBreak) {
					break;
				}
			}
			// Every step yields a frame, so one gear pick spans several frames.
			yield return new WaitForEndOfFrame ();
		}
	}

	bool checkIfLocked(int levelToUnlock)
	{
		// A gear is locked while the unlocked arena is below its minimum. For example, arena 2 and
		// minArenaLevel 3 means locked.
		int arenaUnlocked = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked;
		return arenaUnlocked < levelToUnlock;
	}

	bool containsGear(string id, GearType gearType, CardType cardType)
	{
		// Ownership is checked by rarity: an id counts as owned only if it appears in the jersey,
		// shoes and shorts arrays of that rarity. Any other rarity returns false.
		myStash myStash = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
		if (cardType == CardType.COMMON) {
			if (myStash.CommonJerseyArray.Contains (id)
			    && myStash.CommonShoesArray.Contains (id)
			    && myStash.CommonShortsArray.Contains (id)) {
				return true;
			}
			return false;
		} else if (cardType == CardType.RARE) {
			if (myStash.RareJerseyArray.Contains (id)
				&& myStash.RareShoesArray.Contains (id)
				&& myStash.RareShortsArray.Contains (id)) {
				return true;
			}
			return false;
		} else if (cardType == CardType.EPIC) {
			if (myStash.EpicJerseyArray.Contains (id)
				&& myStash.EpicShoesArray.Contains (id)
				&& myStash.EpicShortsArray.Contains (id)) {
				return true;
			}
			return false;
		}
		return false;
	}

	int getIndexByWeightage(int ballRarityStartingIndex,int ballRarityEndingIndex,BagItemWeightage bagItemWeightage,int totalWeightage, List<int> eligibleBalls)
	{
		bool found = false;
		int progress = 0;

		// Draws from 0 to totalWeightage-2 and walks the eligibleBalls list, ignoring the start
		// and end arguments. For example, eligible [3,5,7] with weights 10, 30, 60 and a draw of
		// 35: the running sum 10 is not above 35, the sum 40 is, so 5 is returned.
		int randomValue = Random.Range(0, totalWeightage-1);
		int retval = 0;

		for (int i = 0; i < eligibleBalls.Count; i++) {
			progress += bagItemWeightage.ballWeightage [eligibleBalls [i]].weightage;

			if (randomValue < progress) {
				found = true;
				return 			eligibleBalls [i];
			}
		}

		// If the draw falls past every weight, the first index from start up to end-1 that is
		// relevant and below the cap is used; otherwise -1 is returned.
		for (int i = ballRarityStartingIndex; i < ballRarityEndingIndex; i++) {
			if(Singleton<BallArchitectureManager>.Instance.getBallCardState(i) == CardStatus.IRRELEVANT || getMaxLevelOut(bagItemWeightage.ballWeightage[i].type,i,ballRarityStartingIndex)) {
				continue;
			}
			found = true;
			return i;
		}
		return -1;
	}

	bool getMaxLevelOut(CardType cardType,int index,int categoryStartingIndex)
	{
		// The level cap is the number of levels in ball category 0, 1 or 2 for common, rare or
		// epic. For any other type the cap stays 0, so the ball always counts as capped.
		int maxLevelAssigned = 0;
		if (cardType == CardType.COMMON) {
			maxLevelAssigned = com.quavovel.util.Singleton<ItemsDataManager>.Instance.ballDataClass.ReturnBallData<BallCategory> (ballDataRetType.ballCategoryItem, 0).levelsData.Length;
		} else if (cardType == CardType.RARE) {
			maxLevelAssigned = com.quavovel.util.Singleton<ItemsDataManager>.Instance.ballDataClass.ReturnBallData<BallCategory> (ballDataRetType.ballCategoryItem, 1).levelsData.Length;
		}
		if (cardType == CardType.EPIC) {
			maxLevelAssigned = com.quavovel.util.Singleton<ItemsDataManager>.Instance.ballDataClass.ReturnBallData<BallCategory> (ballDataRetType.ballCategoryItem, 2).levelsData.Length;
		}
		// The stash ball is read at categoryStartingIndex+index. For example, level 5 against 5
		// defined levels counts as maxed.
		return com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.BallData[categoryStartingIndex+index].Level >= maxLevelAssigned;
	}

	public void addGearToNewlyAddedList(GearItemType type,string id)
	{
		// Adds the id once to the newly-added list of the given gear kind and writes the list
		// back. The stash badge is refreshed for every type, including ones with no case.
		List<string> result_new = new List<string> ();
		switch (type) {
		case GearItemType.JERSEY:
			result_new = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedJersies;
			if (!result_new.Contains (id)) {
				result_new.Add (id);
			}
			com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedJersies = result_new;
				break;
		case GearItemType.SHORTS:
			result_new = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShorts;
			if (!result_new.Contains (id)) {
				result_new.Add (id);
			}
			com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShorts = result_new;
				break;
		case GearItemType.SHOES:
			result_new = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShoes;
			if (!result_new.Contains (id)) {
				result_new.Add (id);
			}
			com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShoes = result_new;
			break;
		}
		com.quavovel.util.Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount();
	}

	CardType getCardType(int value,CurrencyType currencytype)
	{
		// Display rarity of a currency amount, using the thresholds for creds or diamonds; any
		// other currency is common.
		ShopCardData shopCardData = com.quavovel.util.Singleton<ItemsDataManager>.Instance.shopCardDataClass.getShopCardData ();
		ShopCardData.Values _shopCardData = null;
		switch (currencytype) {
		case CurrencyType.SOFT:
			_shopCardData = shopCardData.CredValues;
				return compareRarity (value, _shopCardData);
		case CurrencyType.HARD:
			_shopCardData = shopCardData.DiamondValues;
				return compareRarity (value, _shopCardData);

		default:
				return CardType.COMMON;
		}
	}

	CardType compareRarity(int value,ShopCardData.Values values)
	{
		// The epic threshold is checked first. For example, with rare 500 and epic 2000, 700 is
		// RARE and 2000 is EPIC.
		if(value >= values.Epic_Value)
		{
			return CardType.EPIC;
		}
		else 
		if(value >= values.Rare_Value)
		{
			return CardType.RARE;
		}
		return CardType.COMMON;
	}

	void addRewardToQueue(BagRewardsInfo rewardInfo,string bagID = "")
	{
		// Each call overwrites currentBag; a call with the default argument clears it.
		bagInfoQueue.Enqueue (rewardInfo);
		currentBag = bagID;

		// Searches the scene on every call. When a ShopCardManager is present, its cards-left
		// count follows the queue size.
		ShopCardManager shopCardManager = GameObject.FindObjectOfType<ShopCardManager>();
		if (shopCardManager != null) {
			shopCardManager.modifyCardLeft (bagInfoQueue.Count);
		}
	}

	void randomizeQueue()
	{
		// Returns early only for 0 or 2 queued prizes; 1 and every count above 2 are shuffled.
		if (bagInfoQueue.Count % 2 == 0 && bagInfoQueue.Count < 3) {
			return;
		}

		int queueCount = bagInfoQueue.Count;
		int queueCountFirst = 0;
		int queueCountSecond = 0;

		BagRewardsInfo[] bagFirstRewards = new BagRewardsInfo[queueCount];
		BagRewardsInfo[] bagSecondRewards = new BagRewardsInfo[queueCount];
		List<int> randomIndexValues = new List<int>();

		// A coin flip sends each prize to one of two arrays, keeping their order.
		for(int i = 0;i < queueCount; i++)
		{
			if (Random.Range (0, 2) == 0)
			{
				bagFirstRewards [queueCountFirst] = bagInfoQueue.Dequeue ();
				queueCountFirst++;
			}
			else
			{
				bagSecondRewards [queueCountSecond] = bagInfoQueue.Dequeue ();
				queueCountSecond++;
			}
		}
		// The counts become the index of the last filled element; -1 marks an empty array.
		queueCountFirst--;
		queueCountSecond--;


		BagRewardsInfo temp = new BagRewardsInfo();

		// Swaps each array's last element with a random one; the guards skip an empty array.
		int TempFirstIndex = Random.Range(0, queueCountFirst +1);
		if (queueCountFirst >= 0) {
			temp = bagFirstRewards [queueCountFirst];
			bagFirstRewards [queueCountFirst] = bagFirstRewards [TempFirstIndex];
			bagFirstRewards [TempFirstIndex] = temp;
		}
		if (queueCountSecond >= 0) {
			TempFirstIndex = Random.Range (0, queueCountSecond + 1);
			temp = bagSecondRewards [queueCountSecond];
			bagSecondRewards [queueCountSecond] = bagSecondRewards [TempFirstIndex];
			bagSecondRewards [TempFirstIndex] = temp;
		}
		// Coin flips interleave the two arrays, taking from their ends, so each half comes back
		// reversed. When one array is exhausted, the other is used, and every prize is enqueued
		// exactly once.
		for(int i = 0;i < queueCount; i++)
		{
			if (Random.Range (0, 2) == 0)
			{
				if (queueCountFirst >= 0) {
					bagInfoQueue.Enqueue (bagFirstRewards [queueCountFirst]);
					queueCountFirst--;
				} else if (queueCountSecond >= 0) {
					bagInfoQueue.Enqueue (bagSecondRewards [queueCountSecond]);
					queueCountSecond--;
				}
			}
			else {
				if (queueCountSecond >= 0) {
					bagInfoQueue.Enqueue (bagSecondRewards [queueCountSecond]);
					queueCountSecond--;
				} else if (queueCountFirst >= 0) {
					bagInfoQueue.Enqueue (bagFirstRewards [queueCountFirst]);
					queueCountFirst--;
				}
			}
			if (queueCountSecond < 0 && queueCountFirst < 0) {
				break;
			}
		}

	}

	public void showUIforDemo(string text)
	{
		// Loads the Bag_Prize_Text prefab from Resources and puts it under the object named
		// Canvas, keeping its local transform. It is then shifted by a random x from -200 to 199
		// and y from -500 to -1, and destroyed after 3 seconds.
		var textObj = (GameObject)Instantiate(Resources.Load("Bag_Prize_Text"));
		textObj.transform.SetParent(GameObject.Find("Canvas").transform,false);
		textObj.transform.localPosition += new Vector3(Random.Range(-200,200),Random.Range(-500,0),0);
		textObj.GetComponent<Text>().text = text;
		Destroy(textObj,3f);
	}
	public void bagClaimed(){}
	public void openLocker(bool status){}
	public void openMiniGame(){}
	public void showItem(GearItemType type){}
	public void showBags(string bagString,int slotIndex = -1)
	{
		
	}
	public void showGear(){}
	public void showPlayer(){}
	public void showBalls(){}
	public void selectPlayer(Texture texture,int id){}
	public void selectedItem(Texture texture,GearItemType type){}
	#endregion

	public void upgradeBall(int tier,int upgradeCost,UnityAction<BallInfo,bool> action)
	{
	}

	void addCurrency(CurrencyType currencyType,int amount)
	{
		Debug.Log ("going to add currency");
		// Every bag currency grant is tagged with the BAGS source.
		Singleton<CurrencyManager>.Instance.addCurrency (CurrencySourceType.BAGS, currencyType, amount, true, 50);
	}

	IEnumerator getBallPowerFromDB(string ballPower)
	{
		ballPowerToAdd = 0;
		float ballPowerToAddFloat = 0f;
		// Plain numbers skip the formula. "12" gives 12, and "12.7" fails the int parse but parses
		// as a float, truncating to 12. Anything else is evaluated by formulaAlgo, and the value
		// stays 0 if the formula is rejected.
		bool isInt = int.TryParse (ballPower,out ballPowerToAdd);
		bool isFloat = float.TryParse (ballPower,out ballPowerToAddFloat);
		if (isInt || isFloat) {
			if (isFloat) {
				ballPowerToAdd = (int)ballPowerToAddFloat;
			}
		} else {
			yield return formulaAlgo(ballPower);
		}
		// The power is applied before the generated ball display entries are queued.
		Singleton<BallArchitectureManager>.Instance.ReceiveBallPower(ballPowerToAdd, 5);
		List<BagRewardsInfo> balls = Singleton<BallArchitectureManager> .Instance.showBallGenerateUIFromBag();
		foreach (BagRewardsInfo b in balls) {
			addRewardToQueue (b);
		}
	}

	IEnumerator formulaAlgo(string myFormula)
	{
		// The rewarded-bag placeholder text is replaced with the player's title for their level
		// plus 1, and spaces are removed before validation.
		myFormula = myFormula.Replace (Singleton<UIManager>.Instance.getRewardedBagData<string>(rewardedBagDataRetType.credBoostConstString), (Singleton<LevelManager>.Instance.getTitle (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level) + 1).ToString());
		myFormula = myFormula.Replace (" ", string.Empty);
		yield return StartCoroutine (validateString (myFormula));

		if (errorInString) {
			yield break;
		}

		// Evaluates the innermost bracket, from the last '(' to the first ')', or the whole text
		// when no bracket is left. Each result is spliced back in, and the loop repeats until the
		// whole text parses as an integer.
		int indexOfLastBracketStart = 0;
		int indexOfFirstEndBracket = 0;
		string subFormula = string.Empty;
		string subformulaleftPart = string.Empty;
		string subFormulaRightPart = string.Empty;
		int indexOfSign = 0;
		int result = 0;
		while (true) {
			if (myFormula.Contains ("(")) {
				indexOfLastBracketStart = myFormula.LastIndexOf ("(");
				indexOfFirstEndBracket = myFormula.IndexOf (")");

				subformulaleftPart = myFormula.Substring (0, indexOfLastBracketStart);
				subFormulaRightPart = myFormula.Substring (indexOfFirstEndBracket+1);
			} else {
				indexOfLastBracketStart = -1;
				indexOfFirstEndBracket = myFormula.Length;
				subformulaleftPart = string.Empty;
				subFormulaRightPart = string.Empty;
			}
			subFormula = myFormula.Substring (indexOfLastBracketStart + 1, indexOfFirstEndBracket - indexOfLastBracketStart - 1);
			// One operator is applied per pass, in the fixed order / % * + -, with no regard to
			// position. GetLeftRightValue supplies both operands and the text around them. A zero
			// right operand makes / and % throw DivideByZeroException.
			while (true) {
				if (subFormula.Contains ("/")) {
					indexOfSign = subFormula.IndexOf ("/");
					yield return StartCoroutine (GetLeftRightValue (indexOfSign, subFormula));
					result = leftValue / rightValue;
				}
				 else if (subFormula.Contains ("%")) {
					indexOfSign = subFormula.IndexOf ("%");
					yield return StartCoroutine (GetLeftRightValue (indexOfSign, subFormula));
					result = leftValue % rightValue;
				} else if (subFormula.Contains ("*")) {
					indexOfSign = subFormula.IndexOf ("*");
					yield return StartCoroutine (GetLeftRightValue (indexOfSign, subFormula));
					result = leftValue * rightValue;
				} else if (subFormula.Contains ("+")) {
					indexOfSign = subFormula.IndexOf ("+");
					yield return StartCoroutine (GetLeftRightValue (indexOfSign, subFormula));
					result = leftValue + rightValue;
				} else if (subFormula.Contains ("-")) {
					indexOfSign = subFormula.IndexOf ("-");
					yield return StartCoroutine (GetLeftRightValue (indexOfSign, subFormula));
					result = leftValue - rightValue;
				}
				// A result of 0 means no operator was found (or the operation gave 0), so the text
				// is read as a plain number; for example, "7" gives 7.
				if (result == 0) {
					int.TryParse (subFormula,out result);
				}
				// bracketFormulaLeft and bracketFormulaRight are set by the last GetLeftRightValue
				// call and put the rest of the sub-formula back around the result.
				subFormula = bracketFormulaLeft + result + bracketFormulaRight;

				bool formulaCheckerInner = true;
				int resultCheckInner = 0;
				formulaCheckerInner = int.TryParse (subFormula,out resultCheckInner);
				if (formulaCheckerInner) {
					break;
				}
				yield return new WaitForEndOfFrame ();
			}

			// Example: "(2+3)*4". The bracket sub-formula "2+3" gives 5, leaving "5*4"; the next
			// pass gives 20, which parses, so evaluation ends.
			myFormula = subformulaleftPart + result + subFormulaRightPart;
			bool formulaChecker = true;
			int resultCheck = 0;
			formulaChecker = int.TryParse (myFormula,out resultCheck);
			if (formulaChecker) {
				// Keeps the sign of the full text when it differs from result only by sign. For
				// example, a leading "-" joined to 5 parses as -5.
				if (Mathf.Abs (resultCheck) == Mathf.Abs (result)) {
					result = resultCheck;
				}
				break;
			}
			yield return new WaitForEndOfFrame ();
		}
		ballPowerToAdd = result;
	}


	IEnumerator validateString(string myFormula)
	{
		// Accepts only single digits and / % * + - ( ); any other character sets errorInString.
		int firstBracketEnd = myFormula.LastIndexOf ("(");
		Stack<string> bracketChecker = new Stack<string> ();
		for(int i = 0; i < myFormula.Length; i++) {
			char content = myFormula [i];
			string c = content.ToString ();
			if (c == "(") {
				bracketChecker.Push ("(");
			}
			bool val = true;
			int v = 0;
			val = int.TryParse (c,out v);
			if(!val && c!="/" && c!= "%" && c!="*" && c!="+" && c!="-" && c!="(" && c!=")") {
				errorInString = true;
				break;
			}
		}
		// Every ')' pops a '(' from the stack. A ')' with nothing to pop makes Pop throw, and the
		// catch marks the text invalid. This loop yields each character, so it takes one frame per
		// character.
		for (int i = 0; i < myFormula.Length; i++) {
			char content = myFormula [i];
			if (content.ToString () == ")") {
				try{
					bracketChecker.Pop ();
				}
				catch(System.Exception) {
					errorInString = true;
				}
			}
			yield return 0;
		}
		// An unclosed '(' is also invalid.
		if (bracketChecker.Count > 0) {
			errorInString = true;
		}
		bool lastStringSignStatus = true;
		int lastStringStatus = 0;
		// The last character must be a digit or a bracket, and the first must be a digit, '-' or a
		// bracket. An empty text throws here.
		char lastString1_Char = myFormula [myFormula.Length - 1];
		string lastString = lastString1_Char.ToString ();
		lastStringSignStatus = int.TryParse (lastString, out lastStringStatus);
		if (!lastStringSignStatus && lastString != "(" && lastString != ")") {
			errorInString = true;
		}
		string firstString = myFormula [0].ToString();
		lastStringSignStatus = int.TryParse (firstString, out lastStringStatus);
		if (!lastStringSignStatus && firstString != "-" && firstString != "(" && firstString != ")") {
			errorInString = true;
		}
	}

	/// <summary>
	/// Shared outputs of GetLeftRightValue, plus errorInString from validateString; formulaAlgo
	/// reads them right after each coroutine it waits on.
	/// </summary>
	int leftValue = 0;
	int rightValue = 0;
	string bracketFormulaLeft = string.Empty;
	string bracketFormulaRight = string.Empty;
	bool errorInString = false;
	/// <summary>
	/// Scans outward from the operator one frame per character. Digits to the left are collected
	/// until a non-digit or the start of the text. On the right, the first character is always
	/// taken, so a leading '-' stays with the right operand, then digits follow. For example,
	/// "12+3" gives left 12 and right 3, with empty text on both sides.
	/// </summary>
	IEnumerator GetLeftRightValue(int indexOfSign,string subFormula)
	{
		int leftIncrement = 1;
		bool convert = true;
		int value = 0;
		while (convert) {
			int index = indexOfSign - leftIncrement;
			if(subFormula.Length >= indexOfSign - leftIncrement+1 && index >= 0)
				convert = int.TryParse (subFormula.Substring (index, 1),out value);
			else {
				bool valConvert = true;
				if (index - 1 >= 0) {
					string valMinus = subFormula.Substring (index, 1);
					if (valMinus == "-") {
						valConvert = int.TryParse (subFormula.Substring (index - 1, 1), out value);
						if (valConvert) {
							break;
						} else {
							leftIncrement++;
						}
					}
				} 
					break;

			}
			if(convert) {
				leftIncrement++;
			}
			yield return new WaitForEndOfFrame ();
		}
		convert = true;
		int rightIncrement = 1;
		while (convert) {
			int index = indexOfSign + rightIncrement;
			if (subFormula.Length >= index + 1 && index >= 0) {
				convert = int.TryParse (subFormula.Substring (index, 1), out value);
				if (rightIncrement == 1) {
					convert = true;
				}
			} else {
				break;
			}
			if(convert) {
				rightIncrement++;
			}
			yield return new WaitForEndOfFrame ();
		}
		int.TryParse (subFormula.Substring (indexOfSign - (leftIncrement - 1), leftIncrement - 1),out leftValue);
		int.TryParse (subFormula.Substring (indexOfSign + 1,rightIncrement-1),out rightValue);
		bracketFormulaLeft = subFormula.Substring (0, indexOfSign - (leftIncrement - 1));
		bracketFormulaRight = subFormula.Substring (indexOfSign+rightIncrement);
	}

	#region STASH_SLOTS

	public List<SlotRewardedBagInfo> StartShowingSlots()
	{
		// Pads the stash to at least four slot entries, changing the stash itself. For example,
		// one stored slot gains three empty ones. The returned list is the stash's own list.
		for (int i = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags.Count; i < 4; i++) {
			com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags.Add (new SlotRewardedBagInfo ());
		}
		return com.quavovel.util.Singleton<DashboardManager> .Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags;
	}

	public bool CheckIfSlotAvailable()
	{
		List<SlotRewardedBagInfo> data = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags;
		int totalSlots = data.Count;
		int activeSlotCount = 0;
		for (int i = 0; i < totalSlots; i++) {
			if (data [i].rewardBagType != RewardBagType.none) {
				activeSlotCount++;
			}
		}
		// True when any slot is none. An empty list gives 0 == 0 and returns false.
		if (activeSlotCount == totalSlots) {
			return false;
		}
		return true;
	}

	int getEmptySlotIndex()
	{
		for (int i = 0; i < com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags.Count; i++) {
			if (com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags [i].rewardBagType == RewardBagType.none) {
				return i;
			}
		}
		// With no empty slot, 0 is returned; AddRewardInSlot checks CheckIfSlotAvailable first, so
		// it never gets here with all slots full.
		return 0;
	}

	public void AddRewardInSlot()
	{
		if (CheckIfSlotAvailable ()) {
			SlotRewardedBagInfo slotInfo = new SlotRewardedBagInfo ();
			// The free-bag cycle supplies the bag type; the slot also remembers the last played
			// arena, which ClaimRewardedBag later passes on to the shop.
			slotInfo.rewardBagType = Singleton<ItemsDataManager> .Instance.freeBagDataClass.ReturnFreeBagData ().bagType [com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.CurrentWinForSlot];
			slotInfo.receivedOnArena = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
			com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags [getEmptySlotIndex ()] = slotInfo;
			com.quavovel.util.Singleton<DashboardManager> .Instance.dashboardInfo.UserProfileData.UserGameData.CurrentWinForSlot++;
			// The win counter wraps. With 4 bag types, a counter of 3 uses type 3, becomes 4, and
			// is reset to 0.
			if (Singleton<DashboardManager> .Instance.dashboardInfo.UserProfileData.UserGameData.CurrentWinForSlot >= Singleton<ItemsDataManager> .Instance.freeBagDataClass.ReturnFreeBagData ().bagType.Length) {
				Singleton<DashboardManager> .Instance.dashboardInfo.UserProfileData.UserGameData.CurrentWinForSlot = 0;
			}
			BagPackType bagPack = BagPackType.BAG;
			int noOfBagsPurchase10k = Singleton<UIManager>.Instance.getRewardedBagData<int>(rewardedBagDataRetType.purchaseBagCount);
			InGameBagRewards currentSlotBag = null;
			for(int i = 0; i < noOfBagsPurchase10k;i++) {
				if (string.Compare (slotInfo.rewardBagType.ToString (), Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier,i).rewardBagType.ToString()) == 0) {
					currentSlotBag = Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier,i);
					break;
				}
			}
			// The end-of-game bag popup appears only for bags found in the purchase table, using
			// the image at the shop index of the bag's name.
			if (currentSlotBag != null) {
				Singleton<UIManager>.Instance.gameUIManager.gameEndManager.showRewardBag (Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages [Singleton<BagManager>.Instance.bagIndexFromString (slotInfo.rewardBagType.ToString (), out bagPack)], currentSlotBag.myName);
			}
		}
	}

	public void ClaimSlot(int slotIndex,int bagCost = 0)
	{
		NotificationIDs notifyId = (NotificationIDs)com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags [slotIndex].rewardBagType;
		// The notification id is the bag type value plus the slot index, the same id
		// TimerStartedForSlot scheduled.
		Singleton<LocalPushNotification>.Instance.cancelLocalPushNotification(((int)notifyId + slotIndex) + string.Empty);
		// Claims before clearing, because ClaimRewardedBag reads the slot's bag type and arena.
		ClaimRewardedBag (slotIndex, bagCost);
		List<SlotRewardedBagInfo> slotData = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags;
		slotData [slotIndex].rewardBagType = RewardBagType.none;
		slotData [slotIndex].unlockStartTimer = string.Empty;
	}

	public void TimerStartedForSlot(int slotIndex)
	{
		SlotRewardedBagInfo data = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags [slotIndex];
		System.DateTime currentTime = Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime ();
		// The start time is stored as server time text.
		data.unlockStartTimer = currentTime.ToString ();

		RewardBagType rewardBagType = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags [slotIndex].rewardBagType;
		// For example, SwishBag becomes "SWISH BAG is ready to open".
		string pushMessage = rewardBagType.ToString ().ToUpper ().Replace ("BAG", " BAG") + " is ready to open";
		NotificationIDs notifyId = (NotificationIDs)rewardBagType;
		// The delay is the unlock time in hours times 3600 seconds, so 3 hours gives 10800
		// seconds.
		com.quavovel.util.Singleton<LocalPushNotification> .Instance.sendLocalPushNotification (pushMessage, (int)(UnlockTimeHour (rewardBagType) * 3600f), (int)notifyId + slotIndex, "SLOT_" + rewardBagType.ToString ().ToUpper ());
	}

	public float UnlockTimeHour(RewardBagType bagType)
	{
		int noOfBagsPurchase10k = Singleton<UIManager>.Instance.getRewardedBagData<int>(rewardedBagDataRetType.purchaseBagCount);
		string currentBag = bagType.ToString ();
		for (int i = 0; i < noOfBagsPurchase10k; i++) {
			if (string.Compare (currentBag, Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier,i).rewardBagType.ToString ()) == 0) {
				return Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier,i).UnlockTime_Hour;
			}
		}
		// Bags missing from the purchase table get 0 hours.
		return 0;
	}

	void ClaimRewardedBag(int slotIndex,int bagamount = 0)
	{
		RewardBagType bagType = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags [slotIndex].rewardBagType;
		int earnedOn = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags [slotIndex].receivedOnArena;
		Singleton<UIManager>.Instance.gameUIManager.shopManager.claimBag (bagType.ToString(),earnedOn);
		// A positive bagamount is recorded as a diamond purchase; otherwise the bag is saved as
		// free.
		if (bagamount > 0) {
			Singleton<BagManager>.Instance.savePurchasedBagInBackend(bagType.ToString(),bagamount,CurrencyType.HARD);
		} else {
			Singleton<BagManager>.Instance.saveBagInBackend(bagType.ToString());
		}
	}


	public int GetEarlyOpenCosting(RewardBagType bagType)
	{
		int noOfBagsPurchase10k = Singleton<UIManager>.Instance.getRewardedBagData<int>(rewardedBagDataRetType.purchaseBagCount);
		InGameBagRewards returnData = new InGameBagRewards ();
		int index = 0;
		string currentBag = bagType.ToString ();
		for (int i = 0; i < noOfBagsPurchase10k;i++) {
			if (string.Compare (currentBag, Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier,i).rewardBagType.ToString()) == 0) {
				returnData = Singleton<UIManager>.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier,i);
				index = i;
				break;
			}
		}
		// Uses the first matching entry; without a match, the cost of a default InGameBagRewards
		// is returned.
		return returnData.EarlyOpenCost;
	}
	#endregion

	#region SPECIAL_BAG

	public void FillPrizesInSpecialBag(int commonCards, int rareCards, int epicCards, int creds)
	{
		Reward result = new Reward ();
		result.totalCards = commonCards + rareCards + epicCards;
		// Gives one slot per 75 cards, with at least 4. For example, 150 common, 60 rare and 15
		// epic cards total 225, which gives 3 and is raised to 4.
		result.totalSlots = result.totalCards / 75;
		result.totalSlots = Mathf.Max (4, result.totalSlots);

		// Guaranteed rare and epic entries feed AddReward's guaranteed passes; with epic cards
		// present, one rare slot is reserved for the epic ball.
		result.guaranteedCards = new Reward.GuaranteedCards[2];
		result.guaranteedCards[0] = new Reward.GuaranteedCards();
		result.guaranteedCards[0].cardTYpe = CardType.RARE;
		result.guaranteedCards[0].NoOfCards = rareCards;
		result.guaranteedCards[1] = new Reward.GuaranteedCards();
		result.guaranteedCards[1].cardTYpe = CardType.EPIC;
		result.guaranteedCards[1].NoOfCards = epicCards;

		// With credMin equal to credMax, AddReward grants exactly this many creds.
		result.credMin = creds;
		result.credMax = creds;


		InGameBagRewards sourceData = Singleton<ItemsDataManager>.Instance.rewardedBagDataClass.ReturnRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier,10);
		// Overwrites reward 0 of tier 0 in entry 10 of the purchase table. openInsideBag reads row
		// 0 for SpecialBag unless a slot index is given, and AddReward reads reward 0.
		sourceData.bagTier[0].reward[0] = result;
	}
	#endregion


	#endregion
}
