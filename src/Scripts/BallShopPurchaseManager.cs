/*
 * Runs the ball shop's three card slots stored in the player's stash data. StartEngine creates the
 * slots if absent, works out how many seconds remain until the next reset, regenerates the cards
 * when needed and then ticks GenerateTimer once a second. Each reset picks up to three balls: slot
 * 0 from the common pool, slot 1 from the rare pool and slot 2 from a randomly chosen rarity. The
 * picks use weighted rolls that favour the selected ball and the ball needing the fewest cards to
 * upgrade. GetBallShopInfo and ClaimCard read and spend a slot's cards against the per-rarity cost
 * list, and timeLeft is shared by the timer, the regeneration check and the focus callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.bball.ui;
using com.quavovel.bball.manager;

public class BallShopPurchaseManager : Singleton<BallShopPurchaseManager>, IDashboard
{
    //---------------- member variables
    private string timeString;
    /// <summary>
    /// Seconds until the next card reset; it may be negative after a long absence, which
    /// CrdNeed2Regnrt and GenerateTimer both treat as expired.
    /// </summary>
    int timeLeft;
    /// <summary>
    /// Gates only the formatting of timeString; the countdown and resets run regardless.
    /// </summary>
    internal bool shouldShow = false;

    /// <summary>
    /// Values written to each slot's slotAvailable; CrdNeed2Regnrt counts anything other than
    /// slotAvailable as an unavailable slot.
    /// </summary>
    const string slotNotAvailable = "NOTAVAILABLE";
    const string slotAvailable = "AVAILABLE";

    //---------------------------------- API 

    public void StartEngine()
    {
        // Registered so that OnFocusAPICompleted can restart the countdown.
        AllListeners.Instance.Add<IDashboard>(AllListeners.Instance.dashboardListener, this);
        if (ballShopDataEmpty())
        {
            Debug.Log("<color=green>ball shop data empty...so creating...</color>");
            GenerateDefaultBallShopData();
        }
        // Must run before CrdNeed2Regnrt, which reads timeLeft to decide whether the reset period
        // has passed.
        InitiateTimerValues();

        if (CrdNeed2Regnrt())
        {
            Debug.Log("<color=green>card need to regenerate...so regenearting...</color>");
            GenerateRandomCards();
        }
        // The first tick runs immediately, so timeLeft is decremented once at start.
        InvokeRepeating("GenerateTimer",0,1);
        
    }

    public void OnTimerUpdation(TimeSpan[] timeSpanArray)
    {
    }

    public void ChangeShouldShowStatus(bool _shouldShow) {
        shouldShow = _shouldShow;
    }

    //----------------- APIs

    public string getTimeString()
    {
        // Returns the last formatted value; it stays unchanged while shouldShow is false and is
        // null until the first formatted tick.
        return timeString;
    }

    public BallShopInfo GetBallShopInfo(int slotIndex)
    {

        // slotIndex must be within the slot list, which GenerateDefaultBallShopData fills with
        // three entries.
        ProfileData.myStash.BallShopDataDB bShDBdt = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.ballShopDataDB[slotIndex];
        if(bShDBdt.slotAvailable == slotNotAvailable)
        {
            return null;
        }
        int ballIndex = bShDBdt.ballIndex;
        BallShopInfo btDt = new BallShopInfo();
        btDt.cardType = BallArchitectureManager.Instance.getBallData(ballIndex).cardType;

        ItemsDataManager itemDtManager = ItemsDataManager.Instance;
        int rarityIndex = BallArchitectureManager.Instance.getRarityIndex(ballIndex);
        BallShopDataAB ballShopDt = itemDtManager.ballShopDataABClass.ReturnBallShopData();

        // Card costs for this rarity, one entry per purchasable card; the array length is the
        // number of cards a slot can sell.
        int[] costArr = ballShopDt.rarityCost[rarityIndex].costs;

        btDt.ballInfo = EnvironmentManager.Instance.mZone.stashItemManager.getBallData(ballIndex + 1);
        // Example: costs {10, 20, 30} with 1 card claimed give cardLeft 2, singleCost 20 and
        // completeCost 50.
        btDt.cardLeft = (costArr.Length) - bShDBdt.cardClaimed;
        // The slot reads as null once all its cards are claimed or the ball has reached its max
        // level.
        if(btDt.cardLeft > 0 && btDt.ballInfo.level < btDt.ballInfo.maxLevel) {
            btDt.singleCost = costArr[bShDBdt.cardClaimed];
            btDt.completeCost = getCompleteCost(costArr, bShDBdt.cardClaimed);
		} else {
            return null;
		}

        btDt.currencyType = ballShopDt.rarityCost[rarityIndex].currency;

        return btDt;
    }

    /// <summary>
    /// Sums the costs from index cardClaimed to the end, which is the price of every remaining card
    /// at once; it returns 0 when nothing is left.
    /// </summary>
    int getCompleteCost(int[] costArray, int cardClaimed) {
        int cCost = 0;
        int t = costArray.Length;
        for(int i = cardClaimed; i < t; i++) {
            cCost += costArray[i];
		}
        return cCost;
	}

    /// <summary>
    /// Returns null without changes for an unavailable slot. Otherwise it adds the cards to both
    /// the slot's counter and the ball's LevelCards, refreshes the stash entry and returns the
    /// updated info, which is null once the slot is sold out or the ball is maxed.
    /// </summary>
    public BallShopSqueezeInfo ClaimCard(int slotIndex, int noOfCardClaimed)
    {
        ProfileData.myStash.BallShopDataDB bShDBdt = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.ballShopDataDB[slotIndex];
        if (bShDBdt.slotAvailable == slotNotAvailable)
        {
            return null;
        }

        bShDBdt.cardClaimed += noOfCardClaimed;

        Debug.LogError("Card before adding: " + DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[bShDBdt.ballIndex].LevelCards);
        DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[bShDBdt.ballIndex].LevelCards += noOfCardClaimed;
        Debug.LogError("Card after adding: " + DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[bShDBdt.ballIndex].LevelCards);

        BallArchitectureManager.Instance.updateStashBallListArray(bShDBdt.ballIndex, null);
        return GetBallShopInfo(slotIndex);
    }

    //-------------------------- internal functions
    void GenerateTimer()
    {
        // Decrements by one per tick without reading any clock; only InitiateTimerValues resyncs
        // the value from server time.
        timeLeft = timeLeft - 1;
        if (shouldShow) {
            int days = timeLeft / 86400;
            int _d = (timeLeft % 86400);
            int hour = _d / 3600;
            _d = (_d % 3600);
            int minutes = _d / 60;
            int seconds = (_d % 60);


            // Example: timeLeft 3725 gives days 0, hour 1, minutes 2, seconds 5 and the text "01H
            // 02M 05S"; when days is positive, the day count takes the place of the hour digits.
            string daysString = (days <= 0) ? hour.ToString("00") : days + "D ";
            timeString = "" + daysString + "H " + minutes.ToString("00") + "M " + seconds.ToString("00") + "S";
        }

        // On expiry the new period starts first (timestamp and timeLeft reset), then the cards are
        // regenerated and the special shop cards repopulated.
        if (timeLeft <= 0) {

            saveTimeInBG();

            GenerateRandomCards();
            UIManager.Instance.gameUIManager.shopManager.sZone.specialShopCardManager.PopulateSpecialCards(false);
        }
    }

    void saveTimeInBG() {
        // Stamps the reset time so InitiateTimerValues can recompute the remaining time after a
        // restart or focus change.
        DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallCardLastGeneratedTime = UIManager.Instance.gameUIManager.credboostManager.CurrentServerTime();

        // A full reset period, for example resetHour 24 gives 86400 seconds.
        timeLeft = (int)(ItemsDataManager.Instance.ballShopDataABClass.ReturnBallShopData().resetHour * 3600);
    }

    void GenerateRandomCards()
    {
        Debug.Log("trying to regerate cards");
        int rarity=0;
        List<int> ballIndexes = new List<int>();
        List<int> commonBallPool = getBallPool(CardType.COMMON);
        List<int> rareBallPool = getBallPool(CardType.RARE);
        List<int> epicBallPool = getBallPool(CardType.EPIC);

        List<int> curBallPool = new List<int>();

        int currentBall = 0;
        // SelectedBallId is parsed after dropping its first character; if parsing fails,
        // currentBall stays 0 and ball 0 gets the selected-ball weight when it is in a pool.
        int.TryParse(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId.Substring(1), out currentBall);
        int uniqueBalls = 0;
        // Adjusts the three pools, possibly making several of them refer to the same list, and
        // counts the distinct balls left across them.
        CheckPreviousCardsRule(ref commonBallPool, ref rareBallPool, ref epicBallPool, out uniqueBalls);


        //reset old random cards in db..
        ResetOldRandomCards();

        // All slots were marked unavailable above, so with fewer than three unique balls the
        // remaining slots stay hidden until the next reset.
        int nBallsNeedToGnrt = Mathf.Min(3, uniqueBalls);
        Debug.Log(nBallsNeedToGnrt + " cards will be regenerated");
        for(int i= 0;i<nBallsNeedToGnrt; i++) {
            bool done = false;
            // Caps retries at 100 rolls; after a timeout this slot is left unavailable and the
            // next slot is tried.
            int timeOutLoop = 100;
            while(!done) {
                if(timeOutLoop <= 0) {
                    Debug.LogError(i + ": timeout");
                    break;
                }
                timeOutLoop--;
                if(i == 0) {
                    curBallPool = commonBallPool;
                    rarity = 0;
                } else if(i == 1) {
                    curBallPool = rareBallPool;
                    rarity = 1;
                } else if(i == 2) {
                    // Roll 0..99: 86..99 picks epic (14%), 51..85 rare (35%) and 0..50 common
                    // (51%).
                    int randomValue = UnityEngine.Random.Range(0, 100);
                    curBallPool = (randomValue > 50) ? ((randomValue > 85) ? epicBallPool : rareBallPool) : commonBallPool;
                    rarity = (randomValue > 50) ? ((randomValue > 85) ? 2 : 1) : 0;
                }

                // Per-ball weights out of 100: 50 for the selected ball if present, 25 for the
                // ball needing the fewest cards to upgrade, and the rest split into Count + 1
                // equal shares for the other entries.
                int[] sum = new int[curBallPool.Count];
                int totalSum = 100;

                if(curBallPool.Contains(currentBall)) {
                    sum[curBallPool.IndexOf(currentBall)] += 50;
                    totalSum -= 50;
                }

                sum[getLessCardRemainIndex(curBallPool, rarity)] += 25;
                totalSum -= 25;


                // Example: a pool of 4 holding the selected ball gives totalSum 25 and fract 25 /
                // 5 = 5, so the weights are 50, 30, 5 and 5 (total 90); a roll of 90 to 99 picks
                // nothing and the while loop rolls again.
                int fract = totalSum / (curBallPool.Count + 1);
                for(int j = 0; j < sum.Length; j++) {
                    // IndexOf returns -1 when the selected ball is not in the pool, so then every
                    // entry gets the share.
                    if(j != curBallPool.IndexOf(currentBall)) {
                        sum[j] += fract;//ensure every card is generated at least once
                    }
                }

                // Cumulative walk: the first entry whose running total exceeds the roll is taken.
                int randomRoll = UnityEngine.Random.Range(0, 100);
                int sumTmp = 0;
                int ballIndex = 0;
                for(int j = 0; j < sum.Length; j++) {
                    sumTmp += sum[j];
                    if(sumTmp > randomRoll) {
                        ballIndex = curBallPool[j];
						// A ball already placed in an earlier slot is skipped; the running total
						// still exceeds the roll, so the next entry in the pool is taken instead.
						if(ballIndexes.Contains(ballIndex)) continue;

						ballIndexes.Add(ballIndex);
						done = true;
						// The slot number equals the pick order i, so slot 0 holds the common pick
						// and slot 1 the rare one.
						saveGeneratedBallInDB(i, ballIndex);
                        break;
					}
                }
			}
        }

    }

    void InitiateTimerValues()
    {
        DateTime timeNow = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallCardLastGeneratedTime;
        
        // Seconds since the last stored reset, measured against server time.
        double diff = (UIManager.Instance.gameUIManager.credboostManager.CurrentServerTime() - timeNow).TotalSeconds;
        
        // Example: resetHour 24 with 10 hours elapsed gives 86400 - 36000 = 50400.
        timeLeft = (int)(ItemsDataManager.Instance.ballShopDataABClass.ReturnBallShopData().resetHour*3600-diff);
        Debug.Log("timeleft from ballshoppurchase... " + timeLeft);
        // Stops any running countdown so that the InvokeRepeating in OnFocusAPICompleted does not
        // add a second one.
        CancelInvoke("GenerateTimer");

    }

    bool CrdNeed2Regnrt()
    {
        int totalUnavailableBall = 0;
        List<ProfileData.myStash.BallShopDataDB> lsBallshopDB = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.ballShopDataDB;
        for(int i=0;i<lsBallshopDB.Count;i++)
        {
            if(lsBallshopDB[i].slotAvailable != slotAvailable)
            {
                totalUnavailableBall++;
            }
        }
        Debug.Log("<color=red>unavailable ball: "+totalUnavailableBall+"</color>");
        // Regenerates when no slot is marked available, or when the reset period has run out.
        if(totalUnavailableBall == lsBallshopDB.Count)
        {
            return true;
        }

        if(timeLeft <= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Cards needed to go from the ball's current level to the next, read from its rarity
    /// category's level table at index Level.
    /// </summary>
    int cardForNextLevel(int ballIndex, int rarityIndex) {
        ProfileData.myStash.ballData ballData = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballIndex];
        int cardLevel = ballData.LevelCards;
        int curBallLevel = ballData.Level;

        int cardForNextLeve = ItemsDataManager.Instance.ballDataClass.ReturnBallData<BallCategory>(ballDataRetType.ballCategoryItem, rarityIndex).levelsData[curBallLevel].cardsForUpg;
        return cardForNextLeve;
	}

    /// <summary>
    /// Walks the level table from the current level, subtracting each requirement from the owned
    /// cards. At the first level the cards cannot cover, it sets wouldBeLevel to that level and
    /// returns the cards held before that subtraction. Example: 25 cards at level 2 with
    /// requirements 10 then 20 give wouldBeLevel 3 and 15. Returns 0 with wouldBeLevel 0 if every
    /// remaining level is covered or the level is past the table.
    /// </summary>
    int cardReqForVirtualNextLevel(int ballIndex, int rarityIndex, out int wouldBeLevel) {
        ProfileData.myStash.ballData ballData = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[ballIndex];
        BallCategory ballCategory = ItemsDataManager.Instance.ballDataClass.ReturnBallData<BallCategory>(ballDataRetType.ballCategoryItem, rarityIndex);
        int cardLevel = ballData.LevelCards;
        int curBallLevel = ballData.Level;
        int totalBallLevel = ballCategory.levelsData.Length;

        wouldBeLevel = 0;
        int requirement = 0;
        for(int i = curBallLevel; i < totalBallLevel; i++) {
            requirement = cardLevel;
            cardLevel -= ballCategory.levelsData[i].cardsForUpg;
            if(cardLevel < 0) {
                wouldBeLevel = i;
                break;
            } else if(i == totalBallLevel - 1) {
                requirement = 0;
			}

        }
        return requirement;
    }

    /// <summary>
    /// Collects the indexes of balls of the given type that are not marked coming soon and whose
    /// level is below the length of that rarity's level table. Card types other than COMMON and
    /// RARE use category 2.
    /// </summary>
    List<int> getBallPool(CardType cardType)
    {
        List<int> lsInt = new List<int>();

        BagItemWeightage weightData = ItemsDataManager.Instance.weightageClass.getWeightageClass();
        ProfileData.myStash ms = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash;
        
        int ballCatogoryIndx = (cardType==CardType.COMMON) ? 0 : ((cardType==CardType.RARE) ? 1 : 2);
        BallCategory ballCatogoryData = ItemsDataManager.Instance.ballDataClass.ReturnBallData<BallCategory>(ballDataRetType.ballCategoryItem, ballCatogoryIndx);

        for(int i=0;i<weightData.ballWeightage.Length;i++)
        {
            if(BallArchitectureManager.Instance.getBallCardState(i)!=BackEndCallType.COMING_SOON 
                && weightData.ballWeightage[i].type == cardType)
            {
                if(ms.BallData[i].Level >= ballCatogoryData.levelsData.Length) {
                    continue;
                }
                lsInt.Add(i);
            }
        }
        return lsInt;
    }

    /// <summary>
    /// Reshapes the pools against the balls the slots showed last time and reports how many
    /// distinct balls remain. It reads the first three slots, so the slot list must hold at least
    /// three. In each pool, one previously shown ball is dropped when the pool has another entry
    /// and more than three balls exist overall. At most three such drops happen across all pools.
    /// </summary>
    void CheckPreviousCardsRule(ref List<int> commonBallPool, ref List<int> rareBallPool, ref List<int> epicBallPool, out int uniqueCards) {
        int defaultBallCardAvailable = commonBallPool.Count + rareBallPool.Count + epicBallPool.Count;
        int ballsAvailbleToReduce = Mathf.Min(3, defaultBallCardAvailable);
        uniqueCards = 0;
        List<ProfileData.myStash.BallShopDataDB> bsdDB = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.ballShopDataDB;
        ProfileData.myStash.ballData[] ballData = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData;

        List<int> prevAvailableBalls = new List<int>();
        for(int i = 0; i < 3; i++) {
            prevAvailableBalls.Add(bsdDB[i].ballIndex);
        }


        List<int> curBallPool = commonBallPool;
        for(int j = 0; j < 3; j++) {
            bool duplicateExist = false;
            int bluntedValue = -1;
            bool higherLevelExist = false;
            if(j == 0) {
                curBallPool = commonBallPool;
            } else if(j == 1) {
                curBallPool = rareBallPool;
            } else if(j == 2) {
                curBallPool = epicBallPool;
            }
            for(int i = 0; i < curBallPool.Count; i++) {
                if(prevAvailableBalls.Contains(curBallPool[i]) && ballsAvailbleToReduce > 0) {
                    // Holds the last matching position, so only that one entry can be removed.
                    bluntedValue = i;
                    ballsAvailbleToReduce--;
                } else {
                    duplicateExist = true;
                }
                if(ballData[curBallPool[i]].LevelCards > 0 || ballData[curBallPool[i]].Level > 1) {
                    higherLevelExist = true;
                }
            }

            //if individual pool's all ball has level 1 and 0 cards then the balls are regrouped into lower pool
            if(!higherLevelExist) {
                if(j == 1) {
                    rareBallPool = commonBallPool;
                } else if(j == 2) {
                    epicBallPool = commonBallPool;
                }
            }

            // Removal builds a new list rather than editing the old one, so pools that point to
            // the same list are not altered together.
            if(bluntedValue >= 0) {
                if(duplicateExist && defaultBallCardAvailable > 3) {
                    List<int> tmp = curBallPool;
                    curBallPool = new List<int>();
                    for(int i = 0; i < tmp.Count; i++) {
                        if(i != bluntedValue) {
                            curBallPool.Add(tmp[i]);
                        }
                    }
                    if(j == 0) {
                        commonBallPool = curBallPool;
                    } else if(j == 1) {
                        // A rare or epic pool that would end up empty, or whose balls have no
                        // progress, falls back to a lower pool instead.
                        if(higherLevelExist && curBallPool.Count > 0) {
                            rareBallPool = curBallPool;
                        } else {
                            rareBallPool = commonBallPool;
                        }
                    } else if(j == 2) {
                        if(higherLevelExist && curBallPool.Count > 0) {
                            epicBallPool = curBallPool;
                        } else if(rareBallPool.Count > 1) {
                            epicBallPool = rareBallPool;
                        } else {
                            epicBallPool = commonBallPool;
                        }
                    }
                }
            }
        }

        // Each distinct list is counted once, so a pool that refers to the same list as another is
        // not added again; for example, common 4, rare 2 and epic replaced by common give 6.
        uniqueCards += commonBallPool.Count;
        // Empty pools borrow a non-empty one, so GenerateRandomCards has a list to draw from
        // whenever any ball is left.
        if(commonBallPool.Count == 0) {
            if(rareBallPool.Count > 0) {
                commonBallPool = rareBallPool;
            } else if(epicBallPool.Count > 0) {
                commonBallPool = epicBallPool;
            }
        }
        if(rareBallPool.Count == 0) {
            rareBallPool = commonBallPool;
        } else if(rareBallPool != commonBallPool) {
            uniqueCards += rareBallPool.Count;
        }
        if(epicBallPool.Count == 0) {
            // Epic falls back to rare only when rare has more than one ball, otherwise to common.
            if(rareBallPool.Count > 1) {
                epicBallPool = rareBallPool;
            } else {
                epicBallPool = commonBallPool;
            }
        } else if(epicBallPool != commonBallPool && epicBallPool != rareBallPool) {
            uniqueCards += epicBallPool.Count;
        }
    }

    bool ballShopDataEmpty() {
        if(DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.ballShopDataDB.Count == 0) {
            return true;
		}
        return false;
    }

    /// <summary>
    /// Creates the three slots that the generation and rule code index directly; their starting
    /// field values come from the BallShopDataDB defaults.
    /// </summary>
    void GenerateDefaultBallShopData() {
        for(int i = 0; i < 3; i++) {
            DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.ballShopDataDB.Add(new ProfileData.myStash.BallShopDataDB());
		}
	}

    /// <summary>
    /// Returns the pool position of the ball with the smallest cardsForUpg at its current level,
    /// using the given rarity's table for every ball. Ties keep the earliest entry, and position 0
    /// is returned when every need is 9999 or more.
    /// </summary>
    int getLessCardRemainIndex(List<int> currentBallPool, int rarityIndex) {
        int ballIndex = currentBallPool[0];
        int cardForNextLevel = 9999;
        for(int i=0;i<currentBallPool.Count;i++) {
            int cardNeedForNextLevel = this.cardForNextLevel(currentBallPool[i], rarityIndex);
            if(cardNeedForNextLevel < cardForNextLevel) {
                cardForNextLevel = cardNeedForNextLevel;
                ballIndex = currentBallPool[i];
            }
        }
        return currentBallPool.IndexOf(ballIndex);
    }

    void ResetOldRandomCards() {
        ProfileData.myStash myTmpStash = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash;
        for(int j = 0; j < myTmpStash.ballShopDataDB.Count; j++) {
            // Marks every slot unavailable, so any slot that GenerateRandomCards does not refill
            // returns null from GetBallShopInfo.
            myTmpStash.ballShopDataDB[j].slotAvailable = slotNotAvailable;
        }
    }

    void saveGeneratedBallInDB(int DBIndex, int ballIndex) {
        ProfileData.myStash myTmpStash = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash;
        // cardClaimed is reset so the new ball starts from the first entry of the cost list.
        myTmpStash.ballShopDataDB[DBIndex].slotAvailable = slotAvailable;
        myTmpStash.ballShopDataDB[DBIndex].ballIndex = ballIndex;
        myTmpStash.ballShopDataDB[DBIndex].cardClaimed = 0;
    }

    #region IDashboard Implemetation
    public void OnDashboardDownloadCompleted() {

    }

    public void OnFocusAPICompleted() {
        // Recomputes from server time, cancelling the old countdown, and restarts ticking; if the
        // period ran out while unfocused, the first immediate tick regenerates the cards.
        InitiateTimerValues();
        InvokeRepeating("GenerateTimer", 0, 1);
    }

    public void OnDashboardDownloaded_ApplicationFocus() {

    }
    #endregion
}
