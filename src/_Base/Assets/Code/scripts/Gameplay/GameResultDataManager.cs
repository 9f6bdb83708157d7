/*
 * Tracks the user's recent match results and uses them to steer bot matches. OnUserWin and
 * OnUserLoose record each result into capped bot, real, all and per-arena lists, then the whole
 * wrapper is written encrypted to GameResultData.txt. checkConditionsForNextMatchResult sets the
 * bot's win chance from counters carried between matches and from win percentages against
 * configured thresholds. getExpectedScoreForBot picks a bot target score by total match count and
 * caches it, along with the AI ball stats. getAIball, getTotalShotDelay and getScorePercent read
 * those cached values, so they reflect the most recent getExpectedScoreForBot call.
 */
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.util;
using com.quavovel.bball.api;
using System;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using UnityEngine.Events;

[System.Serializable]
public class GameResultDataManager : Singleton<GameResultDataManager>, IGameResultStatus, IStash
{
    /// <summary>
    /// Holds every stored result list; it is replaced wholesale when saved data is loaded, and
    /// saved in full after each recorded result.
    /// </summary>
    public GameResultWrapper gameResultWrapper;
    /// <summary>
    /// Cap shared by the bot, real and all-results lists; addItemToList drops the oldest entry once
    /// a list goes past it.
    /// </summary>
    private int listMaxSize = 10;
    /// <summary>
    /// Cap for each per-arena list, which feeds the score-per-second average ahead of the
    /// all-results list.
    /// </summary>
    private int arenaListMaxSize = 5;
    /// <summary>
    /// How many of the newest results getAverageScorePerSec uses, or fewer when the list is
    /// shorter.
    /// </summary>
    private int NoOfGamesForAvgScore = 5;
    /// <summary>
    /// Reset to 0 by OnUserWin and incremented by OnUserLoose; reaching userLossStreakThreshold
    /// forces SURE_LOSE and pauses the tentative countdown.
    /// </summary>
    private int userLossStreak;
    private int userLossStreakThreshold = 3;
    /// <summary>
    /// While above 0, checkConditionsForNextMatchResult forces TENTATIVE unless the loss-streak or
    /// pending-loss checks come first; addItemToList counts it down.
    /// </summary>
    private int tentativeInNextMatchesCount;
    public BotWinChance lastBotWinChanceSaved = BotWinChance.TENTATIVE;
    /// <summary>
    /// Set to 2 when the user wins against bots above the high threshold; while above 0 it forces
    /// SURE_WIN and it decreases only on user losses.
    /// </summary>
    private int lossInNextMatchesCount;
    /// <summary>
    /// These two flags send bot-match results into the real-player list until a result of the
    /// expected kind arrives, as addItemToList shows.
    /// </summary>
    private bool shouldAddBotWinInRealData;
    private bool shouldAddBotLossInRealData;
    public bool isInitialBotResultSet;
    //============================== Algorithm Variables =====================
    private int totalArena;
    private int aiBallStats;
    /// <summary>
    /// Keeps calculateAIBallStats from re-rolling until setAIBallCalcDone(false) is called.
    /// </summary>
    private bool isAIBallStatsCalcDone = false;
    private int adjustmentFactor;
    private float scorePerSecond;
    private int randNumToCalcAI;
    private int finalScoreForAI;

    /// <summary>
    /// Registers for game-result and stash callbacks; OnDestroy removes the same two registrations.
    /// </summary>
    public override void onInstanceCreated()
    {
        gameResultWrapper = new GameResultWrapper();
        AllListeners.Instance.Add<IGameResultStatus>(AllListeners.Instance.gameResultListeners, this);
        AllListeners.Instance.Add<IStash>(AllListeners.Instance.stashListeners, this);
    }
    void OnDestroy()
    {
        AllListeners.Instance.Remove<IGameResultStatus>(AllListeners.Instance.gameResultListeners, this);
        AllListeners.Instance.Remove<IStash>(AllListeners.Instance.stashListeners, this);
    }
    /// <summary>
    /// Loads the decrypted JSON from GameResultData.txt into gameResultWrapper when the file
    /// exists, and otherwise keeps the current wrapper; only FileNotFoundException is caught, so
    /// decryption or parse errors propagate.
    /// </summary>
    public void clearSessionResultData()
    {
        try
        {
            if (System.IO.File.Exists(Application.persistentDataPath + "/GameResultData.txt"))
            {
                String playerData = System.IO.File.ReadAllText(Application.persistentDataPath + "/GameResultData.txt");
                string decrStr = EncryptionHandler.DecryptIt(playerData);
                gameResultWrapper = JsonUtility.FromJson<GameResultWrapper>(decrStr);
            }
        }
        catch (System.IO.FileNotFoundException)
        {
        }
    }
    /// <summary>
    /// Serializes all lists with JsonUtility, encrypts the text and overwrites the file;
    /// addItemToList calls this after every result.
    /// </summary>
    public void saveGameResultInFile()
    {
        String playerData = JsonUtility.ToJson(gameResultWrapper);
        string encryptStr = EncryptionHandler.EncryptIt(playerData);
        System.IO.File.WriteAllText(Application.persistentDataPath + "/GameResultData.txt", encryptStr);
    }

