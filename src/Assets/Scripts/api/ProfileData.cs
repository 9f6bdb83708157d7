/*
 * Holds a player's profile as a tree of Unity-serializable objects: ProfileData owns a stash of
 * bags, ball cards and gear, purchase records, promotion and social data, and game statistics.
 * Most statistics in userGamedata are kept as strings and exposed through int properties that
 * parse with int.TryParse, so missing or non-numeric text reads as 0 and writes store the decimal
 * text. The current win and loss streaks live in PlayerPrefs instead of the object, so they stay
 * on the device and are not part of the serialized profile. Gear ID lists in myStash are sorted
 * when assigned through their properties, and two helpers split one gear type's IDs into
 * university and casual sets by whether the ID contains "100".
 */
using System;
using System.Collections.Generic;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.bball.api
{

	/// <summary>
	/// Profile data.
	/// </summary>
	[Serializable]
	public class ProfileData{


		/// <summary>
		/// Top-level sections of the profile; the empty constructor sets none of them, so they stay
		/// null until assigned or filled by deserialization.
		/// </summary>
		public achievementStatusData AchievementStatusData;
		public userStatsData UserStats;
		public userGamedata UserGameData;
		public myStash MyStash;
		public purchasedItemsData PurchasedItems;
		public List<promotionsInfo> PromotionsInfo;
		/// <summary>
		/// Private but marked for Unity serialization, and SessionCount has no setter, so within
		/// this class the value changes only when serialized data is loaded into it.
		/// </summary>
		[SerializeField]
		private int sessionCount;
		public singlePurchasedItemData SinglePurchasedItem;
		public FBprofileData fbProfileData;
		public string friendList_UsingApp;
		private const string ASSET_PATH = "_API/Scripts/Data";
		public int SessionCount{
			get{
				return sessionCount;
			}
		}
		public ProfileData(){
		
		}

		// Ball card states as the bag rules name them.
		public static class CardStatus{
			// a ball whose court is not reached yet
			public const CardState IRRELEVANT = CardState.LOCKED;
		}

		/// <summary>
		/// myStash is the class which contains all the collected college and bags.
		/// </summary>
		[Serializable]
		public class myStash{
			public List<string> 			currentBagsInStash;
			public List<string>				currentNewBagsInStash;
			public List<SlotRewardedBagInfo> currentSlotRewardedBags;
			public List<BallShopDataDB>		ballShopDataDB;
			[SerializeField]
			private string 					ballCardLastGeneratedTime;
			/// <summary>
			/// Starts the bag and shop lists empty and the three timer strings at a single space.
			/// Each equipped-ever list gets its own new List seeded with "0C" and "1000C".
			/// tempString is reassigned before each use, so the three fields never share one list,
			/// and adding to one leaves the others alone. The rarity, branded, university,
			/// newly-added, ball and purchase lists are not created here and stay null until
			/// assigned or deserialized.
			/// </summary>
			public myStash(){ 
				currentBagsInStash 		= new List<string>();
				currentNewBagsInStash	= new List<string>();
				currentSlotRewardedBags	= new List<SlotRewardedBagInfo>();
				ballShopDataDB			= new List<BallShopDataDB>();
				timestamp 				= " ";
				SwishBagTimerStarted	= " ";
				FreeBagTimerStarted		= " ";
				List<string> tempString = new List<string>();
				tempString.Add("0C");
				tempString.Add("1000C");
				equippedJerseyID_Ever = tempString;
				tempString = new List<string>();
				tempString.Add("0C");
				tempString.Add("1000C");
				equippedShortsID_Ever = tempString;
				tempString = new List<string>();
				tempString.Add("0C");
				tempString.Add("1000C");
				equippedShoesID_Ever = tempString;
			}
			
			/// <summary>
			/// Last ball-card generation time, stored as text. When the text is null, empty or
			/// fails to parse, the getter falls back to credboostManager.CurrentServerTime() minus
			/// 24 hours: with a server time of 12:00 it returns 12:00 on the previous day. Nothing
			/// is written back on fallback, so each such read asks the manager again and the result
			/// moves with server time.
			/// </summary>
			public DateTime BallCardLastGeneratedTime{
				get{
					if( !System.String.IsNullOrEmpty(ballCardLastGeneratedTime)) {
						try{
							return System.Convert.ToDateTime(ballCardLastGeneratedTime);
						}
						catch(Exception) {
							System.DateTime date = Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime();
							return date.AddHours(-24);
						}
					}
					else{
						System.DateTime date 			= Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime();
						return date.AddHours(-24);
					}
				}
				// DateTime.ToString() uses the current culture's default format, which drops
				// fractional seconds, and the getter reads it back with Convert.ToDateTime under
				// the current culture. The round trip therefore relies on both sides using the
				// same culture, and text that does not parse takes the 24-hour fallback.
				set{
					this.ballCardLastGeneratedTime		= value.ToString();
				}
			}
			public string timestamp;
			public string SwishBagTimerStarted;
			[SerializeField]
			private string[] SwishBagSlotStatus;
			public string FreeBagTimerStarted;
			[SerializeField]
			private string[] FreeBagSlotStatus;
			/// <summary>
			/// Per-ball progress record. Because it is a struct, BallData[i].Level = n updates the
			/// array element in place, but copying an element into a local and changing the copy
			/// leaves the array unchanged.
			/// </summary>
			[Serializable]
			public struct ballData{
				/// <summary>
				/// l and lc are the serialized names behind Level and LevelCards.
				/// </summary>
				[SerializeField]
				private int l;
				[SerializeField]
				private int lc;
				public int Level{ 
					get{ return this.l; }
					set{ this.l = value; }
				}
				public int LevelCards{ 
					get{ return this.lc; }
					set{ this.lc = value; }
				}
				public int currentTier;
				public float currentProgress;
				public int upgradedTier;
				public float upgradedProgress;
				public int noOfCards;
			}
			/// <summary>
			/// Not created by the constructor; null until assigned or deserialized.
			/// </summary>
			public ballData[] BallData;

			/// <summary>
			/// Repairs the slot array on read. A null array or one shorter than 2 is replaced by a
			/// new 2-element array of nulls, discarding any earlier entries, so indexes 0 and 1 are
			/// valid on the returned array. A longer array is returned as is. The getter therefore
			/// changes stored state the first time it meets a short or null array.
			/// </summary>
			public string[] swishBagSlotStatus {
				get{
					if(this.SwishBagSlotStatus == null){
						this.SwishBagSlotStatus = new String[2];
					}
					if( this.SwishBagSlotStatus.Length < 2 ) {
						this.SwishBagSlotStatus = new String[2];
					}
					return this.SwishBagSlotStatus;
				}
				set{
					this.SwishBagSlotStatus = value;
				}
			}
			
			/// <summary>
			/// Same repair rule as swishBagSlotStatus, applied to the free bag slots.
			/// </summary>
			public string[] freeBagSlotStatus {
				get{
					if(this.FreeBagSlotStatus == null){
						this.FreeBagSlotStatus = new String[2];
					}
					if( this.FreeBagSlotStatus.Length < 2 ) {
						this.FreeBagSlotStatus = new String[2];
					}
					return this.FreeBagSlotStatus;
				}
				set{
					this.FreeBagSlotStatus = value;
				}
			}
			
			/// <summary>
			/// One ball shop slot entry; its fields are plain data with no checks in this class.
			/// </summary>
			[Serializable]
			public class BallShopDataDB{
				public string slotAvailable;
				public int ballIndex;
				public int cardClaimed;
			}

			/// <summary>
			/// Of the branded and university lists, only brandedJerseyArray has a property in this
			/// class.
			/// </summary>
			[SerializeField]
			private List<int> 		brandedJerseyArray;
			[SerializeField]
			private List<int>		brandedShortsArray;
			[SerializeField]
			private List<int>		brandedShoesArray;

			[SerializeField]
			private List<int> 		universityJerseyArray;
			[SerializeField]
			private List<int> 		universityShortsArray;
			[SerializeField]
			private List<int>		universityShoesArray;
			/// <summary>
			/// Gear IDs by rarity; getUniversityGear and getCasualGear combine these string lists
			/// per gear type.
			/// </summary>
			[SerializeField]
			private List<string>	commonJerseyArray;
			[SerializeField]
			private List<string>	commonShortsArray;
			[SerializeField]
			private List<string>	commonShoesArray;
			[SerializeField]
			private List<string>	rareJerseyArray;
			[SerializeField]
			private List<string>	rareShortsArray;
			[SerializeField]
			private List<string>	rareShoesArray;
			[SerializeField]
			private List<string>	epicJerseyArray;
			[SerializeField]
			private List<string>	epicShortsArray;
			[SerializeField]
			private List<string>	epicShoesArray;
			
			[SerializeField]
			private List<string> 	newlyAddedJersies;
			[SerializeField]
			private List<string> 	newlyAddedShoes;
			[SerializeField]
			private List<string> 	newlyAddedShorts;
			[SerializeField]
			private List<int> 		newlyAddedBalls;
			[SerializeField]
			private List<int> 		upgradableBalls;

			/// <summary>
			/// The setter stores the caller's list itself, not a copy, and sorts it in place, so
			/// the caller's list is reordered too: assigning [5, 2, 9] leaves both references
			/// holding [2, 5, 9]. Order is enforced only at assignment; items added later through
			/// the getter are not re-sorted.
			/// </summary>
			public List<int> BrandedJerseyArray{
				get{
					return brandedJerseyArray;
				}
				set{
					brandedJerseyArray = value;
					brandedJerseyArray.Sort();
				}
			}
			
			/// <summary>
			/// Same store-and-sort rule as BrandedJerseyArray; List.Sort with the default comparer
			/// orders strings by the current culture.
			/// </summary>
			public List<string> CommonJerseyArray{
				get{
					return commonJerseyArray;
				}
				set{
					commonJerseyArray = value;
					commonJerseyArray.Sort();
				}
			}
			
			public List<string> CommonShortsArray{
				get{
					return commonShortsArray;
				}
				set{
					commonShortsArray = value;
					commonShortsArray.Sort();
				}
			}

			public List<string>	CommonShoesArray{
				get{
					return commonShoesArray;
				}
				set{
					commonShoesArray = value;
					commonShoesArray.Sort();
				}
			}

			public List<string> RareJerseyArray{
				get{
					return rareJerseyArray;
				}
				set{
					rareJerseyArray = value;
					rareJerseyArray.Sort();
				}
			}
			
			public List<string> RareShortsArray{
				get{
					return rareShortsArray;
				}
				set{
					rareShortsArray = value;
					rareShortsArray.Sort();
				}
			}

			public List<string>	RareShoesArray{
				get{
					return rareShoesArray;
				}
				set{
					rareShoesArray = value;
					rareShoesArray.Sort();
				}
			}
			
			public List<string> EpicJerseyArray{
				get{
					return epicJerseyArray;
				}
				set{
					epicJerseyArray = value;
					epicJerseyArray.Sort();
				}
			}
			
			public List<string> EpicShortsArray{
				get{
					return epicShortsArray;
				}
				set{
					epicShortsArray = value;
					epicShortsArray.Sort();
				}
			}

			public List<string>	EpicShoesArray{
				get{
					return epicShoesArray;
				}
				set{
					epicShoesArray = value;
					epicShoesArray.Sort();
				}
			}

			/// <summary>
			/// Unlike the rarity lists, the newly-added and upgradable lists keep the order they
			/// are given; their setters only store the reference.
			/// </summary>
			public List<string> NewlyAddedJersies{
				get{
					return newlyAddedJersies;
				}
				set{
					newlyAddedJersies = value;
				}
			}
			
			public List<string> NewlyAddedShoes{
				get{
					return newlyAddedShoes;
				}
				set{
					newlyAddedShoes = value;
				}
			}
			
			public List<string> NewlyAddedShorts{
				get{
					return newlyAddedShorts;
				}
				set{
					newlyAddedShorts = value;
				}
			}

			public List<int> NewlyAddedBalls{
				get{
					return newlyAddedBalls;
				}
				set{
					newlyAddedBalls = value;
				}
			}
			
			public List<int> UpgradableBalls{
				get{
					return upgradableBalls;
				}
				set{
					upgradableBalls = value;
				}
			}

			/// <summary>
			/// Seeded by the constructor with "0C" and "1000C"; under the "100" test used by the
			/// gear helpers, the first counts as casual and the second as university.
			/// </summary>
			public List<string> equippedJerseyID_Ever;

			public List<string> equippedShortsID_Ever;

			public List<string> equippedShoesID_Ever;

			public List<string> notValidedPurchases;
			
			/// <summary>
			/// Concatenates the common, rare and epic lists for the given type, in that order, then
			/// keeps each ID containing the substring "100". With Common = ["0C", "1000C"] and Rare
			/// and Epic empty, the result is ["1000C"]. A type other than JERSEY, SHORTS or SHOES
			/// gives an empty list. A new list is returned, so changing it does not touch the
			/// stash.
			/// </summary>
			public List<string> getUniversityGear(GearItemType type){
				List<string> returnList = new List<string>();

				List<string> tempList = new List<string>();
				if(type == GearItemType.JERSEY){
					tempList.AddRange(CommonJerseyArray);
					tempList.AddRange(RareJerseyArray);
					tempList.AddRange(EpicJerseyArray);
				}
				else if(type == GearItemType.SHORTS){
					tempList.AddRange(CommonShortsArray);
					tempList.AddRange(RareShortsArray);
					tempList.AddRange(EpicShortsArray);
				}
				else if(type == GearItemType.SHOES){
					tempList.AddRange(CommonShoesArray);
					tempList.AddRange(RareShoesArray);
					tempList.AddRange(EpicShoesArray);
				}
				// string.Contains is an ordinal, case-sensitive substring test, so "100" matches
				// anywhere in the ID, for example in "2100X" as well as "1000C".
				for(int x = 0; x < tempList.Count; x ++){
					if(tempList[x].Contains("100")){
						returnList.Add(tempList[x]);
					}
				}
				return returnList;
			}

			/// <summary>
			/// Complement of getUniversityGear over the same combined list: keeps IDs that do not
			/// contain "100", so with Common = ["0C", "1000C"] it returns ["0C"]. Together the two
			/// results split the combined list with no overlap, duplicates included.
			/// </summary>
			public List<string> getCasualGear(GearItemType type){
				List<string> returnList = new List<string>();

				List<string> tempList = new List<string>();
				if(type == GearItemType.JERSEY){
					tempList.AddRange(CommonJerseyArray);
					tempList.AddRange(RareJerseyArray);
					tempList.AddRange(EpicJerseyArray);
				}
				else if(type == GearItemType.SHORTS){
					tempList.AddRange(CommonShortsArray);
					tempList.AddRange(RareShortsArray);
					tempList.AddRange(EpicShortsArray);
				}
				else if(type == GearItemType.SHOES){
					tempList.AddRange(CommonShoesArray);
					tempList.AddRange(RareShoesArray);
					tempList.AddRange(EpicShoesArray);
				}
				for(int x = 0; x < tempList.Count; x ++){
					if(!tempList[x].Contains("100")){
						returnList.Add(tempList[x]);
					}
				}
				return returnList;
			}
		}
		
		/// <summary>
		/// Single purchased item data
		/// </summary>
		[Serializable]
		public class singlePurchasedItemData{
			public PurchaseType SetCode;
			public string ItemID;
			public float ItemCost;
			public int ItemCount;
			public string receipt;
			public singlePurchasedItemData(){}
			/// <summary>
			/// Overwrites all five fields in one call; no persisting or validation happens in this
			/// method.
			/// </summary>
			public void saveSinglePurchasedItemData(PurchaseType type, string itemID, float itemCost, int itemCount, string receipt){
				this.SetCode 		= type;
				this.ItemID 		= itemID;
				this.ItemCost 		= itemCost;
				this.ItemCount		= itemCount;
				this.receipt		= receipt;
			}
		}
		
		/// <summary>
		/// Purchased items data.
		/// </summary>
		[Serializable]
		public class purchasedItemsData : StatusInfo{
			/// <summary>
			/// The constructor sets nothing, so these arrays stay null until assigned or
			/// deserialized.
			/// </summary>
			public string[] PurchasedUniversitiesArray;
			public string[] OwnedGearArray;
			public string[] OwnedCourtArray;
			public purchasedItemsData(){}
		}
		
		/// <summary>
		/// Userstats data.
		/// </summary>
		[Serializable]
		public class userGamedata{
			/// <summary>
			/// Counters are held as strings in the serialized form; the int properties below
			/// convert on every read and write.
			/// </summary>
			[SerializeField]
			private string 		bankShots;
			[SerializeField]
			private string 		rimShots;
			[SerializeField]
			private string 		longestStreak;
			[SerializeField]
			private string streakInCurrentMatch;
			[SerializeField]
			private string 		blocks;
			[SerializeField]
			private string 		shotsTaken;
			[SerializeField]
			private string 		wins;
			[SerializeField]
			private string winsInARow;
			[SerializeField]
			private string losses;
			[SerializeField]
			private string winPercent;
			[SerializeField]
			private string 		successfulShots;
			[SerializeField]
			private string 		winsQualifiers;
			[SerializeField]
			private string 		winsChampionships;
			[SerializeField]
			private string maxScoreShootOut;
			/// <summary>
			/// Fields with an initializer start at "0", string.Empty or a single space, and empty
			/// or blank text reads back as 0 through the int properties.
			/// </summary>
			[SerializeField]
			private string maxScoreHeadToHead = "0";
			[SerializeField]
			private string swishes = string.Empty;

			/// <summary>
			/// Read pattern shared by the int properties here: int.TryParse leaves result at 0 when
			/// the text is null, empty, non-numeric or outside int range, so "abc" reads as 0 and
			/// "12" reads as 12.
			/// </summary>
			public int CurrentWinForSlot{
				get{
					var result = 0;
					int.TryParse(currentWinForSlot, out result);
					return result;
				}
				set{
					// string.Empty + value turns the int into its decimal text, so 7 becomes "7".
					var newVal = string.Empty + value;
					// The field is written only when the text differs; the stored value ends up
					// the same either way.
					if(!this.currentWinForSlot.Equals(newVal)) {
						this.currentWinForSlot = newVal;
					}
				}
			}
			[SerializeField]
			private string currentWinForSlot = "0";



			/// <summary>
			/// Backed by PlayerPrefs under PrefsConsts.currentWinStreak with a default of 0, not by
			/// a field, so the value is device-local and not included when this object is
			/// serialized.
			/// </summary>
			public int CurrentWinStreak{

				get {
					return PlayerPrefs.GetInt(PrefsConsts.currentWinStreak,0);
				}
				set {
					PlayerPrefs.SetInt(PrefsConsts.currentWinStreak,value);
				}
			}

			/// <summary>
			/// Same PlayerPrefs storage as CurrentWinStreak, under its own key.
			/// </summary>
			public int CurrentLooseStreak{
				
				get {
					return PlayerPrefs.GetInt(PrefsConsts.currentLooseStreak,0);
				}
				set {
					PlayerPrefs.SetInt(PrefsConsts.currentLooseStreak,value);
				}
			}
			
			[SerializeField]
			private string bestChampionshipRank	= "0";
			
			[SerializeField]
			private string bestSeasonRank 		= "0";
			
			[SerializeField]
			private string bestWorldRank 		= "0";
			
			[SerializeField]
			private string bestSchoolRank 		= "0";
			
			/// <summary>
			/// Plain text starting as a single space; BestDivision passes it through with no
			/// parsing.
			/// </summary>
			[SerializeField]
			private string 		bestDivision 		= " ";
			
			/// <summary>
			/// Private and without [SerializeField], so Unity serialization skips it and
			/// TournamentCurrency's value is not carried in the serialized data.
			/// </summary>
			private string tournamentCurrency 	= "0";
			
			public string timestamp				= " ";
			
			public int BestChampionshipRank{
				get{
					var result = 0;
					int.TryParse(bestChampionshipRank, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.bestChampionshipRank.Equals(newVal)) {
						this.bestChampionshipRank = newVal;
					}
				}
			}

			public int BestSeasonRank{
				get{
					var result = 0;
					int.TryParse(bestSeasonRank, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.bestSeasonRank.Equals(newVal)) {
						this.bestSeasonRank = newVal;
					}
				}
			}

			public int BestWorldRank{
				get{
					var result = 0;
					int.TryParse(bestWorldRank, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.bestWorldRank.Equals(newVal)) {
						this.bestWorldRank = newVal;
					}
				}
			}

			public int BestSchoolRank{
				get{
					var result = 0;
					int.TryParse(bestSchoolRank, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.bestSchoolRank.Equals(newVal)) {
						this.bestSchoolRank = newVal;
					}
				}
			}

			public string BestDivision{
				get{
					return bestDivision;
				}
				set{
					bestDivision = value;
				}
			}
			
			public int TournamentCurrency{
				get{
					var result = 0;
					int.TryParse(tournamentCurrency, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.tournamentCurrency.Equals(newVal)) {
						this.tournamentCurrency = newVal;
					}
				}
			}
			
			/// <summary>
			/// Parses winPercent like the other counters, so a non-integer text such as "55.5"
			/// fails TryParse and reads as 0.
			/// </summary>
			public int winPercentage{
				get{
					var result = 0;
					int.TryParse(winPercent, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.winPercent.Equals(newVal)) {
						this.winPercent = newVal;
					}
				}
			}
			
			public int Swishes{
				get{
					var result = 0;
					int.TryParse(swishes, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.swishes.Equals(newVal)) {
						this.swishes = newVal;
					}
				}
			}

			public int BankShots{
				get{
					var result = 0;
					int.TryParse(bankShots, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.bankShots.Equals(newVal)) {
						this.bankShots = newVal;
					}
				}
			}
			
			public int RimShots{
				get{
					var result = 0;
					int.TryParse(rimShots, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.rimShots.Equals(newVal)) {
						this.rimShots = newVal;
					}
				}
			}

			public int LongestStreak{
				get{
					var result = 0;
					int.TryParse(longestStreak, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.longestStreak.Equals(newVal)) {
						this.longestStreak = newVal;
					}
				}
			}
			public int StreakInCurrentMatch{
				get{
					var result = 0;
					int.TryParse(streakInCurrentMatch, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.streakInCurrentMatch.Equals(newVal)) {
						this.streakInCurrentMatch = newVal;
					}
				}
			}

			public int Blocks{
				get{
					var result = 0;
					int.TryParse(blocks, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.blocks.Equals(newVal)) {
						this.blocks = newVal;
					}
				}
			}

			public int ShotsTaken{
				get{
					var result = 0;
					int.TryParse(shotsTaken, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.shotsTaken.Equals(newVal)) {
						this.shotsTaken = newVal;
					}
				}
			}

			public int Wins{
				get{
					var result = 0;
					int.TryParse(wins, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.wins.Equals(newVal)) {
						this.wins = newVal;
					}
				}
			}
			
			public int SuccessfulShots{
				get{
					var result = 0;
					int.TryParse(successfulShots, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.successfulShots.Equals(newVal)) {
						this.successfulShots = newVal;
					}
				}
			}
			
			public int Losses{
				get{
					var result = 0;
					int.TryParse(losses, out result);
					return result;
				}
				set{
					string newVal = string.Empty + value;
					if(!this.losses.Equals(newVal)) {
						this.losses = newVal;
					}
				}
			}
			
			public int WinsInARow{
				get{
					int result = 0;
					int.TryParse(winsInARow, out result);
					return result;
				}
				set{
					string newVal = string.Empty + value;
					if(!this.winsInARow.Equals(newVal)) {
						this.winsInARow = newVal;
					}
				}
			}
			
			public int MaxScoreShootOut{
				get{
					var result = 0;
					int.TryParse(maxScoreShootOut, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.maxScoreShootOut.Equals(newVal)) {
						this.maxScoreShootOut = newVal;
					}
				}
			}
			
			public int MaxScoreHeadToHead{
				get{
					var result = 0;
					int.TryParse(maxScoreHeadToHead, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.maxScoreHeadToHead.Equals(newVal)) {
						this.maxScoreHeadToHead = newVal;
					}
				}
			}

			public int WinsQualifiers{
				get{
					var result = 0;
					int.TryParse(winsQualifiers, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.winsQualifiers.Equals(newVal)) {
						this.winsQualifiers = newVal;
					}
				}
			}
			
			public int WinsChampionships{
				get{
					var result = 0;
					int.TryParse(winsChampionships, out result);
					return result;
				}
				set{
					var newVal = string.Empty + value;
					if(!this.winsChampionships.Equals(newVal)) {
						this.winsChampionships = newVal;
					}
				}
			}

			/// <summary>
			/// Selection defaults kept as text; selectedBallLvl has no int wrapper in this class.
			/// </summary>
			public string selectedBallId = "T1_1";
			public string selectedBallLvl = "1";
			public string selectedUniversityId = string.Empty;
		}

	}
}
