/*
 * PlayerBotController executes the shot and movement actions of a bot player during a match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.area;
using com.quavovel.bball.play.controller;
using com.quavovel.bball.api;
using com.quavovel.bball.util;

/// <summary>
/// Drives an AI opponent by working through a list of BotAction entries in a coroutine. Shots go
/// through BAvatarInputController, movements go through PlayerAnimatorController, and the coroutine
/// waits each entry's delay before the next one. The list comes from a recorded session loaded as
/// JSON (from a file or the server), from the create builders, or, in bot games, grows by one
/// generated shot each time it runs out. setupAiWithScore and getTotalShotsBasedOnGameTime set a
/// score target and a shot budget; at each checkpoint the rival's real score is compared with the
/// target so far, which sets the hit chance and the shot delay and may make the bot leave the
/// match. A human's shots and their timestamps can be turned into a replayable list and saved.
/// </summary>
public class PlayerBotController : MonoBehaviour
{
    private PlayerInputControllerAi playerInputControllerAi;
    private BAvatarInputController inputController;
    private PlayerAnimatorController playerAnimatorController;

    /// <summary>
    /// Actions played in order by performActionsInList; bot games keep appending generated shots to
    /// it, so it only grows during a match.
    /// </summary>
    private List<BotAction> currentActionList;
    /// <summary>
    /// Time.time stamps taken by addTimeOfAction, one per recorded action, in the same order as
    /// currentActionList; cleared whenever a new list is set so the indexes keep matching.
    /// </summary>
    private List<float> timeOfAction = new List<float>();

    /// <summary>
    /// Index of the next action to run; reset to 0 by stopAi and at the start of each run.
    /// </summary>
    private int currentActionIndex;

    /// <summary>
    /// Set once a server or file list has been applied; loadActionList ignores further lists until
    /// it is reset to false.
    /// </summary>
    private bool actionListReceived;
    /// <summary>
    /// When false, the inner playback loop stops taking actions and the coroutine idles one frame
    /// at a time until it is set back to true.
    /// </summary>
    private bool actionAllowed = true;

    private float shotSuccessPercent = 50f;         // Chance that the next generated shot scores
    /// <summary>
    /// Total score the bot aims for by the end of the match (after a draw, this total includes the
    /// score already made).
    /// </summary>
    private int expectedScore;

    // For dynamically calculating shot success percent
    private float scoreReqCurrentCheckpoint;        // Score required to win at current shot checkpoint (used to calculate the score reqd at given checkpoint)
    private int shotCheckpoint = 1;        // After these many shots, shots to score ratio is calculated
    /// <summary>
    /// Shots taken since the last checkpoint; compared with shotCheckpoint and reset to 0 once a
    /// checkpoint has been evaluated.
    /// </summary>
    private int shotCounter;                    // Total shots performed by AI

    // For handling draw matches
    private bool isMatchDrawn;

    // For dynamically calculating and adjusting delay between shots
    private float delayAfterShot = 0f;
    /// <summary>
    /// Wait after each generated shot before the next action; applied by
    /// addShotsToCurrentActionList.
    /// </summary>
    private float shotCoolDownTime = 2.5f;                  // approx 2.0 secs animation + 0.5 secs release ball
    /// <summary>
    /// True while a high-score match runs with no extra delay between shots; when it is false in a
    /// high-score match, the success rate is held at 50.
    /// </summary>
    private bool isSuperModeOn;
    /// <summary>
    /// Set by checkHighScoreMatch when expectedScore reaches the arena's maximum score.
    /// </summary>
    private bool isHighScoreMatch;
    private float waitTimeOffset = 0.5f;                    // To avoid bot game end before time

    private BotWinChance botWinChance = BotWinChance.TENTATIVE;

    // Based on match timer
    private int totalShotsBasedOnTime = 5;
    /// <summary>
    /// Percent threshold used with a 1 to 100 roll: rolls above it push a scoring shot 0.083 back
    /// on Z, and rolls at or below it pick a bank shot when bank shots are open.
    /// </summary>
    private int scorePercentAI = 50;                    // % of time successful shots by AI

    /// <summary>
    /// Lead in points the bot must have after half time in a high-score match before it slows to
    /// one second between shots.
    /// </summary>
    private int aiRelaxScoreThreshold = 10;

    public enum BotActionType
    {
        MOVEMENT,
        SHOT,
    };

    /// <summary>
    /// Serializable so JsonUtility writes the public fields of each action inside
    /// ActionListWrapper; only public fields survive a save and load.
    /// </summary>
    [System.Serializable]
    public class BotAction
    {
        /// <summary>
        /// The field initializers apply to every constructor, so constructors that do not set a
        /// field keep these values; the parameterless constructor then replaces the 0.03 wait with
        /// 3.
        /// </summary>
        public BotActionType botActionType = BotActionType.SHOT;
        /// <summary>
        /// Seconds performActionsInList waits after this action; values under 1.5 are raised to 2
        /// when the action is played.
        /// </summary>
        public float waitTimeForNextAction = 0.03f;
        public float shotForce = -8f;      // 8 is assume max force with which you can shoot the ball
        public float shotAngle = 0f;        // between 0 to 360
        public ShotOutcome shotOutcome;
        public Vector3 targetPosition = Vector3.zero;

        /// <summary>
        /// Shot target and power passed to performShootAction; constructors other than the
        /// ShootInfo one keep this fresh default instance.
        /// </summary>
        public ShootInfo shootInfo = new ShootInfo();

        public BotAction()
        {
            botActionType = BotActionType.SHOT;
            waitTimeForNextAction = 3f;
            shotForce = -8f;
            shotAngle = 0f;
            shotOutcome = ShotOutcome.NORMAL;
            targetPosition = Vector3.zero;
        }

        /// <summary>
        /// Constructor used by every builder and recorder that passes a ShootInfo; shotForce,
        /// shotAngle and shotOutcome keep their initializer values.
        /// </summary>
        public BotAction(ShootInfo shootInfo, float waitTimeForNextAction)
        {
            botActionType = BotActionType.SHOT;
            targetPosition = Vector3.zero;
            this.shootInfo = shootInfo;
            this.waitTimeForNextAction = waitTimeForNextAction;
        }

        public BotAction(BotActionType botActionType, Vector3 actionPosition, float waitTimeForNextAction)
        {
            this.botActionType = botActionType;
            this.targetPosition = actionPosition;
            shotForce = -8f;
            shotAngle = 0f;
            this.waitTimeForNextAction = waitTimeForNextAction;
        }

        public BotAction(float force, float angle, float waitTimeForNextAction)
        {
            botActionType = BotActionType.SHOT;
            targetPosition = Vector3.zero;
            shotForce = force;
            shotAngle = angle;
            shotOutcome = ShotOutcome.NORMAL;
            this.waitTimeForNextAction = waitTimeForNextAction;
        }

        public BotAction(ShotOutcome shotOutcome)
        {
            botActionType = BotActionType.SHOT;
            targetPosition = Vector3.zero;
            shotForce = -8f;
            shotAngle = 0f;
            this.shotOutcome = shotOutcome;
            this.waitTimeForNextAction = 3f;
        }

        public BotAction(ShotOutcome shotOutcome, float waitTimeForNextAction)
        {
            botActionType = BotActionType.SHOT;
            targetPosition = Vector3.zero;
            shotForce = -8f;
            shotAngle = 0f;
            this.shotOutcome = shotOutcome;
            this.waitTimeForNextAction = waitTimeForNextAction;
        }

        public BotAction(Vector3 position, float waitTime)
        {
            botActionType = BotActionType.MOVEMENT;
            targetPosition = position;
            shotForce = -8f;
            shotAngle = 0f;
            shotOutcome = ShotOutcome.NORMAL;
            waitTimeForNextAction = waitTime;
        }
    }

    /// <summary>
    /// Top-level JSON shape for saved and loaded lists; elo and uid are copied into RivalData when
    /// a list is loaded.
    /// </summary>
    [System.Serializable]
    public class ActionListWrapper
    {
        public List<BotAction> botActionList;
        public int elo;
        public string uid;

        public ActionListWrapper(List<BotAction> botActionList)
        {
            this.botActionList = botActionList;
        }

        public ActionListWrapper(List<BotAction> botActionList, int eloRating, string UID)
        {
            this.botActionList = botActionList;
            elo = eloRating;
            uid = UID;
        }
    }

    /// <summary>
    /// Number of checkpoints evaluated this match; starts at -1 so that the first
    /// calculateScorePerShotCheckpoint call brings it to 0.
    /// </summary>
    private int totalShotCounter = -1;

    // Use this for initialization
    void Awake()
    {
        inputController = GetComponent<BAvatarInputController>();
        playerInputControllerAi = GetComponent<PlayerInputControllerAi>();
        playerAnimatorController = GetComponent<PlayerAnimatorController>();
    }

   

    public void startAi(float delayTime)
    {
        // Stops any earlier playback first so two loops never advance the same index; without a
        // list set, the AI stays idle.
        StopAllCoroutines();
        if (currentActionList != null)
            StartCoroutine(performActionsInList(delayTime));
    }

    public void stopAi()
    {
        // Also halts a pending delay inside performActionsInList, so no more actions run until
        // startAi is called again.
        StopAllCoroutines();
        currentActionIndex = 0;
    }

    private IEnumerator performActionsInList(float startDelayTime)
    {
        // Wait for start time, Initially when game starts we need to provide a delay time
        currentActionIndex = 0;
        // The index is reset before the start delay, so a restarted run always begins from the
        // first action.
        yield return new WaitForSeconds(startDelayTime);

        // Wait for bot only action
        if (GameManager.Instance.getGameType() == GameType.BOT && currentActionList.Count > 0)
        {
            // The last entry's wait is used as the lead-in before the first action, because
            // createListWithCorrectWaitTimes stores the time from match start to the first
            // recorded shot there.
            float timeBeforeFirstAction = currentActionList[currentActionList.Count - 1].waitTimeForNextAction;
            yield return new WaitForSeconds(timeBeforeFirstAction);
        }

        // Loops until stopped: first extends the list when it has run out, then plays every
        // pending action.
        while (true)
        {
            // This will ensure that actions will keep repeating itself until the game ends
            if (currentActionIndex >= currentActionList.Count)
            {
                // Once all actions are completed, generate random shots by bot
                allActionCompleted = true;

                // Calculate shots
                if (GameManager.Instance.getGameType() == GameType.BOT)
                {
                    // Runs once every shotCheckpoint shots, and only when a score target exists;
                    // lists replayed from a recording have expectedScore 0 and stay out of this
                    // tuning.
                    if (shotCounter == shotCheckpoint && expectedScore > 0)
                    {
                        // Calculate shotsRatio for further logic
                        calculateScorePerShotCheckpoint();
                        shotCounter = 0;
                    }
                    // Appends a single shot whose hit chance is the current shotSuccessPercent;
                    // the inner loop below plays it after the delay.
                    addShotsToCurrentActionList(1, shotSuccessPercent);

                    float timeVariance = UnityEngine.Random.Range(0f, 0.5f);
                    timeVariance = delayAfterShot;
                    // delayAfterShot is set by getTotalShotsBasedOnGameTime and changed by
                    // handleShotsDynamically, for example 0 in super mode or 5 to 10 seconds after
                    // a skipped quit.
                    yield return new WaitForSeconds(timeVariance);
                }

            }
            else
                allActionCompleted = false;

            // In non-bot games, once the list is used up this loop does nothing and the outer loop
            // yields each frame until new actions are added.
            while (currentActionIndex < currentActionList.Count && actionAllowed)
            {
                var currentAction = currentActionList[currentActionIndex];
                switch (currentAction.botActionType)
                {
                    case BotActionType.SHOT:
                        // Cleared before every shot is fired.
                        ScoreManager.Instance.isRivalScoreReceived = false;
                        // Counts toward the next checkpoint in the outer loop.
                        shotCounter++;
                        inputController.performShootAction(currentAction.shootInfo);
                        break;
                    case BotActionType.MOVEMENT:
                        // Starts a run toward the target with an empty completion callback; the
                        // coroutine does not wait for it to finish, only for the action's wait
                        // time.
                        playerAnimatorController.autoRun(currentAction.targetPosition, delegate() { });
                        break;
                    default:
                        break;

                }

                currentActionIndex++;
                // Shortens nothing: waits under 1.5 s, including the 0 given to multiplayer and
                // final entries, become 2 s and are written back into the stored action.
                if (currentActionIndex > 0 && currentAction.waitTimeForNextAction<1.5f)
                {
                    currentAction.waitTimeForNextAction = 2.0f;
                }
                yield return new WaitForSeconds(currentAction.waitTimeForNextAction);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Appends a shot built from force and angle with a 2 second wait.
    /// </summary>
    public void addActionToList(float force, float angle)
    {
        currentActionList.Add(new BotAction(force, angle, 2f));
    }

    public void addActionToList(ShootInfo shootInfo)
    {
        currentActionList.Add(new BotAction(shootInfo, 2f));
    }

    /// <summary>
    /// Wait is 0 here because createListWithCorrectWaitTimes later replaces it with the measured
    /// gap from timeOfAction.
    /// </summary>
    public void addMultiplayerActionToList(ShootInfo shootInfo)
    {
        currentActionList.Add(new BotAction(shootInfo, 0f));
    }

    /// <summary>
    /// Seconds from gameplay start to the first recorded action; stored as the last entry's wait by
    /// createListWithCorrectWaitTimes.
    /// </summary>
    private float waitTimeBeforeFirstAction;

    /// <summary>
    /// Call once per recorded action, in the same order as the actions are added. The first call
    /// also measures the lead-in from gamePlayStartTime, for example 3.2 s if the first shot comes
    /// 3.2 s after start.
    /// </summary>
    public void addTimeOfAction()
    {
        if (timeOfAction.Count == 0)
            waitTimeBeforeFirstAction = Time.time - ScoreManager.Instance.scoreRuleManager.gamePlayStartTime;

        timeOfAction.Add(Time.time);
    }

    public void clearTimeOfAction()
    {
        timeOfAction.Clear();
    }

    public void setAiActionList(List<BotAction> botActionList)
    {
        timeOfAction.Clear();
        // Keeps the reference, so later appends by addShotsToCurrentActionList also change the
        // caller's list.
        this.currentActionList = botActionList;
    }

    int randomSec;

    bool noReasonQuitChecked;
    bool shouldNoReasonQuit;
    float savedDelayBetweenShots;

    /// <summary>
    /// Public flag set true when playback has reached the end of the list and false while actions
    /// remain.
    /// </summary>
    public bool allActionCompleted = false;

    public void setAiActionList()
    {
        // Starts a fresh empty list and resets the checkpoint count so the next match's first
        // checkpoint is numbered 0.
        totalShotCounter = -1;
        setAiActionList(new List<BotAction>());
    }

    public void setActionListReceivedBool(bool value)
    {
        this.actionListReceived = value;
    }

    public bool getActionListReceivedBool()
    {
        return this.actionListReceived;
    }

    public void setShotSuccessPercent(float value)
    {
        shotSuccessPercent = value;
    }

    public void setExpectedScore(int value)
    {
        expectedScore = value;
    }

    public void setTotalShots(int value)
    {
        totalShotsBasedOnTime = value;
    }

    public void setShotCoolDown(float value)
    {
        shotCoolDownTime = value;
    }

    public void setBotWinChance(BotWinChance value)
    {
        // Also records the value in GameResultDataManager as the last saved win chance.
        GameResultDataManager.Instance.lastBotWinChanceSaved = value;
        botWinChance = value;
    }

    public BotWinChance getBotWinChance()
    {
        return botWinChance;
    }

    public void setActionAllowedBool(bool value)
    {
        actionAllowed = value;
    }

    /// <summary>
    /// Gives each action the gap to the next timestamp, and gives the last action (or any action
    /// without a later stamp) the lead-in time. Example: start at 0 with stamps 3, 5 and 9 gives
    /// waits 2, 4 and 3, and performActionsInList reads that final 3 as the delay before the first
    /// shot. The BotAction objects are changed in place, not copied.
    /// </summary>
    private List<BotAction> createListWithCorrectWaitTimes(List<BotAction> actionList)
    {
        List<BotAction> convertedList = new List<BotAction>();
        for (int i = 0; i < actionList.Count; i++)
        {
            BotAction tempAction = actionList[i];
            float action_wait_time = 0f;
            if (i + 1 < timeOfAction.Count)
                action_wait_time = timeOfAction[i + 1] - timeOfAction[i];
            else
                action_wait_time = waitTimeBeforeFirstAction;

            tempAction.waitTimeForNextAction = action_wait_time;
            convertedList.Add(tempAction);
        }

        return convertedList;
    }

    public void saveActionList(List<BotAction> listToSave)
    {
        saveActionListToServer(listToSave);
    }

    /*
     * Generates a random hexadecimal id for a saved bot.
     */
    private string generateBotRandomUID()
    {
        // A new generator is seeded on each call; Next(100, 100000) gives 100 to 99999, formatted
        // as uppercase hex, so 255 becomes FF.
        System.Random r = new System.Random();
        int randomInt = r.Next(100, 100000);
        string randomString = randomInt.ToString("X");
        return randomString;
    }
    public void saveActionListToServer(List<BotAction> listToSave)
    {
        string uid = generateBotRandomUID();
        // Tags the list with the player's current Elo so it can later be served as a rival of
        // similar rating.
        ActionListWrapper wrapper = new ActionListWrapper(listToSave, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.EloRating, uid);
        string json = JsonUtility.ToJson(wrapper);
        string actionListJson = json.ToString();
        // The server result is ignored; the callback is empty.
        DashboardManager.Instance.SaveBotData(new BotDataInfo(actionListJson), delegate (string result)
        {
        });
    }

    public void saveMultiplayerActionList()
    {

        // Only lists from matches with a high enough score are uploaded, so short or weak sessions
        // are never saved.
        if (checkIfValidList())
        {
            // Timing is converted from the recorded stamps just before the upload, so the saved
            // list replays at the player's own pace.
            saveActionList(createListWithCorrectWaitTimes(this.currentActionList));
        }
    }

    /*
     * A list saved by the player should be valid. Checks are implemented to prevent the user from spamming the server.
     */
    private bool checkIfValidList()
    {
        int elo = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
        int score = ScoreManager.Instance.scoreInfoUser.score;
        // Thresholds by Elo: up to 500 needs 20 points, 501 to 600 needs 30, and above 600 needs
        // 40; for example Elo 550 with 29 points is rejected.
        if (elo <= 500 && score >= 20)
        {
            return true;
        }
        else if (elo > 500 && elo <= 600 && score >= 30)
        {
            return true;
        }
        else if (elo > 600 && score >= 40)
        {
            return true;
        }

        return false;
    }

    public void loadActionList()
    {
        // Reads a local ActionList.txt under Application.dataPath and applies it like a server
        // response.
        string tempString = System.IO.File.ReadAllText(Application.dataPath + "/ActionList.txt");
        loadActionList(tempString);
    }

    public void loadActionListFromServer()
    {
        // The flag is reset so the server response is not ignored by the loadActionList guard.
        setActionListReceivedBool(false);
        DashboardManager.Instance.GetBotData(new BotDataInfo(), delegate (string result)
        {
            loadActionList(result);
        });
    }

    public void loadActionList(string actionListJson)
    {
        // Only the first list of a session is applied; later calls do nothing until the flag is
        // reset.
        if (actionListReceived == false)
        {
            ActionListWrapper wrapper = JsonUtility.FromJson<ActionListWrapper>(actionListJson);
            if (wrapper != null)
            {
                setActionListReceivedBool(true);
                // Replaces the action list and clears timestamps, then copies the saved Elo and id
                // into RivalData for display as the opponent.
                setAiActionList(wrapper.botActionList);
                RivalData.Instance.ER = wrapper.elo;
                RivalData.Instance.UID = wrapper.uid;
            }
            else
            {
                setActionListReceivedBool(false);
            }

            // Match sync starts whether or not parsing produced a list; its result is ignored.
            DashboardManager.Instance.SyncMatchDetails_Start(delegate (string result)
            {
            });
        }
    }

    // Use this function to set/generate a fixed list of shots
    public List<BotAction> createActionList(int level)
    {
        // Arena sets the shot budget: botELO divided by 3 gives 15, 16, 20, 25 or 30 shots for
        // arenas 0 to 4, and 15 for any other id.
        float botELO = 45f; //Default for Arena1(Neon)

        int lastPlayed_ArenaID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;

        switch (lastPlayed_ArenaID)
        {
            case 0:
                botELO = 45f;
                break;
            case 1:
                botELO = 50f;
                break;
            case 2:
                botELO = 60f;
                break;
            case 3:
                botELO = 75f;
                break;
            case 4:
                botELO = 90f;
                break;
            default:
                botELO = 45f;
                break;
        }

        int maximunShotCount = (int)botELO / 3;


        // Level is the number of hits, clamped to 1 through the budget. Example: arena 2 gives 20
        // shots, so level 7 means 7 hits and 13 misses, and level 25 becomes 20 hits and 0 misses.
        if (level < 1)
            level = 1;
        else if (level > maximunShotCount)
            level = maximunShotCount;

        int successfulShotCount = level;
        int missShotCount = maximunShotCount - level;

        return createActionList(successfulShotCount, missShotCount);
    }

    /// <summary>
    /// Builds a shuffled mix of hits and misses with 3 second waits. The final entry's wait is set
    /// to 0, so at least one shot must be requested or the last index is -1.
    /// </summary>
    public List<BotAction> createActionList(int successfulShotCount, int missShotCount)
    {
        List<BotAction> aiActionList = new List<BotAction>();
        for (int i = 0; i < successfulShotCount; i++)
        {
            // Hits aim straight at the hoop target with power 1.0.
            BotAction botAction = new BotAction(new ShootInfo(GameConstants.HOOP_TARGET_POSITION, 1.0f), 3f);
            aiActionList.Add(botAction);
        }

        for (int i = 0; i < missShotCount; i++)
        {
            BotAction botAction;
            float pos_neg = 1;
            if (UnityEngine.Random.value > 0.5f)
                pos_neg = -1;

            // Miss offset: a direction of (±1, 0, 0 to 1) normalized and scaled to 0.38 to 0.42
            // units, so the target sits about 0.4 to the left or right of the hoop and partly
            // forward.
            Vector3 randShootPosition = new Vector3(pos_neg, 0, UnityEngine.Random.value);
            randShootPosition = randShootPosition.normalized * UnityEngine.Random.Range(0.38f, 0.42f);
            // Half of the misses use this flat offset; the other half are also lifted 0.5 up with
            // a slightly lower power.
            if (UnityEngine.Random.value > 0.5f)
            {
                botAction = new BotAction(new ShootInfo(GameConstants.HOOP_TARGET_POSITION + randShootPosition, UnityEngine.Random.Range(0.9f, 1.1f)), 3f);
            }
            else
            {
                botAction = new BotAction(new ShootInfo(GameConstants.HOOP_TARGET_POSITION + randShootPosition + Vector3.up * 0.5f, UnityEngine.Random.Range(0.9f, 1.0f)), 3f);
            }
            aiActionList.Add(botAction);
        }


        // Shuffling the list using Fisher Yates Algo
        for (int i = 0; i < aiActionList.Count; i++)
        {
            BotAction temp = aiActionList[i];
            // Random.Range with int bounds excludes the upper bound, so j runs from i to Count -
            // 1, as a Fisher–Yates swap needs.
            int rInt = UnityEngine.Random.Range(i, aiActionList.Count);
            aiActionList[i] = aiActionList[rInt];
            aiActionList[rInt] = temp;
        }

        // The final shot gets no trailing wait; during playback this 0 is raised to 2 s.
        aiActionList[aiActionList.Count - 1].waitTimeForNextAction = 0f;
        return aiActionList;
    }

    // Generates shots that score with the given success rate and appends them to the current action list
    public void addShotsToCurrentActionList(int shotCount, float successRate)
    {
        // Each shot rolls independently: a Random.Range(0, 100) draw below successRate scores, so
        // a rate of 0 never scores and 30 scores about three times in ten.
        List<BotAction> aiActionList = new List<BotAction>();

        for (int i = 0; i < shotCount; i++)
        {
            bool shotSucceed = false;
            if (UnityEngine.Random.Range(0f, 100f) < successRate)
            {
                shotSucceed = true;
            }

            BotAction botAction;

            if (shotSucceed)
            {
                Vector3 shotTargetPosition = GameConstants.HOOP_TARGET_POSITION;

                // Shots where Ai score

                int ShootOnZOffsetaRndPercentNum = UnityEngine.Random.Range(1, 101);

                // With scorePercentAI at 50, a roll of 51 to 100 (half the time) moves the hit
                // target 0.083 back along Z.
                if (ShootOnZOffsetaRndPercentNum > scorePercentAI)
                {
                    // Offset true str shot with 8.3 cm back on Zaxis
                    shotTargetPosition = shotTargetPosition + new Vector3(0,0, 0.083f);
                }

                // if bankshoot open
                if (ScoreManager.Instance.scoreRuleManager.isBankShotOpen)
                {
                    float ShootBankShotRndPercentNum = 0.5f;
                    float ShootOffsetRndNum = UnityEngine.Random.Range(1, 101);

                    // A bank target, when chosen, replaces the hoop target and any Z offset. The
                    // choice goes by the AI avatar's x position: below -2 left, above 2 right,
                    // otherwise center.
                    if (ShootOffsetRndNum <= scorePercentAI)
                    {
                        Vector3 thisAvatarPos = ChallengeManager.Instance.teamManager.mZone.aiAvatar.transform.position;

                        if (thisAvatarPos.x < -2)
                        {
                            // BankShotLeft
                            shotTargetPosition = GameConstants.BANKSHOT_TARGET_POSITION_LEFT;                           
                        }
                        else if (ChallengeManager.Instance.teamManager.mZone.aiAvatar.transform.position.x > 2)
                        {
                            // BankShotRight

                            // Is player far away from hoop?
                            if (ChallengeManager.Instance.teamManager.mZone.aiAvatar.transform.position.z < 11.75f)
                            {
                                // On the right side, a z below 11.75 picks the far right bank
                                // target instead of the near one.
                                shotTargetPosition = GameConstants.BANKSHOT_TARGET_POSITION_RIGHT_FAR;                                

                            }
                            else
                            {
                                shotTargetPosition = GameConstants.BANKSHOT_TARGET_POSITION_RIGHT;                                

                            }
                        }
                        else
                        {
                            // BankShotCenter                                 
                            shotTargetPosition = GameConstants.BANKSHOT_TARGET_POSITION_CENTER;                           
                        }
                    }
                }
               
                // Scoring shots use power -1 and wait shotCoolDownTime before the next action.
                botAction = new BotAction(new ShootInfo(shotTargetPosition, -1f), shotCoolDownTime);

            }
            else
            {
                // Miss shots
                float pos_neg = 1;
                if (UnityEngine.Random.value > 0.5f)
                    pos_neg = -1;

                // The Z part is halved compared with createActionList, so misses lean more to the
                // side; the offset length is 0.42.
                Vector3 randShootPosition = new Vector3(pos_neg, 0, UnityEngine.Random.value * 0.5f);
                randShootPosition = randShootPosition.normalized * UnityEngine.Random.Range(0.42f, 0.42f);
                if (UnityEngine.Random.value > 0.5f)
                {
                    botAction = new BotAction(new ShootInfo(GameConstants.HOOP_TARGET_POSITION + randShootPosition, UnityEngine.Random.Range(1.0f, 1.2f)), shotCoolDownTime);
                }
                else
                {
                    // The second kind of miss moves the offset 1.5 times farther and 0.5 up, with
                    // power 1.1 to 1.3.
                    botAction = new BotAction(new ShootInfo(GameConstants.HOOP_TARGET_POSITION + randShootPosition * 1.5f + Vector3.up * 0.5f, UnityEngine.Random.Range(1.1f, 1.3f)), shotCoolDownTime);
                }
            }

            aiActionList.Add(botAction);
        }


        // Only multi-shot batches drop the last wait; the single shot appended by the playback
        // loop keeps its cooldown.
        if (shotCount > 1)
            aiActionList[aiActionList.Count - 1].waitTimeForNextAction = 0f;

        foreach (BotAction GO in aiActionList)
        {
            currentActionList.Add(GO);

        }

    }


    // Use this function to set/generate a fixed list of shots and movements
    public List<BotAction> createIdleActionList(int successfulShotCount, int movementCount)
    {
        List<BotAction> aiActionList = new List<BotAction>();
        for (int i = 0; i < successfulShotCount; i++)
        {
            BotAction botAction = new BotAction(new ShootInfo(GameConstants.HOOP_TARGET_POSITION, 1.25f), 3f);
            aiActionList.Add(botAction);
        }

        for (int i = 0; i < movementCount; i++)
        {
            Vector3 newPosition = new Vector3();
            if (i % 2 == 0)
            {
                newPosition = new Vector3(-0.64f, 0, 9.21f);
            }
            else
            {
                newPosition = new Vector3(-0.64f, 0, 9.21f);
            }

            BotAction botAction = new BotAction(newPosition, 3f);
            aiActionList.Add(botAction);
        }

        // Shuffling the list using Fisher Yates Algo
        for (int i = 0; i < aiActionList.Count; i++)
        {
            BotAction temp = aiActionList[i];
            int rInt = UnityEngine.Random.Range(i, aiActionList.Count);
            aiActionList[i] = aiActionList[rInt];
            aiActionList[rInt] = temp;
        }

        // A move to that point is placed first, so the sequence always begins from the same spot,
        // whatever the shuffle gave.
        aiActionList.Insert(0, new BotAction(new Vector3(-0.64f, 0, 9.21f), 3f));
        return aiActionList;

    }


    // Bot action based on time
    public int getTotalShotsBasedOnGameTime(float time)
    {
        // Delta will be added to delay of shot
        float totalShotTime = GameResultDataManager.Instance.getTotalShotDelay();
        // Wait time has to be proportionately reduced as game time reduces

        if (time == 15)       // if time is 15 seconds, then the totalShotTime is calculated accordingly
            totalShotTime = 15 / GameConstants.ATW_GameTime[DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena] * totalShotTime;

        float delta = 0f;

        // Example: 60 s with 10 s of delay and a 2.5 s cooldown gives (60 - 10) / 2.5 = 20 shots,
        // and a delay of 10 / 20 = 0.5 s after each.
        int shotCount = (int)((time - totalShotTime) / (shotCoolDownTime + delta));
        delayAfterShot = (totalShotTime / shotCount);
        // Kept so handleShotsDynamically can restore the normal delay at each checkpoint after
        // temporary changes.
        savedDelayBetweenShots = delayAfterShot;

        scorePercentAI = GameResultDataManager.Instance.getScorePercent();
        return shotCount;
    }



    // Base on 5 second checkpoints
    public void setupAiWithScore(int score)
    {
        setExpectedScore(score);
        shotCounter = 0;

        // When AI is about to socre more than user score
        // Need to adjust the shot checkpoin score according to that

        scoreReqCurrentCheckpoint = 0;
        isMatchDrawn = false;
        noReasonQuitChecked = false;
        shouldNoReasonQuit = false;

        checkHighScoreMatch();

        // Calculate max score required
        calculateScorePerShotCheckpoint();
    }

    // When AI is about to score more than user score
    public void adjustCheckpointScore()
    {
        // Sets the running target to the per-checkpoint share times the number of checkpoints
        // done; for example 30 points over 20 shots with 4 checkpoints gives 6.
        int maxScoreRequired = expectedScore;
        float originalScoreNeeded = (float)maxScoreRequired / (totalShotsBasedOnTime / shotCheckpoint);
        scoreReqCurrentCheckpoint = originalScoreNeeded * totalShotCounter;
    }

    /// <summary>
    /// Extends the bot for a 15 second tie-break. The new expectedScore is the extra target plus
    /// the score already made, and the running target starts from that score.
    /// </summary>
    public void handleDrawMatchShots()
    {
        isMatchDrawn = true;

        // 15 seconds extra
        setTotalShots(getTotalShotsBasedOnGameTime(15));
        setExpectedScore(GameResultDataManager.Instance.getExpectedScoreForBot(15) + ScoreManager.Instance.scoreInfoRival.score);

        scoreReqCurrentCheckpoint = ScoreManager.Instance.scoreInfoRival.score;
         
    }

    /// <summary>
    /// Runs at every checkpoint. It restores the normal shot delay, applies high-score pacing, and
    /// may end the match by making the bot leave, either because the user leads by enough after
    /// half time or by a one-time random quit.
    /// </summary>
    void handleShotsDynamically()
    {
        // if time remaing in a match is less than equal to half
        // AND
        // rival score is 10 score lesser than user score
        // THEN
        // toggle bot shotting
        int ArenaID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        
        int rivalScore = ScoreManager.Instance.scoreInfoRival.score;
        int userScore = ScoreManager.Instance.scoreInfoUser.score;
        int diff = rivalScore - userScore;

        // The three values come from bot settings: the trailing margin, the chance to leave when
        // trailing, and the chance of a quit with no reason.
        int maxScoreDiffForDropOut = UIManager.Instance.getBotData<int>(botDataRetType.trailMargin, 0);                        // Max score difference b/w user and AI before AI may drop out
        float chanceToDropOut = UIManager.Instance.getBotData<float>(botDataRetType.quitProbability, 0);              // Chance that user can force Ai Drop Out
        float chanceToDropOutWithoutReason = UIManager.Instance.getBotData<float>(botDataRetType.quitNoReasonProbability, 0); // Chance that Ai will drop out without any reasons

        delayAfterShot = savedDelayBetweenShots;

        // If it is high score match, then delay is toggled dynamicall
        if (isHighScoreMatch)
        {
            isSuperModeOn = true;
            delayAfterShot = 0;

            // After half time, with the bot at least aiRelaxScoreThreshold ahead, super mode ends
            // and shots slow to 1 s apart; calculateSuccessRateBasedOnCurrentScore then holds the
            // hit chance at 50.
            if (TimerController.Instance.getRemainingTime() <= (GameConstants.ATW_GameTime[ArenaID] / 2) && diff >= aiRelaxScoreThreshold)
            {
                delayAfterShot = 1;
                isSuperModeOn = false;
            }
        }


        // High score user is dropping out.
        // The line is: If it is half of the game AND the user's score is greater than AI's score by MAX(maxScoreDiffForDropOut) points
        if (TimerController.Instance.getRemainingTime() <= (GameConstants.ATW_GameTime[ArenaID] / 2) && userScore - rivalScore >= maxScoreDiffForDropOut && maxScoreDiffForDropOut != 0)
        {
            float randNum = UnityEngine.Random.value;
            // Staying in calls stopAi, which ends the playback coroutine even while it is running
            // this check, so the bot stays but stops shooting.
            if (randNum > chanceToDropOut)
            {
                // Do not drop out
                stopAi();
            }
            else
            {
                // Drop out
                GameManager.Instance.showToast();
                Toast.Instance.ShowText("YOUR OPPONENT HAS LEFT THE GAME");
                StartCoroutine(GameManager.Instance.playAnim("ToastUp_Anim", "ToastDown_Anim"));

                // Invoke finds forceGameEnd by name after 3 seconds, so renaming that method
                // breaks this call; StopAllCoroutines does not cancel it.
                Invoke("forceGameEnd", 3f);
                return;
            }

        }

        /*
         * No reason quit logic explaination:
         * 
         * There is a chance that Ai will quit without an good reason.
         * If (5 SECS  < random number < Game lenght - 10 SECS)
         * Which means, bot can quit between 5sec to (gamelength-10secs) 
         * Since gamelength is fixed for arenas, bot can quit(leave the match) any time starting 5 secs till the remaining time is 10secs before ending.
         * After selecting a randome seconds(whose value is between (5sec to - (gamelength-10secs))) create a random number(between 1-10).
         * If the randomly created number is between 1 to 2(20% chance) the bot quits, otherwise it waits longer before the next shot.
         */

        // Check only for wait chance here
        if (!noReasonQuitChecked)
        {
            // Decided once per match, because setupAiWithScore resets the flag; later checkpoints
            // only test the chosen time.
            noReasonQuitChecked = true;
            float randNum = UnityEngine.Random.value;
            if (randNum <= chanceToDropOutWithoutReason)
            {
                // Since this is per game per session, bot can quit any of game play max is once

                randomSec = UnityEngine.Random.Range(5, (int)(GameConstants.ATW_GameTime[ArenaID] + 1) - 10);
                shouldNoReasonQuit = true;
            }

        }

        // Elapsed time is the game length minus the remaining time; the first checkpoint at or
        // after randomSec makes the final roll once.
        if (shouldNoReasonQuit && (GameConstants.ATW_GameTime[ArenaID] - TimerController.Instance.getRemainingTime()) >= randomSec)
        {

            shouldNoReasonQuit = false;

            int randomNumForQuitWithoutReason = UnityEngine.Random.Range(1, 11);

            // A roll of 1 or 2 out of 1 to 10 (20%) leaves the match; otherwise the next shot
            // waits 5 to 10 seconds instead.
            if (randomNumForQuitWithoutReason <= 2)
            {
                GameManager.Instance.showToast();
                Toast.Instance.ShowText("YOUR OPPONENT HAS LEFT THE GAME");
                StartCoroutine(GameManager.Instance.playAnim("ToastUp_Anim", "ToastDown_Anim"));

                Invoke("forceGameEnd", 3f);
                return;

            }
            else
            {
                // Increase the delay between next shots to last for some good amount of time

                int randomDelay = UnityEngine.Random.Range(5, 11);

                delayAfterShot = randomDelay;

            }

        }
    }

    private void forceGameEnd()
    {
        // Marks the rival as gone before ending, so the game end can tell a walkout from a normal
        // finish.
        GameManager.Instance.isRivalOutOfGame = true;

        GameManager.Instance.callGameEnd(); // force end game
    }

    private void calculateScorePerShotCheckpoint()
    {

        // Pacing and dropout are handled first, so a quit or stop happens before this checkpoint's
        // target is added.
        handleShotsDynamically();

        int maxScoreRequired = expectedScore;
        // In a draw, the score already made is removed so that only the remaining points are
        // spread over the extension's shots.
        if (isMatchDrawn)
        {
            maxScoreRequired = expectedScore - ScoreManager.Instance.scoreInfoRival.score;
        }

        totalShotCounter++;
        // totalShotsBasedOnTime / shotCheckpoint is integer division; with a 30 point target, 20
        // shots and a checkpoint of 1, each checkpoint adds 1.5 to the running target.
        float originalScoreNeeded = (float)maxScoreRequired / (totalShotsBasedOnTime / shotCheckpoint);
        scoreReqCurrentCheckpoint += originalScoreNeeded;


        // Skipped on the setup call, where no shots have been taken yet.
        if (shotCounter > 0)
            calculateSuccessRateBasedOnCurrentScore();

    }

    /// <summary>
    /// Compares the rival's real score with the running target. At or under 100% of it the next
    /// shot always aims to score, above 110% it always misses, and in between it scores 30% of the
    /// time; at or above the final target it always misses.
    /// </summary>
    private void calculateSuccessRateBasedOnCurrentScore()
    {

        int currentScore = ScoreManager.Instance.scoreInfoRival.score;
        // Example: a score of 10 against a running target of 9.5 gives about 105%, so the hit
        // chance becomes 30.
        float currentPercentCompleted = (currentScore * 100) / scoreReqCurrentCheckpoint;

        if (currentScore >= expectedScore)
        {
            setShotSuccessPercent(0);
            return;
        }
        else
        {
            if (currentPercentCompleted <= 100)
            {
                setShotSuccessPercent(100);
            }
            else
            {
                if (currentPercentCompleted >= 110)
                {
                    setShotSuccessPercent(0);
                }
                else
                {
                    setShotSuccessPercent(30);
                }
            }
        }

        // High-score matches in relaxed pacing override the result with an even 50%.
        if (isSuperModeOn == false && isHighScoreMatch == true)
        {
            setShotSuccessPercent(50f);
        }
    }

    /// <summary>
    /// Maps Elo plus the arena's offset to a hit percent: 0.0475 per point plus 10, so 1000 gives
    /// 57.5, and 2000 gives 105, which is clamped to 100.
    /// </summary>
    public float getBotShotSuccessPercentBasedOnElo(int elo)
    {
        int arenaOffset = 0;
        int lastPlayed_ArenaID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        arenaOffset = UIManager.Instance.getBotData<BotArenaEloData>(botDataRetType.botEloArenaInfoContainer, lastPlayed_ArenaID).arenaEloOffset;
        int botElo = elo + arenaOffset;
        float botPercent = ((float)botElo) * 0.0475f + 10;
        return Mathf.Clamp(botPercent, 0f, 100f);
    }

    /// <summary>
    /// A match counts as high-score when the target reaches the arena's maximum, which is the game
    /// length times a per-arena ratio truncated to int; for example 60 s at 0.5 gives 30, so a
    /// target of 30 starts super mode.
    /// </summary>
    private void checkHighScoreMatch()
    {
        int lastPlayed_ArenaID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;

        float ratioToWin = UIManager.Instance.getBotData<float>(botDataRetType.maxScore, lastPlayed_ArenaID);
        float maximumScore = GameConstants.ATW_GameTime[lastPlayed_ArenaID] * ratioToWin;
        int adjusted = (int)maximumScore;

        if (expectedScore >= adjusted)
        {
            isHighScoreMatch = true;
            isSuperModeOn = true;
        }
        else
        {
            isHighScoreMatch = false;
        }
    }
}