    // ALGORITHM

    public float getScorePerSecond()
    {
        return scorePerSecond;
    }
    public int getFinalScoreForAI()
    {
        return finalScoreForAI;
    }
    public int getAdjustmentFactor()
    {
        return adjustmentFactor;
    }
    /// <summary>
    /// Returns the raw rolled value; getAIball clamps only its own local copy to the ball-stat
    /// range.
    /// </summary>
    public int getAIballStatsB4Clamped()
    {
        return aiBallStats;

    }
    public int getRandomNumToGetAI()
    {
        return randNumToCalcAI;
    }
    public void setAIBallCalcDone(bool flag)
    {
        isAIBallStatsCalcDone = flag;
    }

    /// <summary>
    /// Maps the last played arena to the lowest bot score, for example arena 3 gives 25, and
    /// unlisted arenas fall back to 10. It also clamps stored user scores.
    /// </summary>
    int getMinExpectedScoreForBot()
    {
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        int minExpectedScoreForBot = 10;
        switch (lastPlayedArena)
        {
            case 0: minExpectedScoreForBot = 10; break;
            case 1: minExpectedScoreForBot = 15; break;
            case 2: minExpectedScoreForBot = 20; break;
            case 3: minExpectedScoreForBot = 25; break;
            case 4: minExpectedScoreForBot = 30; break;
            default: minExpectedScoreForBot = 10; break;
        }
        return minExpectedScoreForBot;
    }
    
    /// <summary>
    /// Upper clamp bound per arena, for example arena 4 gives 300, with a fallback of 120.
    /// </summary>
    int getMaxExpectedScoreForBot()
    {
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        int maxExpectedScoreForBot = 120;
        switch (lastPlayedArena)
        {
            case 0: maxExpectedScoreForBot = 120; break;
            case 1: maxExpectedScoreForBot = 140; break;
            case 2: maxExpectedScoreForBot = 160; break;
            case 3: maxExpectedScoreForBot = 200; break;
            case 4: maxExpectedScoreForBot = 300; break;
            default: maxExpectedScoreForBot = 120; break;
        }
        return maxExpectedScoreForBot;
    }

    /// <summary>
    /// Percentage of the base score that getExpectedScoreForBot_PrevLogic adds or subtracts, read
    /// from bot data indexed by the last played arena.
    /// </summary>
    int getFlowFactorBasedOnArena()
    {
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        int flowFactor = 25;

        UserResultFactor userResultFactor = UIManager.Instance.getBotData<UserResultFactor>(botDataRetType.userResultFactor, lastPlayedArena);
        flowFactor = userResultFactor.FlowFactor[lastPlayedArena];
        return flowFactor;
    }

    int getWinFactorBasedOnArena()
    {
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        int winFactor = 10;

        UserResultFactor userResultFactor = UIManager.Instance.getBotData<UserResultFactor>(botDataRetType.userResultFactor, lastPlayedArena);
        winFactor = userResultFactor.UserWinFactor[lastPlayedArena];
        return -winFactor;
    }
    int getBalanceFactorBasedOnArena()
    {
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        int balanceFactor = 0;
        UserResultFactor userResultFactor = UIManager.Instance.getBotData<UserResultFactor>(botDataRetType.userResultFactor, lastPlayedArena);
        balanceFactor = userResultFactor.BalanceFactor[lastPlayedArena];
        return balanceFactor;
    }
    int getLossFactorBasedOnArena()
    {
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        int lossFactor = 15;

        UserResultFactor userResultFactor = UIManager.Instance.getBotData<UserResultFactor>(botDataRetType.userResultFactor, lastPlayedArena);
        lossFactor = userResultFactor.UserLooseFactor[lastPlayedArena];
        return lossFactor;
    }

