/*
 * Turns earned ball power and ball cards into saved progress on each ball type in the player's
 * stash, and builds the per-category BallInfo lists the stash screen shows. ReceiveBallPower
 * splits a power amount into tier cards in CurrentBallTier, gives each card a ball type in
 * CurrentBallTypeTier (encoded as a float such as 3.1 for type 3, tier 1), and then the
 * addBallPower coroutine applies them one by one to the tier and progress stored in
 * DashboardManager's profile. Wild cards (type 9) are held in wildBallPower until
 * upgardeWildBallPower spends them on one chosen type. Level cards follow a separate path:
 * ReceiveBallCards raises LevelCards in the profile, rebuilds that ball's cached stash entry and
 * adds to the display tally. The shared lists must be filled in order (intializeLists,
 * GetBallTier, GetBallTypeWithTier, then addBallPower or showBallGenerateUIFromBag), since each
 * step reads what the previous one wrote.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.listener;
using com.quavovel.util;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace com.quavovel.bball.manager {

	/// <summary>
	/// Singleton serving as both an IStashBallPower and an IStash listener; nearly all persistent
	/// values it reads and writes live in DashboardManager.Instance.dashboardInfo.UserProfileData,
	/// so changes made here act on the live profile directly.
	/// </summary>
	public class BallArchitectureManager : Singleton<BallArchitectureManager>, IStashBallPower,IStash {

		// ballPower earned increase cards of each ball type
		// cards last based on how many you have.
		// upgrade certain ball through cards, which levels them up
		// and helps in unlocking ->

		// Additional ball skills can be only used if you are a higher
		// level else you will see a lense which says
		// "you need to upgrade ball level"

		// upgrade power saved in tokens, which can be sacraficed to
		// release the ball level.
		// this will automatically upgrade the level once you have
		// received the cards for it. If you have ready for upg balls.

		// ball level increase the (drop boost )
		// paarameters,because of which more power to ball info ==> rewards

		private SpecialCard specialCard;
		private List<int> CurrentBallPower = new List<int>();
		/// <summary>
		/// Each entry is "count t tier", e.g. "4t1" for four cards of tier index 1; getInt(string,
		/// index) reads single characters, so count and tier must each stay a single digit.
		/// </summary>
		private List<string> CurrentBallTier = new List<string>();
		/// <summary>
		/// Each entry is type.tier as a float, e.g. 3.1 for ball type 3 at tier 1; the tier is
		/// recovered from the first fractional digit, so it must be 0–9, and type 9 marks a wild
		/// card.
		/// </summary>
		private List<float> CurrentBallTypeTier = new List<float>();


		/// <summary>
		/// One list per CardType value, each holding that category's BallInfo entries in
		/// positionInUI order; built lazily by the StashBallsListArray getter.
		/// </summary>
		private List<BallInfo>[] stashBallsListArray;
		/// <summary>
		/// Ball type indices grouped by card type; stays null until setBallsListArray runs.
		/// </summary>
		private List<int>[] ballsListArray;
		/// <summary>
		/// Tier indices of the wild cards found by the last addBallPower run, spent later by
		/// upgardeWildBallPower.
		/// </summary>
		private List<int> wildBallPower = new List<int>();

		/// <summary>
		/// Running tally of level cards received per ball index; its 12 slots bound ballIndex to
		/// 0–11 in ReceiveBallCards.
		/// </summary>
		public int[] ballType_NoOfCardsToShow = new int[12];


		#region ENGINE_METHODS

		/// <summary>
		/// Joins both listener lists so broadcasts for ball power and stash changes reach this
		/// manager.
		/// </summary>
		private void Awake() {
			Singleton<AllListeners>.Instance.Add<IStashBallPower>(Singleton<AllListeners>.Instance.ballPowerChangeListener,this);
			Singleton<AllListeners>.Instance.Add<IStash>(Singleton<AllListeners>.Instance.stashListeners,this);
			

		}

		private void OnDestroy() {
			Singleton<AllListeners>.Instance.Remove<IStashBallPower>(Singleton<AllListeners>.Instance.ballPowerChangeListener,this);
		}
		#endregion ENGINE_METHODS

		#region OVERIDED_METHODS

		public void StartEngine() {


		}
      
		#endregion OVERIDED_METHODS

		#region PUBLIC_METHODS




		/// <summary>
		/// addBallCards must run first so the profile already holds the new LevelCards and Level
		/// when updateStashBallListArray rebuilds the cached entry; that call walks
		/// stashBallsListArray, so the stash lists must already have been built.
		/// </summary>
		public void ReceiveBallCards(int ballIndex,int count=1) {
			addBallCards(ballIndex,count);
			updateStashBallListArray(ballIndex);
			ballType_NoOfCardsToShow[ballIndex]+=count;
		}


		/// <summary>
		/// Counts ball types with a nonzero tally, e.g. {2,0,1,0,…} gives 2.
		/// </summary>
		public int GetReceivedBallTypesCount() {
			int receivedTypesCount=0;
			for (int i=0; i < ballType_NoOfCardsToShow.Length; i++) {
				if (ballType_NoOfCardsToShow[i] != 0) {
					receivedTypesCount++;
				}
			}
			return receivedTypesCount;
		}

		/// <summary>
		/// Produces one BallPower reward per ball index with a positive tally, using the tally for
		/// count, similar-card count and power alike; the stash item lookup takes i + 1 while the
		/// weightage table is indexed by i.
		/// </summary>
		public List<BagRewardsInfo> GetBallsToShow() {
			List<BagRewardsInfo> ballCardsResults = new List<BagRewardsInfo>();
			BagRewardsInfo similarCards= new BagRewardsInfo(); 
			for (int i=0; i < ballType_NoOfCardsToShow.Length; i++) {
				if (ballType_NoOfCardsToShow[i] > 0) {
					BallInfo ballData=Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData(i+1);
					BallRewardInfo ballPowerInBag=new BallRewardInfo();
					ballPowerInBag.totalNoOfSimilarCards=ballType_NoOfCardsToShow[i];
					ballPowerInBag.Count=ballType_NoOfCardsToShow[i];
					ballPowerInBag.ballPowerInThisCard=ballType_NoOfCardsToShow[i];
					ballPowerInBag.RewardType=RewardTypeForBag.BallPower;
					ballPowerInBag.Texture=ballData.ballTexture;
					ballPowerInBag.BallType_No=ballData.level;
					ballPowerInBag.BallType=i;
					ballPowerInBag.Name=ballData.heading;
					ballPowerInBag.cardType=Singleton<ItemsDataManager>.Instance.weightageClass.getWeightageClass().ballWeightage[i].type;
					ballCardsResults.Add(ballPowerInBag);

				}
			}
			return ballCardsResults;
		}

		public int getBallLevelCardsCount(int ballIndex) {
			return Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballIndex].LevelCards;
		}

		/// <summary>
		/// Greedily breaks BallPower into tier cards, assigns them types, then starts the coroutine
		/// that applies them; intializeLists clears the shared lists first so an earlier batch is
		/// not applied again.
		/// </summary>
		public void ReceiveBallPower(int BallPower,int minCardNumber=5) {

			intializeLists();
			int powerMultiplier=getBallData<int>(ballDataRetType.ballPowerMultiplier);
			int myPower=(int)(BallPower);

			int NumberOfTiersInList=getBallData<int>(ballDataRetType.ballTierLength);
			// Power value of each tier, read once per call; GetBallTier assumes these are positive
			// and ascending.
			int[] ballPowerInDB=new int[NumberOfTiersInList];
			for (int j=0; j < NumberOfTiersInList; j++) {
				ballPowerInDB[j]=getBallData<int>(ballDataRetType.ballPowerValues,j);  //tokens
			}
			// Keeps cutting cards until the remainder is below the smallest tier value; any such
			// remainder is dropped. With tier values {100,200,500} and power 950 this yields
			// "4t1", then "1t0", and the last 50 is lost.
			while (myPower > 0 && myPower >= ballPowerInDB[0]) {
				GetBallTier(myPower,out myPower,powerMultiplier,ballPowerInDB);
			}
			GetBallTypeWithTier(minCardNumber);
			addBallPowerInStashUI();
			
		}

		public void getRequestForSpecialCard(SpecialCard specialCard) {
			this.specialCard=specialCard;
		}

		/// <summary>
		/// Spends every stored wild card on ballType; the saved tier and progress are read afresh
		/// on each pass, so each card builds on the one before. wildBallPower is only filled once
		/// addBallPower has run.
		/// </summary>
		public void upgardeWildBallPower(int ballType) {
			for (int i=0; i < wildBallPower.Count; i++) {
				int tempBallType=ballType;
				// getTierAndProgression returns [current tier, 0, current progress]; slot 0 is
				// cast back to an int here.
				int UpgradedTier=(int)getTierAndProgression(tempBallType)[0];     //starting tier
				int powerToAdd=getBallData<int>(ballDataRetType.ballPowerValues,wildBallPower[i]);
				float currentTierProgression=(float)getTierAndProgression(tempBallType)[2];
				int currentTierIndex=UpgradedTier;
				float tierProgression=currentTierProgression;
				float UpgradedProgression=getTierAndProgression(tempBallType)[2];
				getUpgradedTierAndProgression(powerToAdd,UpgradedTier,currentTierProgression,
				out currentTierIndex,out currentTierProgression,out UpgradedProgression);
				UpgradedTier=currentTierIndex;
				saveCurrentTierNpower(tempBallType,UpgradedTier,currentTierIndex,currentTierProgression);
			}
		}

		/// <summary>
		/// The coroutine applies one non-wild card per frame, so the profile is only fully updated
		/// some frames after this returns.
		/// </summary>
		public void addBallPowerInStashUI() {
			StartCoroutine(addBallPower());
		}

		#endregion PUBLIC_METHODS

		#region PRIVATE_METHODS
		/// <summary>
		/// Resets all per-batch lists, including wildBallPower, so wild cards not yet spent from
		/// the previous batch are discarded.
		/// </summary>
		private void intializeLists() {
			CurrentBallPower.Clear();
			CurrentBallTier.Clear();
			CurrentBallTypeTier.Clear();
			wildBallPower.Clear();

		}

		//ballpower,currentbalTier
		//ballpower 900  = 200*4(4t20) + 100*1(1t10)
		//ballpower 1020 = 200*1(1t20) + 100*4(4t10)Tier
		//ball have 5tiers
		// BallTier1= 3,BallTier2= 2,BallTier3=1,BallTier=4,BallTier=5

		private void GetBallTier(int myPower,
			out int powerRemain,int powerMultiplier,int[] ballPowerInDB
		) {

			// Walks up the tier values while the power still covers them, stopping at the last
			// index. With {100,200,500} and power 900 it stops at index 2, which the decrement
			// below turns into 1.
			int currentBallTier=0;
			while (myPower >= ballPowerInDB[currentBallTier] &&
	currentBallTier < ballPowerInDB.Length - 1) {
				currentBallTier++;
			}

			// Steps back one index, so with more than one tier value the last entry only acts as
			// the upper bound and is never picked; with a single tier value index 0 is used.
			if (currentBallTier > 0)
				currentBallTier--;

			int set=currentBallTier;
			// Takes as many cards of the chosen tier as fit: 900 / 200 = 4, leaving 900 - 800 =
			// 100 for the next pass, which gives "1t0".
			int count=(myPower / ballPowerInDB[currentBallTier]);
			powerRemain=(myPower - ballPowerInDB[currentBallTier] * count);
			string currentBallTierString=decorateCurrentBallTierString(count,set);
			CurrentBallTier.Add(currentBallTierString);
		}

		//count,balltier
		//1.1,2.1,3.1 ==>1t1,2t1,3t1
		//1.2,2.2,3.2 ==>1t2,2t2,3t2

		private void GetBallTypeWithTier(int minCardNumber) {
			// For every card counted in CurrentBallTier, picks a ball type and appends a type.tier
			// float to CurrentBallTypeTier, then sorts them.
			bool tutorialOn=false;
			int randomBallType=0; // if in tutorial,1st ball (default 0)
			List<int> ballTypeMin=new List<int>();


			// Holds minCardNumber slots, all -1 at first, which fill from the end with distinct
			// types; while any slot is still -1, a repeated type is redrawn through
			// NonDuplicatedRange so the first cards in a batch tend to cover different balls.
			for (int i=0; i < minCardNumber; i++) {
				ballTypeMin.Add(-1);
			}

			// During the gameplay tutorial every card takes type 1, skipping both the wild roll
			// and the random pick.
			if (BManager<GameManager>.Instance.tutorialType == TutorialType.GamePlay) {
				tutorialOn=true;
				randomBallType=1;
			}

			// An Epic_Wild special card is added straight to CurrentBallTypeTier before the loop,
			// so the sort below includes it.
			addSpecialCards_AsAddition();
			for (int outer=0; outer < CurrentBallTier.Count; outer++) {
				// First character of "4t1", i.e. four cards of this tier.
				int numberOfCards=getInt(CurrentBallTier[outer],0);
				for (int inner=0; inner < numberOfCards; inner++) {

					if (!tutorialOn) {
						int wildBallProbablity=getBallData<int>(ballDataRetType.wildBallProbability);
						// Integer Random.Range excludes its upper bound, giving 0–99, so a
						// wildBallProbability of 30 gives a 30% chance per card.
						int wildBallPerc=UnityEngine.Random.Range(0,100);

						if (wildBallPerc < wildBallProbablity) {
							randomBallType=9;        // set to 9(wild ball type)       
						} else {

							// Integer Random.Range gives 0 to ballTypeLength - 1.
							randomBallType=UnityEngine.Random.Range(0,getBallData<int>(ballDataRetType.ballTypeLength));     //0-11
							if (ballTypeMin.Contains(randomBallType) && ballTypeMin.Contains(-1)) {
								randomBallType=NonDuplicatedRange(0,getBallData<int>(ballDataRetType.ballTypeLength),ballTypeMin);

							}

							//if current ball tier already reached max(10),then give any random ball type if not reached 10
							if (DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[randomBallType].currentTier >= 10) {
								bool givenBallPower=false;
								// Keeps the highest index whose tier is below 10; if every ball is
								// at 10, randomBallType keeps the maxed type.
								for (int z=0; z < DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData.Length; z++) {
									if (DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[z].currentTier < 10) {
										randomBallType=z; //balltype
									}
									givenBallPower=true;
								}
								if (!givenBallPower)
									return;
							}

							//less duplicate ball tiers
							if (minCardNumber > 0) {
								// minCardNumber serves as the fill cursor here, so after that many
								// distinct types have been recorded no further types are tracked.
								if (!ballTypeMin.Contains(randomBallType)) {
									ballTypeMin[--minCardNumber]=randomBallType;
								}
							}
						}
					}

					// Joins the chosen type with the tier character of the "count t tier" string,
					// e.g. type 3 and "4t1" give 3.1.
					float ballTypeTier=decorateTypeTierString(randomBallType,CurrentBallTier[outer]);
					CurrentBallTypeTier.Add(ballTypeTier);
				}
			}
			// Sorting ascending and then reversing gives descending order, e.g. 1.0, 3.1, 1.2
			// becomes 3.1, 1.2, 1.0, which puts cards of the same type next to each other for
			// showBallGenerateUIFromBag's grouping.
			CurrentBallTypeTier.Sort(); //tiers
			CurrentBallTypeTier.Reverse(); //B=2,A=1, (2.B,1.A) to (1.A,2.B)
		}

		private void addSpecialCards_AsAddition() {
			if (specialCard == SpecialCard.Epic_Wild) {
				// Integer Random.Range(3,5) gives tier 3 or 4 for a single wild card.
				string ballTier=decorateCurrentBallTierString(1,UnityEngine.Random.Range(3,5));     // high tier
				float ballTypeTier=decorateTypeTierString(9,ballTier);
				CurrentBallTypeTier.Add(ballTypeTier);
			}
		}

		/// <summary>
		/// Builds a candidate list from min upward that skips excluded values and picks one at
		/// random. For 0–12 excluding {-1,-1,-1,3,5}, -1 and 0 are dropped from the exclusions, the
		/// array has 12 - 2 + 1 = 11 slots holding 0,1,2,4,6,…,11 and then 12, and the random index
		/// 0–9 never reaches the final max slot.
		/// </summary>
		public int NonDuplicatedRange(int min,int max,List<int> exclusion) {
			int skip=0;
			List<int> newExclusion=new List<int>();
			foreach (int ex in exclusion) {
				if (ex == -1 || ex == 0) {

				} else {
					newExclusion.Add(ex);
				}
			}
			// The length arithmetic assumes the remaining exclusions are distinct and lie between
			// min and max.
			int[] range=new int[max - min - newExclusion.Count + 1]; //need n set is a[11] {0-5,6,7-11}(1an=a.length)
			for (int i=0; i < range.Length - 1; i++) {
				range[i]=min + i + skip;

				while (newExclusion.Contains(range[i])) {
					skip++;      //min+i+repeat
					range[i]=min + i + skip;
				}
			}
			range[range.Length - 1]=max;
			int randomindex=UnityEngine.Random.Range(0,range.Length - 1);
			return range[randomindex];
		}


		/// <summary>
		/// Turns the sorted CurrentBallTypeTier into reward cards, merging consecutive entries of
		/// the same type into one card whose similar-card count and power grow.
		/// </summary>
		public List<BagRewardsInfo> showBallGenerateUIFromBag() {
			List<BagRewardsInfo> ballCardsResults = new List<BagRewardsInfo>();
			BagRewardsInfo similarCards= new BagRewardsInfo();
			int previousBallType=0;
			for (int i=0; i < CurrentBallTypeTier.Count; i++) {
				// Integer part is the ball type; any nonzero index returns the first fractional
				// digit, the tier.
				int ballType=getInt(CurrentBallTypeTier[i],0);
				int ballTier=getInt(CurrentBallTypeTier[i],2);
				if (i > 0) {
					// The i > 0 guard keeps the first entry from matching the initial
					// previousBallType of 0.
					if (ballType == previousBallType) {
						// similarCards points to the reward object already stored in the list, so
						// these increments change that entry in place.
						similarCards.totalNoOfSimilarCards++;
						similarCards.ballPowerInThisCard+=getPowerFromTierAndProgression(ballTier);
						continue;
					}
				}

				BagRewardsInfo ballPower = new BallRewardInfo();
				ballPower = GenerateBall(ballType, ballTier);
				ballCardsResults.Add(ballPower);
				similarCards=ballPower;
				previousBallType=ballType;
			}
			return ballCardsResults;
		}

		/// <summary>
		/// Returns the configured power value of the given tier.
		/// </summary>
		private int getPowerFromTierAndProgression(int tier,float progression=0) {
			int powerToAdd=0;
			powerToAdd=getBallData<int>(ballDataRetType.ballPowerValues,tier);
			return powerToAdd;
		}

		//balltier,ballremain tier
		//(4t20,1t10)	  20+4 = 24% to 25% ,profress=1,remain=10,tier=24%
		//(1t20,4t10) 	  20+1 = 21% to 21 +1 = 22 ,profress=,remain=,tier=21
		private void getUpgradedTierAndProgression(int powerToAdd,int currentTierIndex,float currentTierProgression,
out int UpgradedTier,out float tierProgression,out float UpgradedProgression) {

			// Pours power into the current tier's remaining capacity, value(tier) × (1 −
			// progress), moving up a tier each time the capacity is exceeded, with tier 10 as the
			// cap. With value(2)=200, value(3)=500, tier 2 at 0.5 and 300 added: capacity 100 is
			// used up, leaving 200; at tier 3, 200/500 gives progress 0.4.
			int power=powerToAdd;
			if (currentTierIndex >= 10) {
				currentTierIndex=10;
				currentTierProgression=0;
			} else {
				//everytime it must be less than full power,of whole power and power upgraded
				//eg=> (  20+1 = 21,p=1),(21+4 =25,p=0) ,  tier :: upgradedTier(back)
				//eg=> (  20+4 = 24,p=1),(24 	 =24,p=0) ,  tier :: reachedTier
				//eg=> (  20+1 = 21,p=1) ,(21 	 =21,p=0) 		  
				while (power > 0) {
					if (currentTierIndex >= 10) {
						currentTierIndex=10;
						currentTierProgression=0;
						break;
					}


					//power again be negative,then go to next Tier which will increase power
					int currentTierProgressionPowerToAdd=(int)(getBallData<int>(ballDataRetType.ballPowerValues,currentTierIndex) * (1 - currentTierProgression));
					// Power exactly equal to the capacity falls to the else branch and leaves
					// progress at 1 without advancing the tier; saveCurrentTierNpower then rolls
					// that over into the next tier.
					if (power > currentTierProgressionPowerToAdd) {
						power-=currentTierProgressionPowerToAdd;
						currentTierIndex++;
						currentTierProgression=0;
					} else {
						float progIncrease=(float)power / (float)currentTierProgressionPowerToAdd;					//ie if power = 0.2 powr,0.1 powr then, 0.1 already there
						currentTierProgression+=progIncrease;
						power=0;
						break;
					}
				}
			}
			UpgradedTier=currentTierIndex;
			tierProgression=currentTierProgression;
			UpgradedProgression=currentTierProgression;
		}

		/// <summary>
		/// Applies the cards in CurrentBallTypeTier in order, collecting wild cards and adding each
		/// other card's tier power to that ball's saved tier and progress; the saved state is read
		/// again for every card, so several cards of one type stack.
		/// </summary>
		private IEnumerator addBallPower() {
			for (int count=0; count < CurrentBallTypeTier.Count; count++) {
				int type=getInt(CurrentBallTypeTier[count],0);
				int tierToAdd=getInt(CurrentBallTypeTier[count],2);

				if (type == 9)
					wildBallPower.Add(tierToAdd);
				else {
					int currentTierIndex=(int)getTierAndProgression(type)[0];
					float currentTierProgression=(float)getTierAndProgression(type)[2];
					int powerToAdd=getBallData<int>(ballDataRetType.ballPowerValues,tierToAdd);

					int UpgradedTier=currentTierIndex;
					float UpgradedProgression=currentTierProgression;
					getUpgradedTierAndProgression(powerToAdd,currentTierIndex,currentTierProgression,
					out currentTierIndex,out currentTierProgression,out UpgradedProgression);
					UpgradedTier=currentTierIndex;

					saveCurrentTierNpower(type,UpgradedTier,currentTierIndex,currentTierProgression);
					// Waits one frame only after non-wild cards; wild cards are collected without
					// a wait.
					yield return new WaitForEndOfFrame();
				}
			}
		}
		private void currentBallAddedCompletely() {
			// Calls bagAnimationOver on stash3D by name after 0.1 seconds through
			// MonoBehaviour.Invoke.
			Singleton<EnvironmentManager>.Instance.mZone.stash3D.Invoke("bagAnimationOver",.1f);
		}
		// level = ballpower for type,texture from type
		private BagRewardsInfo GenerateBall(int type,int tier) {
			// Builds the card shown for one type and tier; totalNoOfSimilarCards starts at 1 and
			// grows when showBallGenerateUIFromBag merges later cards of the same type.
			BallRewardInfo ballRewardInfo=new BallRewardInfo();
			if (type != 9) {     //predefined ball generation
				int powerToAdd=getBallData<int>(ballDataRetType.ballPowerValues,tier);

				ballRewardInfo.RewardType=RewardTypeForBag.BallPower;

				BallType ballType=getBallData<BallType>(ballDataRetType.ballTypeInfoContainer,type);
				// Indexing ballTier here requires the tier to be a valid index for that ball type.
				BallTier ballTier=ballType.ballTier[tier];

				ballRewardInfo.Name=ballType.DefaultName;
				ballRewardInfo.BallType=type;
				ballRewardInfo.Texture=getBallTextureForDB(type,tier);
				ballRewardInfo.Count=powerToAdd;
				ballRewardInfo.totalNoOfSimilarCards=1;
				ballRewardInfo.ballPowerInThisCard=getPowerFromTierAndProgression(tier);

				ballRewardInfo.cardType=getCardType(powerToAdd);

				GameObject ballGameObject=null; // get ball model
				if (ballGameObject != null) {
					ballRewardInfo.GameObject=ballGameObject;

				}
			} else {                                                  //wild ball generation
				// Wild cards use the shared wild ball texture and a fixed name, and leave Count
				// and the similar-card fields at their defaults.
				ballRewardInfo.RewardType=RewardTypeForBag.BallPower;
				ballRewardInfo.BallType=type;
				ballRewardInfo.Texture=Singleton<UIManager>.Instance.mZone.wildBall;
				ballRewardInfo.Name="Wild Ball";

				int ballpower=getBallData<int>(ballDataRetType.ballPowerValues,tier);
				ballRewardInfo.cardType=getCardType(ballpower);
			}
			return ballRewardInfo;
		}

		/// <summary>
		/// The epic threshold is tested first, so with Rare_Value 200 and Epic_Value 500, a power
		/// of 300 gives RARE and 600 gives EPIC.
		/// </summary>
		private CardType getCardType(int ballPower) {
			ShopCardData.Values ballShopForCard=Singleton<ItemsDataManager>.Instance.shopCardDataClass.getShopCardData().BallValues;
			if (ballPower >= ballShopForCard.Epic_Value)
				return CardType.EPIC;
			else if (ballPower >= ballShopForCard.Rare_Value)
				return CardType.RARE;
			else
				return CardType.COMMON;
		}

		public Texture getBallTextureForDB(int type,int tier) {
			// Asset name is "T" + (type + 1) + "s", e.g. type 0 loads "T1s" from the balls bundle.
			string index="T" + (type + 1) + "s";
			return Singleton<AssetBundleManager>.Instance.loadAsset<Texture>(index,
			Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.BallsUrl));
		}

		//eg,  20 =0,10=2 from 20+4 (24 == 25% profress)
		private IEnumerator showUI_ImageFill(Image image,float from,float to) {
			// A starting fill of 1 counts as 0, so a bar that was full starts again from empty.
			// Fill then rises by 0.01 each frame until it is within 0.01 of to and snaps to it,
			// e.g. 0.2 to 0.5 takes about 30 frames; if to is below from it jumps straight there.
			if (from == 1) from=0;
			int steps=0;      //100 for frame per second
			float diff=to - from;
			if (diff > .5f)
				steps=100;
			else steps=50;

			float eachStepValue=0.01f;
			image.fillAmount=from;
			while (to - image.fillAmount > 0.01f) {
				image.fillAmount+=eachStepValue;
				steps--;
				yield return new WaitForEndOfFrame();
			}
			image.fillAmount=to;
			yield return 0;
		}

		//helper methods
		private string decorateCurrentBallTierString(int count,int tier) {
			// e.g. count 4 and tier 1 give "4t1".
			return count + "t" + tier;
		}
		private float decorateTypeTierString(int randomBallType,string CurrentBallTierString) {
			// Invariant culture makes "3.1" parse with a dot as the decimal separator under any
			// device locale.
			return float.Parse(randomBallType + "." + getInt(CurrentBallTierString,2),CultureInfo.InvariantCulture);
		}
		private int getInt(float myString,int index) {
			try {
				if (index == 0)
					return (int)myString;
				// Rounding is needed because 3.1f is stored as about 3.0999999; (0.0999999 × 10)
				// rounds to 1, where truncation would give 0.
				return Mathf.RoundToInt((myString - (int)myString) * 10);
			} catch (System.Exception) {
				return 0;
			}
		}
		private int getInt(string myString,int index) {
			// Reads one digit at the index: "4t1" gives 4 at index 0 and 1 at index 2.
			return int.Parse(myString.Substring(index,1));
		}
		/// <summary>
		/// The first parameter is the ball index. Progress is capped at 1, and exactly 1 becomes
		/// the next tier at 0 progress, e.g. tier 2 at 1.0 is saved as tier 3 at 0;
		/// upgradedProgress is 1 whenever the current tier differs from the saved upgradedTier.
		/// </summary>
		private void saveCurrentTierNpower(int count,int UpgradedTier,int currentTierIndex,float currentTierProgression) {
			if (currentTierProgression > 1f) {
				currentTierProgression=1f;
			}
			ProfileData.myStash myStashData=DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash;

			myStashData.BallData[count].currentTier=currentTierIndex;
			myStashData.BallData[count].currentProgress=currentTierProgression;
			if (currentTierProgression == 1) {
				myStashData.BallData[count].currentTier++;
				myStashData.BallData[count].currentProgress=0;
			}
			if (myStashData.BallData[count].currentTier != myStashData.BallData[count].upgradedTier) {
				myStashData.BallData[count].upgradedProgress=1;
			} else {
				myStashData.BallData[count].upgradedProgress=currentTierProgression;
			}
		}

		//current points got on not page change
		//used in calculating,balltier
		public float[] getTierAndProgression(int index) {
			int tierIndex=0;
			int currentTier=DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[index].currentTier;
			int upgradedTier=0;
			float currentProgress=DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[index].currentProgress;
			float[] tieraProgress= {
				currentTier,
				upgradedTier,
				currentProgress
			};
			return tieraProgress;
		}

		/// <summary>
		/// An index of -1 is passed for lookups that take no index.
		/// </summary>
		private T getBallData<T>(ballDataRetType typeBall,int index=-1) {
			return Singleton<ItemsDataManager>.Instance.ballDataClass.ReturnBallData<T>(typeBall,index);
		}

		//Profile--Stash--BallData--Level,Balltier,ballupgrade --all
		//equip,getBallMultiplier,getBallCount

		//3d fetch Data to update values
		#region RpcMessages

		//rpc open locker
		public void openLocker(bool status) {

		}

		/// <summary>
		/// Spends soft currency when there is enough and reports the result through action; the
		/// callback runs synchronously in both branches, after the deduction or after the
		/// insufficient-funds popup.
		/// </summary>
		public void upgradeBall(int type,int upgradeCost,UnityAction<bool> action) {
			if (Singleton<CurrencyManager>.Instance.isCurrencySufficientForPurchase(CurrencyType.SOFT,upgradeCost)) {
				Singleton<CurrencyManager>.Instance.subtractCurrency(CurrencyType.SOFT,upgradeCost);
				action(true);
			} else {
				Singleton<UIManager>.Instance.showInsufficientPopUP("TO UPGRADE THIS BALL",CurrencyType.SOFT,string.Empty);
				action(false);
			}


		}


		//stash to fetch from database or live profile
		//rect textures too large to instantiate,so use id and tab to get sprites in 
		//sprite-tab-category(array of sprites)-id(from list!!) to get similar row sprite
		public void selectPlayer(Texture texture,int id) {

		}

		//reset other items selected in that tab,refer listn sprites,change texture/sprite on usage

		public void openMiniGame() {

		}
		public void showItem(GearItemType type) {

		}
		public void showBags(string bagString,int slotIndex=-1) {

		}
		public void showBalls() {

		}
		public void showGear() {

		}
		public void showPlayer() {

		}

		public void selectedItem(Texture texture,GearItemType type) {

		}

		#endregion //RpcMessages
		#endregion PRIVATE_METHODS


		//stash on changes from db or below method
		#region IMPLEMENTED_METHODS
		//item selected by player

		public int getSelectedBallIndex() {
			// SelectedBallId has the form "T3", which gives 3, i.e. one more than the array index
			// saveSelectedBall was given; a failed parse returns 0.
			string selectedBall=DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId;
			int ballType=0;
			int.TryParse(selectedBall.Substring(1,selectedBall.Length - 1),out ballType);
			return ballType;
		}

		public void saveSelectedBall(int ballArrayIndex) {
			// Array index 2 is stored as "T3".
			DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId="T" + (ballArrayIndex + 1);
		}
		/// <summary>
		/// Ball assets in the BallsUrl bundle are named "T" + (index + 1) with suffixes: none for
		/// the texture, "s" for the sprite, "_golden" and "s_golden" for the golden variants.
		/// </summary>
		public Texture getBallTexture(int ballArrayIndex) {
			return Singleton<AssetBundleManager>.Instance.loadAsset<Texture>("T" + (ballArrayIndex + 1),
				   Singleton<AssetBundleManager>.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.BallsUrl));
		}

		public Sprite getBallSprite(int ballArrayIndex) {
			return Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>("T" + (ballArrayIndex + 1) + "s",
			   Singleton<AssetBundleManager>.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.BallsUrl));
		}

		public Texture getGoldenBallTexture(int ballArrayIndex) {
			return Singleton<AssetBundleManager>.Instance.loadAsset<Texture>("T" + (ballArrayIndex + 1) + "_golden",
			   Singleton<AssetBundleManager>.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.BallsUrl));
		}

		public Sprite getGoldenBallSprite(int ballArrayIndex) {
			return Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>("T" + (ballArrayIndex + 1) + "s_golden",
			   Singleton<AssetBundleManager>.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.BallsUrl));
		}

		/// <summary>
		/// Fraction of the cards needed for the next level, e.g. 6 of 10 gives 0.6; a ball at level
		/// 0 returns 0.
		/// </summary>
		public float getProgressionForCurrentBallLevel(int ballArrayIndex) {
			if (DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].Level > 0) {
				CardType cardType=getCardTypeForBall(ballArrayIndex);
				int ballLevel=getBallLevel(ballArrayIndex);
				int noOfCardsForUpg=getNumOfCardsReqForUpg(cardType,ballLevel);
				float progression=(float)DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].LevelCards / noOfCardsForUpg;
				return progression;
			}
			return 0f;
		}

		/// <summary>
		/// Spends the held cards level by level to find the highest level they can reach. With 25
		/// cards, 10 needed at level L and 20 at L+1: 25−10=15 reaches L+1, then 15−20 is negative
		/// and the loop ends, returning L+1. A cost of 0, meaning no further level, also stops the
		/// loop.
		/// </summary>
		public int ballLevelUpgradableUpto(int ballArrayIndex) {
			CardType cardType=getCardTypeForBall(ballArrayIndex);
			int cardsWithYou=DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].LevelCards;
			int ballLevel=getBallLevel(ballArrayIndex);
			int noOfCardsForUpg=getNumOfCardsReqForUpg(cardType,ballLevel);
			while (cardsWithYou > 0) {
				noOfCardsForUpg=getNumOfCardsReqForUpg(cardType,ballLevel);
				if (noOfCardsForUpg == 0)
					break;
				cardsWithYou-=noOfCardsForUpg;
				if (cardsWithYou >= 0) {
					ballLevel++;
				}
			}
			return ballLevel;
		}

		public void addBallCards(int ballArrayIndex,int ballCards) {
			int levelCards=DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].LevelCards;
			int ballLevel=DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].Level;
			// A ball at level 1 with no cards is getting its first card, so it is recorded as
			// newly added and the stash count badge is refreshed before the cards are added.
			if (levelCards == 0 && ballLevel == 1) {
				DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].Level=1;
				DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedBalls.Add(ballArrayIndex);
				Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount();
			}
			DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].LevelCards+=ballCards;
		}

		/// <summary>
		/// False at max level, where the cost table returns 0.
		/// </summary>
		public bool isBallReadyForUpgrade(int ballArrayIndex) {
			int cardsWithYou=DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].LevelCards;
			CardType cardType=getCardTypeForBall(ballArrayIndex);
			int ballLevel=getBallLevel(ballArrayIndex);
			int noOfCardsForUpg=getNumOfCardsReqForUpg(cardType,ballLevel);
			if (noOfCardsForUpg == 0)
				return false;
			return cardsWithYou >= noOfCardsForUpg;
		}

		/// <summary>
		/// Deducts the cost for the current level and raises the level by one; no check is made
		/// here, so with fewer cards than required LevelCards becomes negative.
		/// </summary>
		public void upgradeBallLevel(int ballArrayIndex) {
			CardType cardType=getCardTypeForBall(ballArrayIndex);
			int ballLevel=getBallLevel(ballArrayIndex);
			int noOfCardsForUpg=getNumOfCardsReqForUpg(cardType,ballLevel);
			int cardsWithYou=DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].LevelCards;
			int cardsRemaining=cardsWithYou - noOfCardsForUpg;
			DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].LevelCards=cardsRemaining;
			DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].Level+=1;
		}

		public CardType getCardTypeForBall(int ballArrayIndex) {
			return getBallData(ballArrayIndex).cardType;
		}

		/// <summary>
		/// levelsData is indexed by max(level, 1) − 1, so levels 0 and 1 share entry 0. With 5
		/// entries, level 4 reads entry 3 and level 5 returns 0, which the callers read as no
		/// further upgrade.
		/// </summary>
		public int getNumOfCardsReqForUpg(CardType cardType,int ballCurrentLevel) {
			BallCategory ballCategory=getBallData<BallCategory>(ballDataRetType.ballCategoryItem,(int)cardType);
			if (ballCategory.levelsData.Length > ballCurrentLevel) {
				return ballCategory.levelsData[UnityEngine.Mathf.Max(ballCurrentLevel,1) - 1].cardsForUpg;
			}
			return 0;
		}

		/// <summary>
		/// Returns null for an index outside the ball type array.
		/// </summary>
		public BallType getBallData(int ballArrayIndex) {
			if (ballArrayIndex >= 0 && ballArrayIndex < getBallData<BallType[]>(ballDataRetType.ballTypeInfoArray,0).Length) {
				return getBallData<BallType>(ballDataRetType.ballTypeInfoContainer,ballArrayIndex);
			}
			return null;
		}

		public int getBallLevel(int ballArrayIndex) {
			return DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].Level;
		}

		public void setBallLevel(int ballArrayIndex,int newLevel) {
			DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballArrayIndex].Level=newLevel;
		}

		//bool -- can be used or notreducecash
		//has cards
		public CardState getBallCardState(int ballArrayIndex) {
			int ballLevel=getBallLevel(ballArrayIndex);
			//level present or not,card there or not
			BallType data=getBallData(ballArrayIndex);
			// unlocksAtArena > ArenaUnlocked − 1 is the same as unlocksAtArena ≥ ArenaUnlocked for
			// integers.
			if (ballLevel == 0 && data.unlocksAtArena > DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked - 1) {
				return CardState.LOCKED;

			} else if (ballLevel == 1 && getBallLevelCardsCount(ballArrayIndex) == 0) {
				return CardState.UNLOCKED_CARD_NOTFOUND;
			} else {
				return CardState.UNLOCKED_CARD_FOUND;
			}
		}


		/// <summary>
		/// Builds on first access, and again after resetStashBallsListArray leaves an empty array.
		/// </summary>
		public List<BallInfo>[] StashBallsListArray {
			get {

				if (stashBallsListArray == null || stashBallsListArray.Length == 0)
					generateBallsArrayForStash();
				return stashBallsListArray;
			}
		}

		public List<int>[] BallListArray {
			get {
				return ballsListArray;
			}
		}

		/// <summary>
		/// Groups ball indices by card type, once; casting a CardType to an index assumes its
		/// values run 0 to n−1.
		/// </summary>
		public void setBallsListArray() {
			if (ballsListArray == null || ballsListArray.Length == 0) {
				int totalNoOfCategories=System.Enum.GetNames(typeof(CardType)).Length; // list no  4
				ballsListArray=new List<int>[totalNoOfCategories];
				for (int i=0; i < ballsListArray.Length; i++) {
					ballsListArray[i]=new List<int>();
				}

				for (int i=0; i < getBallData<BallType[]>(ballDataRetType.ballTypeInfoArray,0).Length; i++) {
					CardType type=getBallData(i).cardType;
					int intType=(int)type;
					ballsListArray[intType].Add(i);
				}
			}
		}

		/// <summary>
		/// Builds one BallInfo per ball type, places each at its positionInUI, then slices that
		/// ordered list into the category lists using the count per category. For this to work,
		/// positionInUI must group balls by category in enum order: counts {5,4,3} send positions
		/// 0–4 to list 0, 5–8 to list 1 and 9–11 to list 2.
		/// </summary>
		public void generateBallsArrayForStash() {
			if (stashBallsListArray == null || stashBallsListArray.Length == 0) {

				int totalNoOfBalls=getBallData<BallType[]>(ballDataRetType.ballTypeInfoArray,0).Length;	//arrayLength 12
				List<BallInfo> positionBalls=new List<BallInfo>();
				for (int i=0; i < totalNoOfBalls; i++) {
					positionBalls.Add(new BallInfo());
				}

				int totalNoOfCategories=System.Enum.GetNames(typeof(CardType)).Length; //lstLength 4
				int[] numberOFBallsInCategory=new int[totalNoOfCategories];
				stashBallsListArray=new List<BallInfo>[totalNoOfCategories];
				for (int i=0; i < stashBallsListArray.Length; i++) {
					stashBallsListArray[i]=new List<BallInfo>();
				}


				// "T3" gives 3 and then index 2; an ID without digits or one that fails to parse
				// leaves 0, which becomes −1 so no ball is marked equipped.
				int equippedBallIndex=0;
				if (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId.Length > 1)
					int.TryParse(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId.Substring(1),out equippedBallIndex);
				equippedBallIndex-=1;

				//level and tutorial of balls control
				for (int i=0; i < totalNoOfBalls; i++) {
					BallType ballData=getBallData(i);
					CardType type=ballData.cardType;
					int intType=(int)type;
					bool isEquiped=false;
					bool isLocked=false;
					bool isTutorailBall=false;
					bool isNewlyAdded=false;
					if (equippedBallIndex == i) {
						isEquiped=true;
					}
					if (DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedBalls.Contains(i))
						isNewlyAdded=true;

					// A ball is added to UpgradableBalls only once, and the badge is refreshed
					// only when it is first added.
					if (isBallReadyForUpgrade(i)) {
						if (!(DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.UpgradableBalls.Contains(i))) {
							DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.UpgradableBalls.Add(i);

							Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount();
						}
					}

					int ballLevel=getBallLevel(i);
					// Level 0 is treated as level 1 for all table lookups.
					int adjustedlevel=UnityEngine.Mathf.Max(ballLevel,1);
					int noOfCardsForUpg=getNumOfCardsReqForUpg(type,adjustedlevel);
					string ballHeading=ballData.DefaultName;
					string arenaHeading=Singleton<ItemsDataManager>.Instance.arenaDataClass.ReturnArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer,ballData.unlocksAtArena).title;
					int cardsWithYou=getBallLevelCardsCount(i);
					// At max level the card count is shown as 0.
					if (noOfCardsForUpg == 0)
						cardsWithYou=0;
					CardState cardState;

					if (ballLevel == 0 && ballData.unlocksAtArena > DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked) {
						cardState=CardState.LOCKED;
					} else if (ballLevel == 1 && cardsWithYou == 0) {
						cardState=CardState.UNLOCKED_CARD_NOTFOUND;
					} else if (ballLevel == 0 && ballData.unlocksAtArena <= DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked) {
						ballLevel=1;
						DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[i].Level=1;
						cardsWithYou=0;
						DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[i].LevelCards=0;
						cardState=CardState.UNLOCKED_CARD_NOTFOUND;
					} else {
						cardState=CardState.UNLOCKED_CARD_FOUND;
					}

					if (isEquiped) {
						DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.selectedBallLvl=string.Empty + ballLevel;
					}
					if (cardState == CardState.LOCKED) {
						isLocked=true;
					} else if (cardState == CardState.UNLOCKED_CARD_NOTFOUND)
						isTutorailBall=true;

					// accuracy* variables hold the Streak field and boost* variables hold the
					// Accuracy field.
					float speedCurrent=ballData.ballTier[adjustedlevel - 1].ballPropertiesInfo.Speed;
					float accuracyCurrent=ballData.ballTier[adjustedlevel - 1].ballPropertiesInfo.Streak;
					float boostCurrent=ballData.ballTier[adjustedlevel - 1].ballPropertiesInfo.Accuracy;

					//to set Nxt_LVL as current One
					float speedNext;
					float accuracyNext;
					float boostNext;
					int noOfballtierCount=ballData.ballTier.Length;
					// At the last tier the next-level stats repeat the current ones; otherwise
					// ballTier[adjustedlevel] is one step above the current ballTier[adjustedlevel
					// − 1], e.g. level 2 reads [1] and [2].
					if (noOfballtierCount == ballLevel) {
						speedNext=speedCurrent;
						accuracyNext=accuracyCurrent;
						boostNext=boostCurrent;
					} else {
						speedNext=ballData.ballTier[adjustedlevel].ballPropertiesInfo.Speed;
						accuracyNext=ballData.ballTier[adjustedlevel].ballPropertiesInfo.Streak;
						boostNext=ballData.ballTier[adjustedlevel].ballPropertiesInfo.Accuracy;
					}


					float highestSpeed=ballData.ballTier[ballData.ballTier.Length - 1].ballPropertiesInfo.Speed;
					float highestAccuracy=ballData.ballTier[ballData.ballTier.Length - 1].ballPropertiesInfo.Streak;
					float highestBoost=ballData.ballTier[ballData.ballTier.Length - 1].ballPropertiesInfo.Accuracy;

					float speedMinimum=ballData.ballTier[0].ballPropertiesInfo.Speed;
					float accuracyMinimum=ballData.ballTier[0].ballPropertiesInfo.Streak;
					float BoostMinimum=ballData.ballTier[0].ballPropertiesInfo.Accuracy;

					//list of types
					BallCategory ballCategory=getBallData<BallCategory>(ballDataRetType.ballCategoryItem,intType);
					CurrencyType currencyType=ballCategory.levelsData[adjustedlevel - 1].currencyType;
					int costForUpgrade=ballCategory.levelsData[adjustedlevel - 1].costForUpg;


					BallInfo info=new BallInfo(
					i,
					isEquiped,
					isLocked,
					isTutorailBall,
					isNewlyAdded,
					noOfCardsForUpg,
					cardsWithYou,
					ballLevel,
					ballCategory.levelsData.Length,
					ballData.DefaultName,
					arenaHeading,
					getBallSprite(i),
					getBallTexture(i),
					getGoldenBallSprite(i),
					getGoldenBallTexture(i),
					type,
					speedCurrent,
					boostCurrent,
					accuracyCurrent,
					speedNext,
					boostNext,
					accuracyNext,
					highestSpeed,
					highestBoost,
					highestAccuracy,
					speedMinimum,
					BoostMinimum,
					accuracyMinimum,
					costForUpgrade,
					currencyType

					);
					positionBalls[ballData.positionInUI]=info;
					numberOFBallsInCategory[intType]++;
				}

				// loop walks positionBalls in order, so each category list takes the next
				// numberOFBallsInCategory[i] entries.
				int loop=0;
				for (int i=0; i < stashBallsListArray.Length; i++) {
					for (int j=0; j < numberOFBallsInCategory[i]; j++) {
						stashBallsListArray[i].Add(positionBalls[loop]);
						loop++;
					}
				}



			}

		}



		/// <summary>
		/// An empty array instead of null lets the getter rebuild while the loops in the update
		/// methods run zero times.
		/// </summary>
		public void resetStashBallsListArray() {
			stashBallsListArray=new List<BallInfo>[0];

		}
		/// <summary>
		/// Rebuilds the cached entry for one ball from the profile using the same rules as
		/// generateBallsArrayForStash, keeps its equipped flag and locked flag, optionally pushes
		/// it to a cell, and stops at the first match.
		/// </summary>
		public void updateStashBallListArray(int ballsArrayIndex,BallCellZone bcZone=null) {

			for (int i=0; i < stashBallsListArray.Length; i++) {
				for (int j=0; j < stashBallsListArray[i].Count; j++) {
					if (ballsArrayIndex == stashBallsListArray[i][j].id) {
						BallType ballData=getBallData(ballsArrayIndex);    //3 playertype

						CardType type=ballData.cardType;
						int intType=(int)type;
						bool isEquiped=stashBallsListArray[i][j].isEquiped;
						bool isLocked=stashBallsListArray[i][j].isLocked;
						bool isTutorailBall=false;
						bool isNewlyAdded=false;

						if (DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedBalls.Contains(ballsArrayIndex))
							isNewlyAdded=true;

						if (isBallReadyForUpgrade(ballsArrayIndex)) {
							if (!(DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.UpgradableBalls.Contains(ballsArrayIndex))) {
								DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.UpgradableBalls.Add(ballsArrayIndex);

								Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount();
							}
						}

						int ballLevel=getBallLevel(ballsArrayIndex);
						int noOfCardsForUpg=0;
						if (ballLevel == 0) {
							noOfCardsForUpg=getNumOfCardsReqForUpg(type,ballLevel + 1);
						} else {
							noOfCardsForUpg=getNumOfCardsReqForUpg(type,ballLevel);
						}
						string ballHeading=ballData.DefaultName;
						string arenaHeading=Singleton<ItemsDataManager>.Instance.arenaDataClass.ReturnArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer,ballData.unlocksAtArena).title;
						int cardsWithYou=getBallLevelCardsCount(ballsArrayIndex);
						if (noOfCardsForUpg == 0)
							cardsWithYou=0;
						CardState cardState;
						if (ballLevel == 0 && ballData.unlocksAtArena > DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked) {
							cardState=CardState.LOCKED;
						} else if (ballLevel == 1 && cardsWithYou == 0) {
							cardState=CardState.UNLOCKED_CARD_NOTFOUND;
						} else if (ballLevel == 0 && ballData.unlocksAtArena <= DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked) {
							ballLevel=1;
							DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballsArrayIndex].Level=1;
							cardsWithYou=0;
							DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballsArrayIndex].LevelCards=0;
							cardState=CardState.UNLOCKED_CARD_NOTFOUND;
						} else {
							cardState=CardState.UNLOCKED_CARD_FOUND;
						}

						if (cardState == CardState.LOCKED) {
							isLocked=true;
						} else if (cardState == CardState.UNLOCKED_CARD_NOTFOUND)
							isTutorailBall=true;

						int adjustedlevel=UnityEngine.Mathf.Max(ballLevel,1);
						float speedCurrent=ballData.ballTier[adjustedlevel - 1].ballPropertiesInfo.Speed;
						float accuracyCurrent=ballData.ballTier[adjustedlevel - 1].ballPropertiesInfo.Streak;
						float boostCurrent=ballData.ballTier[adjustedlevel - 1].ballPropertiesInfo.Accuracy;

						//to set Nxt_LVL as current One
						float speedNext;
						float accuracyNext;
						float boostNext;
						int noOfballtierCount=ballData.ballTier.Length;
						if (noOfballtierCount == ballLevel) {
							speedNext=speedCurrent;
							accuracyNext=accuracyCurrent;
							boostNext=boostCurrent;
						} else {
							// The next-level stats index ballTier by ballLevel, which has been
							// raised to at least 1 above for any ball that is not locked.
							speedNext=ballData.ballTier[ballLevel].ballPropertiesInfo.Speed;
							accuracyNext=ballData.ballTier[ballLevel].ballPropertiesInfo.Streak;
							boostNext=ballData.ballTier[ballLevel].ballPropertiesInfo.Accuracy;
						}

						float highestSpeed=ballData.ballTier[ballData.ballTier.Length - 1].ballPropertiesInfo.Speed;
						float highestAccuracy=ballData.ballTier[ballData.ballTier.Length - 1].ballPropertiesInfo.Streak;
						float highestBoost=ballData.ballTier[ballData.ballTier.Length - 1].ballPropertiesInfo.Accuracy;

						float speedMinimum=ballData.ballTier[0].ballPropertiesInfo.Speed;
						float accuracyMinimum=ballData.ballTier[0].ballPropertiesInfo.Streak;
						float BoostMinimum=ballData.ballTier[0].ballPropertiesInfo.Accuracy;

						BallCategory ballCategory=getBallData<BallCategory>(ballDataRetType.ballCategoryItem,intType);
						CurrencyType currencyType=ballCategory.levelsData[adjustedlevel - 1].currencyType;
						int costForUpgrade=ballCategory.levelsData[adjustedlevel - 1].costForUpg;
				

						BallInfo info=new BallInfo(
						ballsArrayIndex,
						isEquiped,
						isLocked,
						isTutorailBall,
						isNewlyAdded,
						noOfCardsForUpg,
						cardsWithYou,
						ballLevel,
						ballCategory.levelsData.Length,
						ballData.DefaultName,
						arenaHeading,
						getBallSprite(ballsArrayIndex),
						getBallTexture(ballsArrayIndex),
						getGoldenBallSprite(ballsArrayIndex),
						getGoldenBallTexture(ballsArrayIndex),
						type,
						speedCurrent,
						boostCurrent,
						accuracyCurrent,
						speedNext,
						boostNext,
						accuracyNext,
						highestSpeed,
						highestBoost,
						highestAccuracy,
						speedMinimum,
						BoostMinimum,
						accuracyMinimum,
						costForUpgrade,
						currencyType

						);

						stashBallsListArray[i][j]=info;
						if (bcZone != null) {
							bcZone.setData(stashBallsListArray[i][j]);
						}
						return;
					}
				}
			}
		}
		//ball selected changed
		//update the structure
		public void changeEquippedBall(int equippedBallIndex) {
			//changing isEquppied for both old and new ball
			int loop=0;
			for (int i=0; i < stashBallsListArray.Length; i++) {
				for (int j=0; j < stashBallsListArray[i].Count; j++) {
					if (equippedBallIndex == stashBallsListArray[i][j].id) {
						stashBallsListArray[i][j].isEquiped=true;
						stashBallsListArray[i][j].ballSprite=getBallSprite(equippedBallIndex);
					} else {
						stashBallsListArray[i][j].isEquiped=false;
						stashBallsListArray[i][j].ballSprite=getBallSprite(stashBallsListArray[i][j].id);
					}
					loop++;
				}
			}
		}

		//for changing popup text with selected ball
		public int getBallId(string ballIdString) {
			// "T5" gives 5 and a failed parse gives 0; an empty string makes Substring(1) throw.
			string ballStr=ballIdString;
			int ballId=0;
			int.TryParse(ballStr.Substring(1),out ballId);
			return ballId;
		}

		/// <summary>
		/// Takes the highest value of each stat across the cached entries; with the cache empty,
		/// all three stay 0.
		/// </summary>
		public BallProperties getBallHighestValues() {
			BallProperties properties=new BallProperties();
			properties.speed=0;
			properties.accuracy=0;
			properties.boost=0;
			for (int i=0; i < stashBallsListArray.Length; i++) {
				for (int j=0; j < stashBallsListArray[i].Count; j++) {
					properties.speed=(properties.speed < stashBallsListArray[i][j].highestSpeed) ? stashBallsListArray[i][j].highestSpeed : properties.speed;
					properties.boost=(properties.boost < stashBallsListArray[i][j].highestStreak) ? stashBallsListArray[i][j].highestStreak : properties.boost;
					properties.accuracy=(properties.accuracy < stashBallsListArray[i][j].highestAccuracy) ? stashBallsListArray[i][j].highestAccuracy : properties.accuracy;
				}
			}
			return properties;
		}

		/// <summary>
		/// COMMON maps to 0, RARE to 1, and any other card type to 2.
		/// </summary>
		public int getRarityIndex(int ballIndex) {
			BagItemWeightage bagItemWeightage=Singleton<ItemsDataManager>.Instance.weightageClass.getWeightageClass();
			CardType cardType = bagItemWeightage.ballWeightage[ballIndex].type;
			switch (cardType) {
				case CardType.COMMON:
				return 0;
				case CardType.RARE:
				return 1;
				default :
				return 2;
			}
		}

		#endregion IMPLEMENTED_METHODS


	}


}