    /// <summary>
    /// With 0 matches, uses initial-score entry 0. With 1 match, uses entry 1 only if the oldest
    /// stored bot result was a user win (result 1); otherwise it stays at entry 0.
    /// </summary>
    private int getExpectedBotScoreforFirstFewMatches()
    {
        int noOfTotalMatches = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
        int botScore = UIManager.Instance.getBotData<int>(botDataRetType.scoreInitialMatches, 0);
        if (noOfTotalMatches == 0)
        {
            botScore = UIManager.Instance.getBotData<int>(botDataRetType.scoreInitialMatches, 0);
        }
        else if (noOfTotalMatches == 1)
        {
            if (gameResultWrapper.gameResultInfoBot != null && gameResultWrapper.gameResultInfoBot.Count > 0)
                if (gameResultWrapper.gameResultInfoBot[0].result == 1)
                    botScore = UIManager.Instance.getBotData<int>(botDataRetType.scoreInitialMatches, 1);
        }
        
        return botScore;
    }

    // THIS HAPPENS ONLY IF USER IS PLAYING BOT!!
    // CALLED AFTER GAME SCORE BOARD ANIMATION ENDS
    public void setPredefinedResultForFirstFewMatches()
    {
        // Below 2 total matches, nothing is set. At 2, the chance is TENTATIVE if the user lost
        // the two oldest stored bot matches, SURE_WIN otherwise, and untouched if fewer than two
        // are stored. At 3 it is SURE_LOSE, at 4 SURE_WIN, and after that lastBotWinChanceSaved.
        int noOfTotalMatches = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
        PlayerBotController playerBotController = ChallengeManager.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerBotController>();
        if (noOfTotalMatches >= 2)
        {
            switch (noOfTotalMatches)
            {
                case 2:
                    if (gameResultWrapper.gameResultInfoBot.Count >= 2)
                    {
                        if (gameResultWrapper.gameResultInfoBot[0].result == 0 && gameResultWrapper.gameResultInfoBot[1].result == 0)
                        {
                            playerBotController.setBotWinChance(BotWinChance.TENTATIVE);
                        }
                        else
                        {
                            playerBotController.setBotWinChance(BotWinChance.SURE_WIN);
                        }
                    }
                    break;
                case 3: 
                    playerBotController.setBotWinChance(BotWinChance.SURE_LOSE);
                    break;
                case 4:
                    playerBotController.setBotWinChance(BotWinChance.SURE_WIN);
                    break;
                default:
                    playerBotController.setBotWinChance(lastBotWinChanceSaved);
                    break;
            }
        }
    }
    /// <summary>
    /// Prefers the current arena's list and falls back to the all-results list when that arena has
    /// no entries.
    /// </summary>
    float getAverageScorePerSec()
    {
        List<GameResultWrapper.GameResultInfo> myGameResultInfo = gameResultWrapper.gameResultInfoAll;
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        if (gameResultWrapper.gameResultInfoArena[lastPlayedArena].arenaList.Count > 0)
        {
            myGameResultInfo = gameResultWrapper.gameResultInfoArena[lastPlayedArena].arenaList;
        }
        else
        {
            myGameResultInfo = gameResultWrapper.gameResultInfoAll;
        }
        int count = 0;
        if (myGameResultInfo.Count < NoOfGamesForAvgScore)
        {
            count = myGameResultInfo.Count;
        }
        else
        {
            count = NoOfGamesForAvgScore;
        }
        int totalScore = 0;
        float avgScore = 0;
        float accumulatedTimeOfGames = 0;
        // Walks backwards from the newest entry. Each entry adds its score and its own arena's
        // game time, so results from mixed arenas are weighted by real play time.
        for (int i = myGameResultInfo.Count; i > myGameResultInfo.Count - count; i-- )
        {
            totalScore += myGameResultInfo[i - 1].score;
            accumulatedTimeOfGames += com.quavovel.bball.util.GameConstants.ATW_GameTime[myGameResultInfo[i - 1].arena];
        }
        avgScore = totalScore / NoOfGamesForAvgScore;
        // totalScore is an int but the divisor is a float, so this is float division; for example,
        // scores 40 and 60 over two 60-second games give 100 / 120 ≈ 0.83.
        scorePerSecond = totalScore / accumulatedTimeOfGames;
        return scorePerSecond;
    }

    /// <summary>
    /// Counts results equal to 1 as wins and scales to a percentage; for example, 3 wins out of 5
    /// give 60. An empty list returns 0.
    /// </summary>
    float getWinPercentage(RivalType rivalType)
    {
        List<GameResultWrapper.GameResultInfo> myGameResultInfo = null;
        if (rivalType == RivalType.BOT)
        {
            myGameResultInfo = gameResultWrapper.gameResultInfoBot;
        }
        else
        {
            myGameResultInfo = gameResultWrapper.gameResultInfoReal;
        }
        int winCount = 0;
        foreach (var resultInfo in myGameResultInfo)
        {
            if (resultInfo.result == 1)
            {
                winCount += 1;
            }
        }
        float winPercentage = 0;
        if (myGameResultInfo.Count > 0)
        {
            winPercentage = winCount / (float)myGameResultInfo.Count * 100;
        }
        return winPercentage;
    }

    public string getAIball()
    {
        BallBasedAIAlgoData ballBasedAIAlgoData = UIManager.Instance.getBotData<BallBasedAIAlgoData>(botDataRetType.ballBasedData, 0);
        int AIBallStats = aiBallStats;
        // Clamps into the configured ball-stat range before any tier lookup.
        if (AIBallStats < ballBasedAIAlgoData.minBallStats)
        {
            AIBallStats = ballBasedAIAlgoData.minBallStats;
        }
        else if (AIBallStats > ballBasedAIAlgoData.maxBallStats)
        {
            AIBallStats = ballBasedAIAlgoData.maxBallStats;
        }

        int noOfTotalMatches = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
        // At exactly 2 or 4 total matches, the integer Random.Range upper bound is exclusive, so
        // 5, 6 or 7 is added after clamping.
        if (noOfTotalMatches == 2 || noOfTotalMatches == 4)
        {
            int addedSum = UnityEngine.Random.Range(5, 8);
            AIBallStats += addedSum;
        }

        string ball = string.Empty;
        List<int> ballTierPairs = new List<int>();
        List<int> ballLevelPairs = new List<int>();
        // For each ball type, only the first tier whose property Sum equals AIBallStats is kept
        // (break), stored as 1-based type and tier numbers.
        for (int i = 0; i < ItemsDataManager.Instance.ballDataClass.ReturnBallData<BallType[]>(ballDataRetType.ballTypeInfoArray, 0).Length; i++)
        {
            BallType ballType = BallArchitectureManager.Instance.getBallData(i);
            for (int j = 0; j < ballType.ballTier.Length; j++)
            {
                float ballStats = ballType.ballTier[j].ballPropertiesInfo.Sum;
                if (ballStats == AIBallStats)
                {
                    ballTierPairs.Add(i + 1);
                    ballLevelPairs.Add(j + 1);
                    break;
                }
            }
        }
        // With no matching tier, the level falls back to 0, which the check below raises to 2.
        if (ballLevelPairs.Count == 0)
        {
            ballLevelPairs.Add(0);
        }
        if (ballTierPairs.Count == 0)
        {
            ballTierPairs.Add(ballBasedAIAlgoData.minBallStats);
        }

        // One index reads both lists, so the chosen type and tier stay paired; the returned name
        // is "T" followed by the 1-based type number.
        int randombVal = UnityEngine.Random.Range(0, ballTierPairs.Count);
        int ballNum = ballTierPairs[randombVal];
        ball = "T" + ballNum;
        int ballLevel = ballLevelPairs[randombVal];
        RivalData.Instance.BL = ballLevel;
        if (ballLevel < 2)
        {
            RivalData.Instance.BL = 2;
        }
        setAIplayerLevel(AIBallStats);
        return ball;
    }

    /// <summary>
    /// Picks the rival player level from stats − 6 up to stats inclusive, for example 24 to 30 for
    /// stats 30, with a floor of 2.
    /// </summary>
    void setAIplayerLevel(int aiballStats)
    {
        RivalData.Instance.PL = UnityEngine.Random.Range(aiballStats - 6, aiballStats + 1);
        if (RivalData.Instance.PL < 2)
        {
            RivalData.Instance.PL = 2;
        }
    }

    /// <summary>
    /// Adds the selected ball's available accuracy, speed and streak and truncates the sum to int.
    /// </summary>
    int getUserBallStatsSum()
    {
        BallInfo ballInfo = EnvironmentManager.Instance.mZone.stashItemManager.getBallData(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId);
        int userBallStatsSum = (int)(ballInfo.availableAccuracy + ballInfo.availableSpeed + ballInfo.availableStreak);
        return userBallStatsSum;
    }

    /// <summary>
    /// Interpolates linearly between the arena's min and max target win percentage by where the
    /// user's ball stats sit in the ball-stat range, with no clamping. For example, min 40, max 60,
    /// range 10–50 and user stats 30 give 40 + 20·20/40 = 50.
    /// </summary>
    public int getUserWinPercentage()
    {
        BallBasedAIAlgoData ballBasedAIAlgoData = UIManager.Instance.getBotData<BallBasedAIAlgoData>(botDataRetType.ballBasedData, 0);
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        int userBallStatsSum = getUserBallStatsSum();
        float targetWinPerc = ballBasedAIAlgoData.targetWinPercMin[lastPlayedArena] + (ballBasedAIAlgoData.targetWinPercMax[lastPlayedArena] - ballBasedAIAlgoData.targetWinPercMin[lastPlayedArena]) * (userBallStatsSum - ballBasedAIAlgoData.minBallStats) / (ballBasedAIAlgoData.maxBallStats - ballBasedAIAlgoData.minBallStats);
        return (int)targetWinPerc;
    }
        
    /// <summary>
    /// Rolls 1–100 once per reset. A roll below the target win percentage puts the AI between user
    /// − rangeFactor and user; any other roll puts it between user + 1 and user + rangeFactor. With
    /// a target of 50, rolls 1–49 (49%) give an AI at or below the user.
    /// </summary>
    private void calculateAIBallStats()
    {
        if (isAIBallStatsCalcDone)
        {
            return;
        }
        BallBasedAIAlgoData ballBasedAIAlgoData = UIManager.Instance.getBotData<BallBasedAIAlgoData>(botDataRetType.ballBasedData, 0);
        int randNum = UnityEngine.Random.Range(1, 101);
        randNumToCalcAI = randNum;
        int targetWinPerc = getUserWinPercentage();
        int userBallStatsSum = getUserBallStatsSum();
        int minExpectedBallStatSum, maxExpectedBallStatSum;

        if (randNum < targetWinPerc) // then the AI's net Ball stat should be less than user's
        {
            minExpectedBallStatSum = userBallStatsSum - ballBasedAIAlgoData.rangeFactor;
            maxExpectedBallStatSum = userBallStatsSum;
        }
        else  // AI's net Ball stat should be more than user's
        {
            minExpectedBallStatSum = userBallStatsSum + 1;
            maxExpectedBallStatSum = userBallStatsSum + ballBasedAIAlgoData.rangeFactor;
        }

        aiBallStats = UnityEngine.Random.Range(minExpectedBallStatSum, maxExpectedBallStatSum + 1);
        setAIBallCalcDone(true);
        //AI ball calculations ends here
    }

    /// <summary>
    /// Match count picks the method: 0–1 matches use the fixed initial scores, 2–4 use the
    /// flow-factor logic, and 5 or more use the ball-stat comparison below.
    /// </summary>
    public int getExpectedScoreForBot(float totalGameTime)
    {
        int noOfTotalMatches = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
        if (noOfTotalMatches <= 1)
        {
            int botScore = getExpectedBotScoreforFirstFewMatches();
            return botScore;
        }
        if (noOfTotalMatches < 5)
        {
            int botScore = getExpectedScoreForBot_PrevLogic(totalGameTime);
            return botScore;
        }

        BallBasedAIAlgoData ballBasedAIAlgoData = UIManager.Instance.getBotData<BallBasedAIAlgoData>(botDataRetType.ballBasedData, 0);
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        int userBallStatsSum = getUserBallStatsSum();
        
        float avgScorePerSec = getAverageScorePerSec();
        int totalGamePlayScore = (int)(avgScorePerSec * totalGameTime);
        calculateAIBallStats();
        // Integer math scales the base score by the stat gap. For example, base 60, gap 3 and
        // ballFactor 2 give 3·120/100 = 3, so the score is 63 before the arena clamp.
        adjustmentFactor = ((aiBallStats - userBallStatsSum) * (ballBasedAIAlgoData.ballFactor[lastPlayedArena] * totalGamePlayScore) / 100);
        finalScoreForAI = totalGamePlayScore + adjustmentFactor;
        finalScoreForAI = Mathf.Clamp(finalScoreForAI, getMinExpectedScoreForBot(), getMaxExpectedScoreForBot());

        return finalScoreForAI;
    }

    /// <summary>
    /// The maximum possible score is the arena game time times the max score per second, truncated.
    /// The delay grows with the gap below it: max 100, final 80 and factor 0.5 give 20·0.5/10 = 1.
    /// A final score above the max gives no delay.
    /// </summary>
    public float getTotalShotDelay()
    {
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        float maxScorePerSec = UIManager.Instance.getBotData<float>(botDataRetType.maxScore, lastPlayedArena);
        float maxPossibleScore = com.quavovel.bball.util.GameConstants.ATW_GameTime[lastPlayedArena] * maxScorePerSec;
        int maxPossibleScoreInt = (int)maxPossibleScore;
        float shotDelayFactor = UIManager.Instance.getBotData<float>(botDataRetType.shotDelayFactor, 0);
        float shotDelay = (maxPossibleScoreInt - getFinalScoreForAI()) * shotDelayFactor / 10;
        if (getFinalScoreForAI() > maxPossibleScoreInt)
        {
            shotDelay = 0;
        }
        return shotDelay;
    }

    /// <summary>
    /// Computes 100 minus the shortfall from the maximum, weighted 1.5× as a percentage. For max
    /// 100, final 80 gives 70, while final 40 gives 10, which is raised to 20. A final score above
    /// the max gives 100.
    /// </summary>
    public int getScorePercent()
    {
        int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        float maxScorePerSec = UIManager.Instance.getBotData<float>(botDataRetType.maxScore, lastPlayedArena);
        float maxPossibleScore = com.quavovel.bball.util.GameConstants.ATW_GameTime[lastPlayedArena] * maxScorePerSec;
        int maxPossibleScoreInt = (int)maxPossibleScore;
        int scoreAtAction = getFinalScoreForAI();
        float percentageFactor = 100 / (float)maxPossibleScoreInt;
        float revese = 1.5f;
        percentageFactor = percentageFactor * revese;
        int decrScore = maxPossibleScoreInt - scoreAtAction;
        float scorePercent = decrScore * percentageFactor;
        scorePercent = 100 - scorePercent;
        if (scorePercent < 20)
        {
            scorePercent = 20;
        }
        if (getFinalScoreForAI() > maxPossibleScoreInt)
        {
            scorePercent = 100;
        }
        return (int)scorePercent;
    }

    /// <summary>
    /// Applies lastBotWinChanceSaved to the bot before scoring. The flow amount,
    /// base·flowFactor/100, is added for SURE_WIN, subtracted for SURE_LOSE and dropped otherwise;
    /// for example, base 60 and factor 25 give 75 or 45.
    /// </summary>
    public int getExpectedScoreForBot_PrevLogic(float totalGameTime)
    {
        int noOfTotalMatches = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
        if (noOfTotalMatches <= 1)
        {
            int botScore = getExpectedBotScoreforFirstFewMatches();
            return botScore;
        }
        PlayerBotController playerBotController = ChallengeManager.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerBotController>();
        playerBotController.setBotWinChance(lastBotWinChanceSaved);
        float avgScorePerSec = getAverageScorePerSec();
        int totalGamePlayScore = (int)(avgScorePerSec * totalGameTime);
        int flowFactor = (totalGamePlayScore * getFlowFactorBasedOnArena()) / 100;
        int winFactor = 0;
        if (lastBotWinChanceSaved == BotWinChance.SURE_WIN)
        {
            
        }
        else if (lastBotWinChanceSaved == BotWinChance.SURE_LOSE)
        {
            flowFactor = -flowFactor;
        }
        else
        {
            flowFactor = 0;
        }
        int factorForArena = 0;
        // getExpectedScoreForBot sends only 2–4 matches here, so the balance factor applies only
        // when this is called directly with 5 or more matches.
        if (noOfTotalMatches >= 5)
        {
            factorForArena = getBalanceFactorBasedOnArena();
        }
        finalScoreForAI = totalGamePlayScore + winFactor + factorForArena + flowFactor;
        finalScoreForAI = Mathf.Clamp(finalScoreForAI, getMinExpectedScoreForBot(), getMaxExpectedScoreForBot());
        return finalScoreForAI;
    }

    /// <summary>
    /// The checks run in priority order, each returning early: loss streak, then pending forced
    /// losses, then the tentative window, then real-player results, then bot results. The +1 on the
    /// match counts covers the current match, because addItemToList decrements once after it.
    /// </summary>
    public void checkConditionsForNextMatchResult()
    {
        PlayerBotController playerBotController = ChallengeManager.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerBotController>();
        float realResultWinPerc = getWinPercentage(RivalType.REAL);
        float botResultWinPerc = getWinPercentage(RivalType.BOT);
        UserResultThreshold userResultThreshold = UIManager.Instance.getBotData<UserResultThreshold>(botDataRetType.userResultThreshold, 0);
        float realResultsLossThreshold = userResultThreshold.lossThresholdWithReal;
        float realResultsWinThreshold = userResultThreshold.winThresholdWithReal;
        float botResultsLossThreshold = userResultThreshold.lossThresholdWithBot;
        float botResultsLossHighThreshold = userResultThreshold.lossHighThresholdWithBot;
        float botResultsWinThreshold = userResultThreshold.winThresholdWithBot;
        UserTentativeMatchInfo userTentativeMatchInfo = UIManager.Instance.getBotData<UserTentativeMatchInfo>(botDataRetType.userTentativeMatchInfo, 0);

        if (userLossStreak >= userLossStreakThreshold)
        {
            playerBotController.setBotWinChance(BotWinChance.SURE_LOSE);
            return;
        }
        if (lossInNextMatchesCount > 0)
        {
            playerBotController.setBotWinChance(BotWinChance.SURE_WIN);
            return;
        }
        if (tentativeInNextMatchesCount > 0)
        {
            playerBotController.setBotWinChance(BotWinChance.TENTATIVE);
            return;
        }
        // Real-player rules apply only after 5 stored real results. Their tentative outcome does
        // not return, so the bot-result check below can still override it.
        if (gameResultWrapper.gameResultInfoReal.Count >= 5) // user has played minimum 5 matches with a real player
        {
            if (realResultWinPerc >= realResultsLossThreshold) // user is doing well with real player
            {
                // From here on, bot results are stored as real results until the user loses a
                // match, which clears this flag.
                shouldAddBotWinInRealData = true;
                playerBotController.setBotWinChance(BotWinChance.SURE_WIN);
                tentativeInNextMatchesCount = userTentativeMatchInfo.MatchCountAgainstReal + 1;
                return;
            }
            else if (realResultWinPerc < realResultsWinThreshold)// user is not doing well with real player
            {
                shouldAddBotLossInRealData = true;
                playerBotController.setBotWinChance(BotWinChance.SURE_LOSE);
                tentativeInNextMatchesCount = userTentativeMatchInfo.MatchCountAgainstReal + 1;
                return;
            }
            else
            {
                // do bot calculations - tentative condition
                playerBotController.setBotWinChance(BotWinChance.TENTATIVE);
            }
        }

        if (gameResultWrapper.gameResultInfoBot.Count >= 2) // user played minimum 2 matches with a bot
        {
            if (botResultWinPerc >= botResultsLossThreshold)// user is doing well with bot
            {
                playerBotController.setBotWinChance(BotWinChance.SURE_WIN);
                tentativeInNextMatchesCount = userTentativeMatchInfo.MatchCountAgainstBot + 1;
                // The pending-loss count outranks the tentative window in later calls until the
                // user has lost twice.
                if (botResultWinPerc >= botResultsLossHighThreshold)// user is doing really well with bot
                {
                    lossInNextMatchesCount = 2;
                }
            }
            else
            {
                if (botResultWinPerc < botResultsWinThreshold) // user is not doing well with bot
                {
                    playerBotController.setBotWinChance(BotWinChance.SURE_LOSE);
                    tentativeInNextMatchesCount = userTentativeMatchInfo.MatchCountAgainstReal + 1;
                }
                else
                {
                    // do bot calculations - tentative condition
                    playerBotController.setBotWinChance(BotWinChance.TENTATIVE);
                }
            }
        }
    }

    /// <summary>
    /// The bot list is used only in a bot game with neither reroute flag set. Every result also
    /// goes into the all-results list and its arena's list.
    /// </summary>
    private void addItemToList(GameResultWrapper.GameResultInfo item)
    {
        List<GameResultWrapper.GameResultInfo> myGameResultInfo;
        if (BManager<GameManager>.Instance.gameType == GameType.BOT && !shouldAddBotLossInRealData && !shouldAddBotWinInRealData)
        {
            myGameResultInfo = gameResultWrapper.gameResultInfoBot;
        }
        else
        {
            myGameResultInfo = gameResultWrapper.gameResultInfoReal;
        }
        myGameResultInfo.Add(item);
        gameResultWrapper.gameResultInfoAll.Add(item);
        gameResultWrapper.gameResultInfoArena[item.arena].arenaList.Add(item);
        // A single RemoveAt is enough because each call adds exactly one item per list.
        if (myGameResultInfo.Count > listMaxSize)
        {
            myGameResultInfo.RemoveAt(0);
        }
        if (gameResultWrapper.gameResultInfoAll.Count > listMaxSize)
        {
            gameResultWrapper.gameResultInfoAll.RemoveAt(0);
        }
        if (gameResultWrapper.gameResultInfoArena[item.arena].arenaList.Count > arenaListMaxSize)
        {
            gameResultWrapper.gameResultInfoArena[item.arena].arenaList.RemoveAt(0);
        }
        // A reroute flag ends on the first result of its expected kind: the loss flag on a user
        // win, the win flag on a user loss.
        if (item.result == 1 && shouldAddBotLossInRealData)
        {
            shouldAddBotLossInRealData = false;
        }
        else if (item.result == 0 && shouldAddBotWinInRealData)
        {
            shouldAddBotWinInRealData = false;
        }
        int noOfTotalMatches = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
        BotWinChance prevBotWinChance = lastBotWinChanceSaved;
        // From 5 matches on, a result matching the previous forced outcome cancels the tentative
        // window: a user win after SURE_WIN with no pending losses, or a user loss after SURE_LOSE
        // below the streak threshold.
        if (noOfTotalMatches >= 5)
        {
            if (prevBotWinChance == BotWinChance.SURE_WIN)
            {
                if (item.result == 1 && lossInNextMatchesCount <= 0)
                {
                    tentativeInNextMatchesCount = 0;
                }
            }
            else if (prevBotWinChance == BotWinChance.SURE_LOSE)
            {
                if (item.result == 0 && userLossStreak < userLossStreakThreshold)
                {
                    tentativeInNextMatchesCount = 0;
                }
            }
        }

        if (lossInNextMatchesCount > 0)
        {
            if (item.result == 0)
            {
                lossInNextMatchesCount--;
            }
        }
        // Pending losses or a full loss streak pause this countdown, so the tentative window
        // resumes after those forced states end.
        if (tentativeInNextMatchesCount > 0 && lossInNextMatchesCount <= 0 && userLossStreak < userLossStreakThreshold)
        {
            tentativeInNextMatchesCount--;
        }

        saveGameResultInFile();
    }

    /// <summary>
    /// The streak is reset before recording, because addItemToList reads userLossStreak for its
    /// counter updates.
    /// </summary>
    public void OnUserWin(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
    {
        userLossStreak = 0;
        GameResultWrapper.GameResultInfo gameResult = new GameResultWrapper.GameResultInfo(1);
        addItemToList(gameResult);
    }

    /// <summary>
    /// The increment comes before recording, so addItemToList already sees the streak including
    /// this loss.
    /// </summary>
    public void OnUserLoose(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
    {
        userLossStreak++;
        GameResultWrapper.GameResultInfo gameResult = new GameResultWrapper.GameResultInfo(0);
        addItemToList(gameResult);
    }

    public bool OnUserDraw()
    {
        return false;
    }

    public void openLocker(bool status)
    {

    }

    public void upgradeBall(int ballID, int upgradeCost, UnityAction<bool> action)
    {    
        if (!CurrencyManager.Instance.isCurrencySufficientForPurchase(CurrencyType.SOFT, upgradeCost))
        {
            return;
        }
    }

    public void selectPlayer(Texture texture, int id)
    {

    }

    public void openMiniGame()
    {

    }

    public void showItem(GearItemType type)
    {

    }

    public void showBags(string bagString, int slotIndex = -1)
    {

    }

    public void showBalls()
    {

    }
    public void showGear()
    {

    }
    public void showPlayer()
    {

    }

    public void selectedItem(Texture texture, GearItemType type)
    {

    }

    /// <summary>
    /// Every list is JsonUtility-serialized. The constructor creates one arena list per configured
    /// arena, so gameResultInfoArena[arena] indexing works for fresh data.
    /// </summary>
    [System.Serializable]
    public class GameResultWrapper
    {
        public List<GameResultInfo> gameResultInfoBot;
        public List<GameResultInfo> gameResultInfoReal;
        public List<GameResultInfo> gameResultInfoAll;
        public List<ArenaListWrapper> gameResultInfoArena;

        public GameResultWrapper()
        {
            gameResultInfoBot = new List<GameResultInfo>();
            gameResultInfoReal = new List<GameResultInfo>();
            gameResultInfoAll = new List<GameResultInfo>();
            gameResultInfoArena = new List<ArenaListWrapper>();
            int arenaCount = UIManager.Instance.getArenaData<int>(arenaDataRetType.arenaCount, -1);
            for (int i = 0; i < arenaCount; i++)
            {
                gameResultInfoArena.Add(new ArenaListWrapper());
            }
        }

        [System.Serializable]
        public class ArenaListWrapper
        {
            public List<GameResultInfo> arenaList;

            public ArenaListWrapper()
            {
                arenaList = new List<GameResultInfo>();
            }
        }

        [System.Serializable]
        public class GameResultInfo
        {
            public int arena;
            public string ball;
            public int result;
            public int score;

            /// <summary>
            /// Snapshots the current arena, selected ball id, result (1 for a win, 0 for a loss)
            /// and user score. The score is clamped to the bot range for that arena, so a score of
            /// 5 in arena 0 is stored as 10.
            /// </summary>
            public GameResultInfo(int gameResult)
            {
                arena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
                ball = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId;
                result = gameResult;
                score = Singleton<ScoreManager>.Instance.scoreInfoUser.score;
                score = Mathf.Clamp(score, Singleton<GameResultDataManager>.Instance.getMinExpectedScoreForBot(), Singleton<GameResultDataManager>.Instance.getMaxExpectedScoreForBot());
            }
        }
    }
}
