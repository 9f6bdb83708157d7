/*
 * Drives app startup, home-screen setup, matchmaking, in-match messaging and the refresh after the
 * app resumes, as a singleton MonoBehaviour. OnEnable loads the dashboard either from local data
 * or through the on-focus and auto-login requests, then asks for the asset-bundle URL list and
 * passes itself as the download listener. downloadingComplete takes that list, downloads the
 * initial bundles and calls onAutoLoginDone, which starts the other managers and opens the home
 * screen. onArenaSelection opens a hub socket, and HUBCircleClosed_Coroutine picks a bot or human
 * rival by human count and sets isPlayerMatched, which Update counts down to settle the game type.
 * During play, socket handlers exchange shots, scores, chat, rematch and readiness, mostly as
 * comma-separated strings sent through sendOtherMessage.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

using com.quavovel.data;
using com.quavovel.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.api;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.achievement;
using com.quavovel.bball.util;
using com.quavovel.bball.zone;
using com.quavovel.bball.ift;
using com.quavovel.bball.data;
using com.quavovel.bball.tournament;
using com.quavovel.bball.listener;
using SocketIO;
using com.quavovel.bball.m2g;


namespace com.quavovel.bball.manager
{
    /// <summary>
    /// Unity adds a GameZone to the object if one is missing, so the lazy mZone getter below always
    /// finds one with GetComponent.
    /// </summary>
    [RequireComponent(typeof(GameZone))]
    public class GameManager : BManager<GameManager>, IGameStatus, IDownloadListener, ILogIn, IProfile, ISocketEvents, IUIListener
    {

        /// <summary>
        /// BOT or MULTIPLAYER, chosen by matchmaking from the human count; read by getPlayerID,
        /// readyPlayTimeOut and the pause handler that moves a bot's score forward.
        /// </summary>
        public GameType gameType;
        /// <summary>
        /// PRACTICE, BUCKET_CHLNG and the others; readyPlayTimeOut and onListeningReadyPlayResponse
        /// act only in BUCKET_CHLNG, and the background-time deduction is skipped in TUTORIAL.
        /// </summary>
        public GameMode mode = GameMode.NONE;
        /// <summary>
        /// When ENABLED, onPracticeGame loads the tutorial environment and setGearAndBallTextures
        /// overwrites the user's selected gear ids in the shared dashboard data.
        /// </summary>
        public Tutorial tutorialType = Tutorial.DISABLED;
        public LiveEventTimeController liveEventTimeCtrlr;
        /// <summary>
        /// Kept in step with ChallengeManager by onChallengeSelect; ThreePointerGameIsOn reads it.
        /// </summary>
        public Challenge selectedChallenge;
        /// <summary>
        /// Set when the rival sends the game-kill message; if the rival then leaves mid-game,
        /// OnPlayerLeft schedules callGameEnd. Cleared when a new match is made.
        /// </summary>
        public bool isRivalOutOfGame;
        /// <summary>
        /// Elo rating taken from the dashboard once per login in onAutoLoginDone.
        /// </summary>
        public int sessionELO;
        /// <summary>
        /// 1 when a bot rival should show a picture. It is rolled in setBotPicChance and forced to
        /// 0 in the first two matches or when no bot picture id is left.
        /// </summary>
        public int showPicBot = 0;
        /// <summary>
        /// Picture id from BotIDManager; -1 means none was available. It is marked as used only
        /// when the bot is actually matched with showPicBot set.
        /// </summary>
        public int botPicID = 0;
        /// <summary>
        /// 1 or 0, rolled against the quick-match probability from bot data in setBotQuickMatch.
        /// </summary>
        public int quickMatchWithBot = 0;
        /// <summary>
        /// Appended to tempMatchID to build each rematch's match id; set back to 0 on every arena
        /// selection.
        /// </summary>
        public int rematchCount = 0;
        /// <summary>
        /// Match id of the last made match (or the PWF match id), used as the stem for rematch ids.
        /// </summary>
        private string tempMatchID;
        /// <summary>
        /// Guard so the native network notification is registered only once per run.
        /// </summary>
        private bool isNetworkNotificationRegistered;


        public string bagType = BagType.D.ToString();
        public float chaseCameraHoldTime = 1.0f;
        public float shotTimeMultiplier = 1.0f;
        public bool isFemaleSelectedBeforePractice = false;

        /// <summary>
        /// HUD used for player info, rival score text and power meter during play.
        /// </summary>
        public HUDManager hudManager;
        /// <summary>
        /// Shot position 0, 1 or 2, rolled in onArenaSelection. In multiplayer the P1 client sends
        /// its value and the other client overwrites its own with it.
        /// </summary>
        public int shotPositionIndex = 0;


        //PWF
        public bool isPWF = false;

        /// <summary>
        /// Cached GameZone; the getter below fills it on first use.
        /// </summary>
        private GameZone _mZone;
        public GameZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<GameZone>();
                }
                return _mZone;
            }
        }
        /// <summary>
        /// Makes showPopUpAfterLoading run its popups once per run.
        /// </summary>
        private bool alreadyLoaded = false;
        /// <summary>
        /// While true, Update counts timeLeft down and then settles the game type; set by
        /// HUBCircleClosed_Coroutine once the rival is dressed.
        /// </summary>
        public bool isPlayerMatched = false;
        public ItemsData obj;
        public AssetBundle bundle;
        private bool isTermsAndConditionShown;
        private GameObject hiddenCheatUI;
        private GameObject updatePopup;
        /// <summary>
        /// Not read or written by any method here.
        /// </summary>
        private int m_Counter;
        /// <summary>
        /// Set when the rival leaves during play, so that a later server-circle-closed event with
        /// more than one human is treated as a rejoin and the scores are resynced.
        /// </summary>
        private bool hasRivalLeft;
        /// <summary>
        /// Number of rival shots received this session, shown in mZone.RivalHits.
        /// </summary>
        private int otherPlayerCount;
        /// <summary>
        /// Number of local shots sent this session, shown in mZone.playerHits.
        /// </summary>
        private int myCount;
        /// <summary>
        /// UTC time at pause, used on resume to measure how long the app was in the background.
        /// </summary>
        private DateTime timeWhenOutOfFocus;
        /// <summary>
        /// True while the post-resume dashboard refresh is pending. EnableLoadingScreenOnFocus
        /// polls it and closes the fake loading bar at 100% once the refresh sets it false.
        /// </summary>
        private bool enableLoadingScreenOnFocusStatus;
        public string pushAccess;
        /// <summary>
        /// Notified from onAutoLoginDone when the dashboard is ready. The refresh after a resume
        /// notifies AllListeners' dashboardListener list instead.
        /// </summary>
        internal List<IDashboard> dashboardListener = new List<IDashboard>();
        /// <summary>
        /// Seconds left before Update settles the game type after a match is made; 4.3 after
        /// HUBCircleClosed_Coroutine, 4.0 after OnServerCircleClosed.
        /// </summary>
        private float timeLeft = 4.0f;
        /// <summary>
        /// Lets EnableLoadingScreenOnFocus skip the overlay for a focus event within the first 6
        /// seconds after startup.
        /// </summary>
        private bool firstLaunch = true;
        // Use this for initialization



        void OnEnable()
        {
            // Startup entry. Dashboard values are set up first, then either the local path (stored
            // asset info) or the online path (on-focus, then auto-login) runs before the
            // asset-bundle URL request. The nested callbacks keep that order.
            GameConstants.initializeDayValues();

            LocalPushNotification.Instance.StartEngine();
            firstLaunch = true;
            BData<DebugData>.Instance.showLog = false;

            CheatButtons.Instance.StartEngine();

            // Below 6 total matches, the loading start is reported as an FTUE metric through the
            // coach-message manager, otherwise as a plain screen log. checkIfAssetsDownloaded and
            // the auto-login callback use the same split.
            if (DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() < 6)
            {
                UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_LOADING_START, true);
            }
            else
            {
                GoogleAnalyticsManager.Instance.LogScreenInFTUE(GameConstants.FTUE_LOADING_START);
            }

            // Local-dashboard path: no network fetch; stored asset-bundle info is copied into the
            // "AB_Info" pref and used directly.
            if (MacroData.Instance.dashboardFromLocal)
            {
                C.LoadAssetDataInPlayerPrefs("AssetBundleInfoAndroid", "AB_Info");

                if (VersionChecker.isNewUpdateAvailable(DashboardManager.Instance.dashboardInfo.updateInfo))
                {
                    showUpdatePopup(DashboardManager.Instance.dashboardInfo.updateInfo.Description, "UPDATE AVAILABLE", "UPDATE");
                    // A forced update ("1") hides the loading bar and video launcher and returns
                    // before any bundle URL request, so startup goes no further than the update
                    // popup.
                    if (DashboardManager.Instance.dashboardInfo.updateInfo.ForceUpdate.Equals("1"))
                    {
                        UIManager.Instance.loadingManger.mZone.progressBar.gameObject.SetActive(false);
                        UIManager.Instance.loadingManger.mZone.progressBarBg.gameObject.SetActive(false);
                        UIManager.Instance.loadingManger.mZone.VidLauncher.SetActive(false);
                        return;
                    }

                }

                // Loads the bundle URLs from the pref written just above.
                DashboardManager.Instance.dashboardInfo.updateAssetBundleURL(PlayerPrefs.GetString("AB_Info"));
                // Passes this object as the download listener; downloadingComplete handles the
                // URL-list bundle when it arrives.
                DashboardManager.Instance.sendAssetBundleURLRequest(this);

            } else
            {
              

                // Online path. On-focus data is fetched first, the update check runs on whatever
                // the dashboard then holds, and only then is auto-login sent.
                DashboardManager.Instance.GetOnFocusAPI((result) =>
                {
                    Debug.Log("OnFocusAPI response: " + result);

                    // On a failed download the dashboard keeps its earlier contents, and the
                    // update check below still runs on them.
                    if (checkIfDownloadSuccesful(result))
                    {
                        Debug.Log("OnFocusAPI DownloadSuccesful");
                        // FromJsonOverwrite replaces only the fields present in the JSON and
                        // leaves the rest of dashboardInfo as it was.
                        JsonUtility.FromJsonOverwrite(result, DashboardManager.Instance.dashboardInfo);
                        liveEventTimeCtrlr.setDashboardSyncTime();
                        liveEventTimeCtrlr.updateTimer();
                    }
                    else
                    {
                        Debug.Log("OnFocusAPI Download not Succesful");
                    }
                    Debug.Log("servertime: " + DashboardManager.Instance.dashboardInfo.ServerTime);
                    if (VersionChecker.isNewUpdateAvailable(DashboardManager.Instance.dashboardInfo.updateInfo))
                    {
                        showUpdatePopup(DashboardManager.Instance.dashboardInfo.updateInfo.Description, "UPDATE AVAILABLE", "UPDATE");
                        // A forced update cancels the loading manager's pending ShowLoadSceneDummy
                        // call and stops before auto-login.
                        if (DashboardManager.Instance.dashboardInfo.updateInfo.ForceUpdate.Equals("1"))
                        {
                            UIManager.Instance.loadingManger.CancelInvoke("ShowLoadSceneDummy");
                            return;
                        }

                    }

                    DashboardManager.Instance.sendAutoLoginRequest((_result) =>
                    {
                        // A failed auto-login, with no cached dashboard to fall back on, shows a
                        // blocking error popup and ends startup.
                        if (!checkIfDashboardDownloaded(_result))
                        {

                            showGenericPopup("GOT STUCK. INTERNET OR SYSTEM ERROR. PLEASE TRY AGAIN.", "NETWORK ERROR", "OK");
                            return;
                        }
                        C.LoadAssetDataInPlayerPrefs("AssetBundleInfoAndroid", "AB_Info");

                        if (DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() < 6)
                        {
                            UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_DASHBOARD_DOWNLOADED, true);
                        }
                        else
                        {

                            GoogleAnalyticsManager.Instance.LogScreenInFTUE(GameConstants.FTUE_DASHBOARD_DOWNLOADED);
                        }
                        // Last step of the online path; the bundle URL list then comes back
                        // through downloadingComplete.
                        DashboardManager.Instance.sendAssetBundleURLRequest(this);

                    });

                });

            }
        }


        /// <summary>
        /// Only the two sentinel strings count as failure; any other response, even an empty
        /// string, returns true.
        /// </summary>
        public bool checkIfDownloadSuccesful(string result)
        {
            if (result == "Unauthorised request")
            {
                return false;
            }

            if (result == "Error_In_Download")
            {
                return false;

            }

            return true;
        }

        public bool ThreePointerGameIsOn
        {
            get
            {
                // True only while the three-pointer challenge is the selected one.
                bool threePointerGameIsOnn = (this.selectedChallenge == Challenge.THREE_POINTER);
                return threePointerGameIsOnn;
            }
        }
        /// <summary>
        /// Loads the university bundle in a coroutine. When it finishes, runs the full post-login
        /// setup, then the caller's callback, and after one more second enables the home play
        /// button.
        /// </summary>
        public void OnAutoLoginRequestCompletion(UnityAction onComplete)
        {
            StartCoroutine(
            AssetBundleManager.Instance.loadUniversityBundle(() =>
           {
               onAutoLoginDone();
               onComplete();

               // The delay gives onAutoLoginDone's home-screen setup a second before the play
               // button appears.
               Invoke("enablePlayButtonInHome", 1.0f);
           }));
        }

        void enablePlayButtonInHome()
        {
            UIManager.Instance.homeScreenDisplayManager.mZone.playHolder.mObj.SetActive(true);
        }

        /// <summary>
        /// Runs after OnEnable, so the startup download chain may already be in flight when these
        /// settings are applied.
        /// </summary>
        void Start()
        {
            Application.runInBackground = true;


            NativeBridge.Instance.hideNavigationBar();
            NetworkInspector.Instance.Invoke(string.Empty, 0.0f);

            // clear game result before starting
            GameResultDataManager.Instance.clearSessionResultData();
            
            registerUIListeners();
            UserInput.Instance.IsActive = true;

            UIManager.Instance.settingsManager.setInitialSettings();

            // Registering in gameStatusListeners lets callGameEnd's broadcast reach OnGameEnd
            // here, which marks the app status as GamePlayFinish.
            AllListeners.Instance.Add(AllListeners.Instance.gameStatusListeners, this);


        }



        /// <summary>
        /// Restores normal time scale, then shows the terms popup at most once per run, and only
        /// when the dashboard says FTUE is enabled.
        /// </summary>
        public void showTermsAndConditionPopUp()
        {
            
            Time.timeScale = 1.0f;
            if (DashboardManager.Instance.dashboardInfo.isFTUE_Enabled())
            {
                if (!isTermsAndConditionShown)
                {
                    StartCoroutine(showTncPopup_Coroutine());
                }
            }
        }

        /// <summary>
        /// Waits one frame at a time until the loading screen is disabled, then adds the terms
        /// popup to the game canvas unless a child with the prefab's name is already there.
        /// </summary>
        IEnumerator showTncPopup_Coroutine()
        {
            while (!UIManager.Instance.mZone.isLoadingDisabled)
            {
             Debug.LogError("Insiode wait for tnc popup");
               yield return null;
            }
         Debug.LogError("--Tnc coroutine called.Autologindone "+ UIManager.Instance.mZone.isLoadingDisabled);
            if (UIManager.Instance.gameUIManager.mZone.canvas.FindChild(mZone.termsAndCondition.name) == null)
            {
                UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_TNC_SHOWN, true);
                // Set before the popup is built so that another call from
                // showTermsAndConditionPopUp does not start a second coroutine.
                isTermsAndConditionShown = true;

                   Debug.LogError("%%%%%% before tnc ionstantiation");
                GameObject tnc = Instantiate(mZone.termsAndCondition);
                      Debug.LogError("%%%%%% before tnc ionstantiation");
                tnc.transform.SetParent(UIManager.Instance.gameUIManager.mZone.canvas,false);
            }
        }




        /// <summary>
        /// Acts only when quitting mid-game against a bot. It sends the end-of-match sync with both
        /// scores and ratings, grants the first-match reward if FTUE is still set, and saves the
        /// score. The game result file is saved in every case.
        /// </summary>
        public void OnApplicationQuit()
        {
            if (AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.GamePlayStart)
            {
                if (gameType == GameType.BOT)
                {
                    // The empty callback means nothing waits for the server's reply before the app
                    // closes.
                    DashboardManager.Instance.SyncMatchDetails_End(ScoreManager.Instance.scoreInfoUser, ScoreManager.Instance.scoreInfoRival, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.EloRating, RivalData.Instance.ER, true, false, (result) =>
                    {

                    });

                    // First match quit against a bot: clears the FTUE flag, sets XP to the last
                    // arena's win XP, and adds 500 soft currency, both as a tracking request and
                    // locally without an on-screen display.
                    if (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.FTUE == 1)
                    {
                        DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.FTUE = 0;
                        ArenaSelection arenaData = UIManager.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
                        DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.XP = arenaData.xp_Win;
                        DashboardManager.Instance.sendCurrencyTrackingRequest(new CurrencyTracker(CurrencySourceType.FTUE_LEVELUPCREDS, CurrencyType.SOFT, 500), null);
                        CurrencyManager.Instance.addCurrencyNoDisplay(CurrencyType.SOFT, 500);
                    }

                    ScoreManager.Instance.saveGameData();
                }

            }


            GameResultDataManager.Instance.saveGameResultInFile();
        }

        /// <summary>
        /// Shows user info, then reruns the whole post-login setup with the current dashboard data.
        /// </summary>
        public void RelaunchData_CheatGUI()
        {
            UIManager.Instance.gameUIManager.showUserInfo(true);

            onAutoLoginDone();
        }


        /// <summary>
        /// allAssetBundlesDownloadedSuccessfully returns an empty string on success; any non-empty
        /// string shows the blocking error popup and returns false.
        /// </summary>
        bool checkIfAssetsDownloaded()
        {
            string result = AssetBundleManager.Instance.allAssetBundlesDownloadedSuccessfully();
            if (result.Length > 0)
            {
                showGenericPopup("GOT STUCK. INTERNET OR SYSTEM ERROR. PLEASE TRY AGAIN.", "NETWORK ERROR", "OK");
                return false;

            }

            if (DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() < 6)
            {
                UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_ASSETBUNDLE_DOWNLOADING_COMPLETED, true);
            }
            else
            {
                GoogleAnalyticsManager.Instance.LogScreenInFTUE(GameConstants.FTUE_ASSETBUNDLE_DOWNLOADING_COMPLETED);
            }

            return true;
        }



        /// <summary>
        /// An "Error_In_Download" response still counts as success when a cached "Dashboard_Info"
        /// pref exists, so the app can start from cached data; an unauthorised response always
        /// fails.
        /// </summary>
        bool checkIfDashboardDownloaded(string result)
        {
            if (result == "Unauthorised request")
            {
                return false;
            }

            if (result == "Error_In_Download")
            {
                if (PlayerPrefs.GetString("Dashboard_Info", string.Empty).Length > 0)
                {
                    return true;
                }
                return false;

            }

            return true;
        }

        /// <summary>
        /// Same rule as checkIfDashboardDownloaded, but falls back on the cached "AB_Info" pref.
        /// </summary>
        bool checkIfAssetBundleUrlDowloaded(string result)
        {

            if (result == "Unauthorised request")
            {
                return false;
            }

            if (result == "Error_In_Download")
            {
                if (PlayerPrefs.GetString("AB_Info", string.Empty).Length > 0)
                {
                    return true;
                }
                return false;

            }

            return true;
        }

        /// <summary>
        /// Builds an error popup whose button quits the app, with retry and update buttons hidden.
        /// The title "FB" is a switch, not a label: it blanks the title and shows the FB and close
        /// buttons. Any other title hides them and clears the loading UI.
        /// </summary>
        public void showGenericPopup(string desc, string title, string buttonText)
        {
            GameObject temp = Instantiate(mZone.noNetworkPopUp);

            if (title.Equals("FB"))
            {
                title = string.Empty;
                temp.GetComponent<CheckNetworkManager>().mZone.fbButton.SetActive(true);
                temp.GetComponent<CheckNetworkManager>().mZone.crossButton.SetActive(true);
            }
            else
            {
                temp.GetComponent<CheckNetworkManager>().mZone.fbButton.SetActive(false);
                temp.GetComponent<CheckNetworkManager>().mZone.crossButton.SetActive(false);

                // FindObjectOfType returns only an active LoadingManager, so this step relies on
                // one being active when a non-FB popup is shown.
                LoadingManager loadingManager = FindObjectOfType<LoadingManager>();
                loadingManager.RemoveLoadingContents_UI();
            }
            temp.GetComponent<CheckNetworkManager>().mZone.description.text = desc;
            temp.GetComponent<CheckNetworkManager>().mZone.title.text = title;
            temp.GetComponent<CheckNetworkManager>().mZone.buttonText.text = buttonText;
            temp.GetComponent<CheckNetworkManager>().mZone.quitOnClick = true;
            temp.GetComponent<CheckNetworkManager>().mZone.retryButton.SetActive(false);
            temp.GetComponent<CheckNetworkManager>().mZone.updateButton.SetActive(false);

            // Parented beside the loading manager so it renders on the loading canvas;
            // update-popup listeners are then told a popup is up.
            temp.transform.SetParent(UIManager.Instance.loadingManger.transform.parent.transform, false);

                       AllListeners.Instance.updatePopupListener.ForEach(x => { x.onUpdatePopupDisplay(); });
        }

        /// <summary>
        /// Shows at most one update popup: while updatePopup still refers to a live object, later
        /// calls return at once. The close button is shown only when the update is not forced.
        /// </summary>
        public void showUpdatePopup(string desc, string title, string buttonText)
        {
            if (updatePopup != null)
            {
                return;
            }

            updatePopup = Instantiate(mZone.noNetworkPopUp);
            // Only the description is upper-cased; the title and button text are shown as passed.
            updatePopup.GetComponent<CheckNetworkManager>().mZone.description.text = desc.ToUpper();
            updatePopup.GetComponent<CheckNetworkManager>().mZone.title.text = title;
            updatePopup.GetComponent<CheckNetworkManager>().mZone.buttonText.text = buttonText;
            updatePopup.GetComponent<CheckNetworkManager>().mZone.quitOnClick = true;
            updatePopup.GetComponent<CheckNetworkManager>().mZone.retryButton.SetActive(false);

            updatePopup.GetComponent<CheckNetworkManager>().mZone.updateButton.SetActive(true);
            if (DashboardManager.Instance.dashboardInfo.updateInfo.ForceUpdate.Equals("1"))
            {
                updatePopup.GetComponent<CheckNetworkManager>().mZone.crossButton.SetActive(false);
            }
            else
            {
                updatePopup.GetComponent<CheckNetworkManager>().mZone.crossButton.SetActive(true);

            }
            updatePopup.transform.SetParent(UIManager.Instance.loadingManger.transform.parent.transform, false);

                        AllListeners.Instance.updatePopupListener.ForEach(x => { x.onUpdatePopupDisplay(); });
        }

        void hidetoast()
        {
            NetworkInspector.Instance.hideNoInternetToast();
        }


        /// <summary>
        /// Registers the native network notification once; later calls do nothing.
        /// </summary>
        public void registerNetworkAndPushNotifications()
        {
            if (!isNetworkNotificationRegistered)
            {
                NativeBridge.Instance.registerNetworkNotification();

                isNetworkNotificationRegistered = true;
            }
        }

        /// <summary>
        /// Enables the tappable home screen and runs the tournament-reward and league-promotion
        /// checks once per run.
        /// </summary>
        public void showPopUpAfterLoading()
        {
            if (!alreadyLoaded)
            {
                UIManager.Instance.homeScreenDisplayManager.mZone.tappableScreen.SetActive(true);
                TournamentRewardManager.Instance.GetTournamentReward();
                LeaguePromotionPopUpController.Instance.checkForLeaguePromotionPopUp();
                alreadyLoaded = true;
            }
        }

        /// <summary>
        /// Main post-login setup, reached from downloadingComplete, OnAutoLoginRequestCompletion
        /// and the cheat relaunch. It stops only if the asset check fails and neither local-data
        /// flag is set. For example, failed bundles with dashboardFromLocal true still continue,
        /// though the asset check has already shown its error popup.
        /// </summary>
        public void onAutoLoginDone()
        {
            if (!checkIfAssetsDownloaded() && !(MacroData.Instance.dashboardFromLocal || MacroData.Instance.PromotionsDataFromLocal))
            {
                return;
            }

            // Fire-and-forget; the university list is applied whenever its request returns,
            // independent of the steps below.
            getM2GUnivList();

           
            var selectedBallId = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId;
            
           
            Debug.LogError("syncThreePCData called from GameManager onAutologindone");
            liveEventTimeCtrlr.updateTimer();
            
            // Keeps only the part of the selected ball id before its first underscore; for example
            // "abc_1" becomes "abc".
            if (selectedBallId.Contains("_"))
            {
                DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId = selectedBallId.Substring(0, selectedBallId.IndexOf("_"));
            }

            // True when the stored counter is 0, so the permission prompt below is shown only when
            // the counter is non-zero.
            bool permissionCounter = PlayerPrefs.GetInt(PrefsConsts.NOTIFICATION_PERMISSION_COUNTER, 0) == 0;
            if (!permissionCounter)
            {
                UIManager.Instance.askForNotificationPermission(GameConstants.NOTIFICATION_PERMISSION_SIMPLE);
            }
            sessionELO = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
            ///Check for 1st launchh
            if (!PlayerPrefs.HasKey(PrefsConsts.FIRST_LAUNCH))
            {
                setFirstLaunch();
            }

            // Listeners in this object's own list learn that the dashboard is ready before the UI
            // and engines below are started.
            dashboardListener.ForEach(x => x.OnDashboardDownloadCompleted());

            //Getting settings value from dashboard
            UIManager.Instance.settingsManager.setFtueStatusFromDashboard();

            // Must come before onLoadingComplete, because it starts the engines and sets the home
            // state the finished loading screen reveals.
            updateInitInfo();
            UIManager.Instance.onLoadingComplete();

            EnvironmentManager.Instance.mZone.stashItemManager.getStashDataFromAssetBundle();


            UIManager.Instance.gameUIManager.showUserInfo(true);

            // Needs the dashboard's selected gear ids and the downloaded gear bundles, so it runs
            // only after the checks above.
            setGearAndBallTextures();

          
            // Retries fraud detection for every purchase the dashboard still lists as not
            // validated.
            checkInAppFraudDetectionRemain();

            PromotionsManager.Instance.incrementSessionCount();            
            PromotionsManager.Instance.updateSeenPromoCount(0);
            PromotionsManager.Instance.updateActivePromotions();            
            // Clears the tutorial-replay flag at every login so a replay never carries over into a
            // new session.
            PlayerPrefs.SetInt(PrefsConsts.TUT_REPLAY_ACTIVE, 0);
            
            int playCount = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();



            UIManager.Instance.gameUIManager.universityManager.onUniversityClicked();

            // While the first-match FTUE is still on, the new home panel stays off. Otherwise it
            // is enabled and, after 0.03 s, a fade-in chain starts: background message, then one
            // second later the shadow effect and the court hidden.
            if (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.FTUE == 1)
            {
                UIManager.Instance.enableNewHomeScreenPanel(false);
            }
            else
            {
                UIManager.Instance.enableNewHomeScreenPanel(true);
                Invoke("showFadeInEffect", 0.03f);
            }
            SevenDayRetentionManager.Instance.startEngine();
            EnvironmentManager.Instance.mZone.dailyRewMgr.startEngine();
        }

        /// <summary>
        /// First step of the home-screen intro; showShadowEffect follows one second later.
        /// </summary>
        void showFadeInEffect()
        {
            AllListeners.Instance.homeScreenDisplayMsgsListener.ForEach(x =>
            x.onMsgEvent(HomeScreenMsgEvents.DISP_HS_BG));
            Invoke("showShadowEffect", 1.0f);

        }

        void showShadowEffect()
        {
            AllListeners.Instance.homeScreenDisplayMsgsListener.ForEach(x => x.onMsgEvent(HomeScreenMsgEvents.DISP_SHADOW_EFFECT));
            UIManager.Instance.gameUIManager.showHideCourt(false);
        }

        /// <summary>
        /// Reopens the FTUE coach step matching a started tutorial flag and the exact total-match
        /// count. Game 1 at 1 match shows the shoot-out button. Game 3 at 3 matches opens the shop.
        /// The stash flag at 3 matches also runs the stash step, so with both flags set at 3
        /// matches the shop and stash steps both run.
        /// </summary>
        public void showFtueUiStuff()
        {
            int playCount = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();

            if (PlayerPrefs.GetInt(PrefsConsts.FTUE_TUT_GAME_1_STARTED) == 1 && playCount == 1)
            {
                UIManager.Instance.gameUIManager.mZone.ftueCoachMessages.SetActive(true);
                Invoke("showPlayShootOutButton", 0.0f);
            }

            if (PlayerPrefs.GetInt(PrefsConsts.FTUE_TUT_GAME_3_STARTED) == 1 && playCount == 3)
            {
                UIManager.Instance.gameUIManager.mZone.ftueCoachMessages.SetActive(true);
                UIManager.Instance.gameUIManager.onShopBtnClick(true);
                Invoke("showShopButtonClick", 0.0f);
            }

            if (PlayerPrefs.GetInt(PrefsConsts.FTUE_TUT_GAME_CONTINUE_STASH_STARTED) == 1 && playCount == 3)
            {
                Invoke("showStashButton", 0.0f);
            }
        }

        void testmethod()
        {
            UIManager.Instance.gameUIManager.mZone.ftueCoachMessages.SetActive(true);
            AllListeners.Instance.coachMsgsListener.ForEach(x =>
            x.onMsgEvent(CoachMsgEvents.DISP_COACH_BALL_STASH_UPGRADE));
        }


        /// <summary>
        /// Replaces the M2G university data with a fresh object before overwriting it, so fields
        /// missing from the response do not keep earlier values. A non-empty list during a week
        /// reset also resets the M2G map state. The optional callback runs after that.
        /// </summary>
        public void getM2GUnivList(UnityAction onComplete = null)
        {
            DashboardManager.Instance.getM2GUnivList((result) =>
            {
                M2GManager.Instance.M2gUnivData = new M2GUnivListData();
                JsonUtility.FromJsonOverwrite(result, M2GManager.Instance.M2gUnivData);
                if(M2GManager.Instance.M2gUnivData.m2gUnivList != null && M2GManager.Instance.M2gUnivData.m2gUnivList.Length > 0 && DashboardManager.Instance.dashboardInfo.isWeekReset)
                {
                    M2GManager.Instance.m2gMapManager.resetM2GExceptUI(false);
                }
                if (onComplete != null)
                {
                    onComplete();
                }
            }
                );
        }

        void showPlayShootOutButton()
        {
            UIManager.Instance.gameUIManager.mZone.ftueCoachMessages.GetComponent<CoachMsgManager>().ShowShootOutButton();
        }

        void showShopButtonClick()
        {
            UIManager.Instance.coachMsgsManager.SwitchToShop();

            AllListeners.Instance.coachMsgsListener.ForEach(x =>
                    x.onMsgEvent(CoachMsgEvents.REM_COACH_CLAIMBAG));
        }

        /// <summary>
        /// Turns the tutorial on for the stash step and sends the coach flow back to the home
        /// button.
        /// </summary>
        void showStashButton()
        {
            GameManager.Instance.tutorialType = Tutorial.ENABLED;
            UIManager.Instance.gameUIManager.mZone.ftueCoachMessages.SetActive(true);

            UIManager.Instance.coachMsgsManager.onHomeBtnClick();
        }

        /// <summary>
        /// Reopens the level-up flow when the "LCU" pref exists and its value lacks "COMPLETE";
        /// with no pref nothing happens.
        /// </summary>
        public void checkForRemainingLevelUpPrizes()
        {
            if (PlayerPrefs.HasKey("LCU"))
            {
                string remainingLvlPrizeUnclaimed = PlayerPrefs.GetString("LCU");
                if (!remainingLvlPrizeUnclaimed.Contains("COMPLETE"))
                {
                    UIManager.Instance.levelUpManager.OnLevelUp(true);
                }
            }
        }


        void checkInAppFraudDetectionRemain()
        {
            List<string> transId = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.notValidedPurchases;

            for (int i = 0; i < transId.Count; i++)
            {
                UIManager.Instance.inAppManager.runFraudDetection(transId[i]);
            }
        }


        /// <summary>
        /// Picks each gear texture by id length. An id of 4 or more characters loads from the
        /// university bundle with the asset name "&lt;universityId&gt;_&lt;symbol&gt;&lt;id&gt;"; a
        /// shorter id loads "&lt;symbol&gt;&lt;id&gt;" from the casual gear bundle. Only the jersey
        /// also needs a non-empty university URL. The textures are then applied to the user
        /// avatar's shared materials.
        /// </summary>
        public void setGearAndBallTextures()
        {
            //Set User ball texture
            EnvironmentManager.Instance.mZone.stash3D.setUserBallTexture(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId);
            AssetBundle bundle = null;

            //Set User Gear Textures
            DashboardInfo info = DashboardManager.Instance.dashboardInfo;

            Texture jerseyTextureUser = null;
            Texture shoesTextureUser = null;
            Texture shortsTextureUser = null;

            string gearBundleUrl = info.AssetBundleData.gearsURL.CasualGearsURL;

            if (tutorialType == Tutorial.ENABLED)
            {
                // In the tutorial, the selected gear ids in the shared dashboard data are
                // overwritten, so every later reader of these fields sees the tutorial gear.
                info.UserProfileData.UserStats.SelectedJerseyId = "2C";
                info.UserProfileData.UserStats.SelectedShoesId = "2C";
                info.UserProfileData.UserStats.SelectedShortsId = "2C";
            }
            string universityBundleURL = string.Empty;

            // The university bundle URL is looked up only for a non-blank university id; otherwise
            // it stays empty.
            if (info.UserProfileData.UserStats.selectedUniversityId.Trim().Length > 0)
            {
                int univBundleId = EnvironmentManager.Instance.getUnivData<int>(univDataRetType.univBundleId, info.UserProfileData.UserStats.selectedUniversityId);

                universityBundleURL = info.AssetBundleData.getUniversityBundleURL(univBundleId);
            }

            if (info.UserProfileData.UserStats.SelectedJerseyId.Length >= 4 && universityBundleURL.Length > 0)
            {
                bundle = AssetBundleManager.Instance.getAssetBundle(universityBundleURL);
                jerseyTextureUser = loadTexture(bundle, true, "J", info.UserProfileData.UserStats.SelectedJerseyId);
            }
            else
            {
                bundle = AssetBundleManager.Instance.getAssetBundle(gearBundleUrl);
                jerseyTextureUser = loadTexture(bundle, false, "J", info.UserProfileData.UserStats.SelectedJerseyId);
            }

            if (info.UserProfileData.UserStats.SelectedShortsId.Length >= 4)
            {
                bundle = AssetBundleManager.Instance.getAssetBundle(universityBundleURL);
                shortsTextureUser = loadTexture(bundle, true, "P", info.UserProfileData.UserStats.SelectedShortsId);
            }
            else
            {
                 bundle = AssetBundleManager.Instance.getAssetBundle(gearBundleUrl);
                 shortsTextureUser = loadTexture(bundle, false, "P", info.UserProfileData.UserStats.SelectedShortsId);
            }

            if (info.UserProfileData.UserStats.SelectedShoesId.Length >= 4)
            {
                bundle = AssetBundleManager.Instance.getAssetBundle(universityBundleURL);
                shoesTextureUser = loadTexture(bundle, true, "S", info.UserProfileData.UserStats.SelectedShoesId);
            }
            else
            {
                bundle = AssetBundleManager.Instance.getAssetBundle(gearBundleUrl);
                shoesTextureUser = loadTexture(bundle, false, "S", info.UserProfileData.UserStats.SelectedShoesId);
            }

            // The user avatar's body renderer is taken as child index 3; gear textures are matched
            // to its materials by the names "Top", "Shorts" and "shoes".
            Renderer userRenderer = BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.transform.GetChild(3).GetComponent<Renderer>();

            C.assignGearTextureToMaterial(userRenderer.sharedMaterials, "Top", jerseyTextureUser);
            C.assignGearTextureToMaterial(userRenderer.sharedMaterials, "Shorts", shortsTextureUser);
            C.assignGearTextureToMaterial(userRenderer.sharedMaterials, "shoes", shoesTextureUser);
        }

        /// <summary>
        /// University textures are looked up by name with the selected university id and an
        /// underscore in front of symbol plus id; casual textures by symbol plus id alone.
        /// </summary>
        Texture loadTexture(AssetBundle bundle, bool univTexture, string symbol, string id)
        {
            if (univTexture)
            {
                return AssetBundleManager.Instance.loadAsset<Texture>(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId + "_" + symbol + id, bundle);
            }

            return AssetBundleManager.Instance.loadAsset<Texture>(symbol + id, bundle);
        }

        /// <summary>
        /// Sets the bot's expected score from the last arena's game time, then takes the AI ball id
        /// and applies it to the rival avatar.
        /// </summary>
        private void generateRandomBallForBot()
        {
            GameResultDataManager.Instance.getExpectedScoreForBot(GameConstants.ATW_GameTime[DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena]);

            string botBallId = GameResultDataManager.Instance.getAIball();

            int botBallType = UnityEngine.Random.Range(1, ItemsDataManager.Instance.ballDataClass.ReturnBallData<int>(ballDataRetType.ballTypeLength, 0));

            setBallTextureForRival(botBallId);
        }

        /// <summary>
        /// Integer Random.Range excludes its upper bound. The normal level is user level -2 to +2,
        /// a sure win +4 to +6 and a sure lose -6 to -4, then clamped to 2..50. For example, user
        /// level 3 with a sure lose draws -3..-1 and becomes 2.
        /// </summary>
        private void generateRandomLevelForBot()
        {
            int userLevel = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.Level;
            int assignedLevel = UnityEngine.Random.Range((userLevel - 2), (userLevel + 3));

            BotWinChance chance = GameResultDataManager.Instance.lastBotWinChanceSaved;

            if (chance == BotWinChance.SURE_WIN)
            {
                assignedLevel = UnityEngine.Random.Range((userLevel + 4), (userLevel + 7));
            }
            else if (chance == BotWinChance.SURE_LOSE)
            {
                assignedLevel = UnityEngine.Random.Range((userLevel - 6), (userLevel - 3));
            }

            assignedLevel = Mathf.Clamp(assignedLevel, 2, 50);
            RivalData.Instance.PL = assignedLevel;
        }

        private void generateRandomAvatarForBot()
        {
            // A rival avatar already set is kept; only -1 gets a new draw. Range(0,10) gives 0–9,
            // so values 0 and 1 (20%) pick model 1 and the rest model 0.
            if (RivalData.Instance.AVATAR == -1)
            {
                int avatarModel = 0;
                int num = UnityEngine.Random.Range(0, 10);
                if (num < 2)
                {
                    avatarModel = 1;
                }
                else
                {
                    avatarModel = 0;
                }
                RivalData.Instance.AVATAR = avatarModel;
            }


            AvatarModel model = (AvatarModel)RivalData.Instance.AVATAR;
            setAvatarForRival(model);
        }

        /// <summary>
        /// Switches the rival's avatar model through the team manager.
        /// </summary>
        public void setAvatarForRival(AvatarModel avatarModel)
        {
            BManager<ChallengeManager>.Instance.teamManager.changeAvatarModelForRival(avatarModel);
        }

        /// <summary>
        /// Puts the ball texture on the rival avatar's child 1 shared material and stores the id in
        /// RivalData, which the multiplayer path later reads back.
        /// </summary>
        public void setBallTextureForRival(string ballID)
        {
            BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.transform.GetChild(1).gameObject.GetComponent<Renderer>().sharedMaterial.mainTexture =
                EnvironmentManager.Instance.mZone.stashItemManager.getBallData(ballID).ballTexture;

            RivalData.Instance.sbID = ballID;
        }

        /// <summary>
        /// Random.value lies in [0,1]. With a probability of 0.3 a roll of 0.25 sets 1 and a roll
        /// of 0.4 sets 0. Because the test is &gt;= 0, a probability of exactly 0 can still pass on
        /// a roll of 0.
        /// </summary>
        private void setBotQuickMatch()
        {
            float probability = UIManager.Instance.getBotData<float>(botDataRetType.quickMatchProbability, 0);
            float randomProbability = UnityEngine.Random.value;
            int random = 0;
            if (probability >= 0 && randomProbability <= probability)
            {
                random = 1;
            }
            else random = 0;
            this.quickMatchWithBot = random;

        }
        /// <summary>
        /// Unlike setBotQuickMatch, a probability of exactly 0 never passes here because the test
        /// is &gt; 0.
        /// </summary>
        private void setBotPicChance()
        {
            float probability = UIManager.Instance.getBotData<float>(botDataRetType.realPicProbability, 0);
            float randomProbability = UnityEngine.Random.value;
            int random = 0;
            if (probability > 0 && randomProbability <= probability)
            {
                random = 1;
            }
            else random = 0;
            this.showPicBot = random;
        }
        /// <summary>
        /// The used-picture list is cleared whenever the total match count is a multiple of 100,
        /// including 0. A -1 id from the manager also turns the bot picture off.
        /// </summary>
        private void setBotPicID()
        {
            if (DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() % 100 == 0)
            {
                BotIDManager.Instance.clearBotIDUsedList();
            }

            this.botPicID = BotIDManager.Instance.getRandomBotID();
            if (this.botPicID == -1)
            {
                this.showPicBot = 0;
            }
        }
        private void setFirstLaunch()
        {
            PlayerPrefs.SetString(PrefsConsts.FIRST_LAUNCH, "Completed");
        }

        /// <summary>
        /// Order matters: managers start, the UI challenge is selected, the home toggle is set, the
        /// engines and end-game listeners start, and the stash counts are shown before the slot
        /// list is padded.
        /// </summary>
        void updateInitInfo()
        {
        


            UIManager.Instance.gameUIManager.credboostManager.manualStart();
            UIManager.Instance.gameUIManager.freeBagManager.StartEngine();
            UIManager.Instance.gameUIManager.swishBagManager.StartEngine();
            BallShopPurchaseManager.Instance.StartEngine();

            onChallengeSelect(Challenge.UI);
            UIManager.Instance.LoadArenaBackgroundImages();

            UIManager.Instance.gameUIManager.mZone.bZone.home.GetComponent<TToggle>().isOn = true;
            UIManager.Instance.gameUIManager.setHomeAnim();
            startEngines();
            activateListeners();

            ProfileData.myStash stashData = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash;
            Debug.Log("my");

            UIManager.Instance.gameUIManager.mZone.bZone.setBagCount(DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.currentNewBagsInStash.Count);
            UIManager.Instance.gameUIManager.mZone.bZone.setStashCount();

            BallArchitectureManager.Instance.setBallsListArray();

            // Pads the rewarded-bag slot list to 4 entries with empty slots. With 1 entry, 3 are
            // added; a list already at 4 or more is left as it is.
            for (int index = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags.Count; index < 4; index++)
            {
                DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags.Add(new SlotRewardedBagInfo());
            }
        }

        /// <summary>
        /// Starts the engines used after login, from M2G ticket generation and billing to ads and
        /// bot ids, then refreshes the week timer and tournament leaderboard.
        /// </summary>
        void startEngines()
        {

            M2GManager.Instance.m2gTicketManager.StartTicketGenerate();
            InAppBillingManager.Instance.startEngine();   //INAPP BILLING
            EloCalculatorManager.Instance.startEngine();
            AchievementController.Instance.StartEngine();
            UIManager.Instance.tournamentManager.StartEngine();
            UIManager.Instance.m2gLeaderboardManager.StartEngine();

            UIManager.Instance.inAppManager.Start_Engine();
            FacebookManager.Instance.startEngine();
            AdManager.Instance.StartEngine();

            BotIDManager.Instance.startEngine();

            // Shows the FB-login success popup when the manager decides it is due; the callback is
            // empty.
            FBLoginManager.Instance.ShowFbLoginSuccessPopUp(() =>
          {
          });

            UIManager.Instance.gameUIManager.updateWeekTimer();
            UIManager.Instance.tournamentManager.GetOnlyLeaderboard();

        }

        void activateListeners()
        {
            UIManager.Instance.gameUIManager.gameEndManager.activateListeners();
           
        }

        void registerUIListeners()
        {

            UIManager ui = UIManager.Instance;

        }

        public void OnGameStart()
        {

        }

        public void OnGameQuit()
        {

        }

        public void OnGameEnd()
        {

            // Reached through the gameStatusListeners broadcast in callGameEnd.
            AppStatusManager.Instance.CurrentAppStatus = AppStatusManager.AppStatus.GamePlayFinish;

        }

        public void downloadingStarted()
        {

        }

        /// <summary>
        /// Reacts only to the URL-list bundle. Its TextAsset is cached in prefs. If the bundle is
        /// missing, the cached copy is used, and with no cache an error popup ends startup. The
        /// URLs are then applied, all initial bundles download in a coroutine, and onAutoLoginDone
        /// runs when that finishes.
        /// </summary>
        public void downloadingComplete(string url)
        {

            if (url.Equals("AssetBundle/aburl_list_and"))
            {

                AssetBundle bundle = AssetBundleManager.Instance.getAssetBundle("AssetBundle/aburl_list_and");
                string urlListString = string.Empty;
                if (bundle != null)
                {
                    TextAsset asset = bundle.LoadAsset<TextAsset>("AssetBundleInfoAndroid");
                    urlListString = asset.text;
                    PlayerPrefs.SetString(PrefsConsts.URL_LIST, urlListString);
                }
                else
                {
                    // The fallback reads the URL_LIST pref, which only an earlier successful
                    // download can have written.
                    urlListString = PlayerPrefs.GetString(PrefsConsts.URL_LIST, urlListString);

                    if (urlListString == null || (urlListString.Trim().Length == 0))
                    {
                        showGenericPopup("GOT STUCK. INTERNET OR SYSTEM ERROR. PLEASE TRY AGAIN.", "NETWORK ERROR", "TRY AGAIN");
                        return;

                    }

                }

                DashboardManager.Instance.dashboardInfo.updateAssetBundleURL(urlListString);


                StartCoroutine(
                AssetBundleManager.Instance.downloadAllInitialAssetBundles(
                    () =>
                    {
                        onAutoLoginDone();
                    }));

                // Removal happens as soon as the download coroutine is started, not when it
                // finishes.
                AllListeners.Instance.Remove(AllListeners.Instance.univDownloadListener, this);
            }

        }

        public void downloadingGoingOn(float percentage)
        {
        }



        /// <summary>
        /// Countdown after a match is made. When timeLeft drops below 0 it runs once: one human in
        /// the match data means a bot game with the around-the-world challenge, otherwise
        /// multiplayer. It then shows player info and recomputes the selected ball's in-game
        /// attributes.
        /// </summary>
        private void Update()
        {
            if (isPlayerMatched)
            {
                timeLeft -= Time.deltaTime;
                if (timeLeft < 0)
                {
                    isPlayerMatched = false;
                    // Zeroed here, so each new match must set timeLeft again before
                    // isPlayerMatched is raised.
                    timeLeft = 0;
                    if (SocketManager.Instance.mpdata.Human.Count == 1)
                    {
                        gameType = GameType.BOT;
                        onChallengeSelect(Challenge.AROUND_THE_WORLD);
                    }
                    else
                    {
                        gameType = GameType.MULTIPLAYER;
                    }
                    hudManager.showPlayersInfo(gameType);
                    BallAttributeCalculator.Instance.calculateInGameAttributes(EnvironmentManager.Instance.mZone.stashItemManager.getBallData(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId));
                }
            }

        }





        #region PLAYER AND CHALLENGE SELECTION

        /// <summary>
        /// Sends the login request; the callback shows a toast reading "Done" or "Fails" that
        /// slides out after two seconds through playAnim.
        /// </summary>
        public void onQuavovelLogin(LogInInfo lInfo)
        {
            APIManager_Backup.Instance.sendLoginRequest(new LogIn(lInfo.emailId, lInfo.password),
            (isLogIn) =>
            {
                showToast();
                Toast.Instance.ShowText(" Login " + (!isLogIn ? "Fails" : "Done"));
                StartCoroutine(playAnim("ToastUp_Anim", "ToastDown_Anim"));

                if (!isLogIn)
                {
                    return;
                }
            }

            );
        }


        /// <summary>
        /// Sends the registration request; either result is reported in a toast that slides out
        /// after two seconds.
        /// </summary>
        public void onRegistration(LogInInfo lInfo)
        {

            APIManager_Backup.Instance.sendRegistrationRequest(new Registration(lInfo.emailId, lInfo.password, lInfo.nickName, lInfo.referralCode),
            (isDone) =>
            {
            showToast();
            if (!isDone)
            {
                Toast.Instance.ShowText("Registration " + (!isDone ? "Fails" : "Successfully"));
                StartCoroutine(playAnim("ToastUp_Anim", "ToastDown_Anim"));
            }
            else
            {
                Toast.Instance.ShowText("Registration Done Successfully");
                StartCoroutine(playAnim("ToastUp_Anim", "ToastDown_Anim"));
            }

        }
            );
        }

        public void onSelectUniversity(int univId)
        {
        }

        public void onUniversityClicked()
        {
        }

        /// <summary>
        /// Sets up a practice session: mode PRACTICE, stash hidden, court and hoop shown, HUD reset
        /// for practice. With the tutorial enabled it loads the tutorial environment and challenge
        /// with the shot meter off. Otherwise it computes ball attributes, loads the challenge
        /// environment and shows the power meter after 1.5 s unless told not to.
        /// </summary>
        public void onPracticeGame(bool _showPowerMeter = true)
        {


            mode = GameMode.PRACTICE;
            EnvironmentManager.Instance.mZone.stash3D.sZone.stashAnimator.SetTrigger(HashId.hideTrigger);

            if (UIManager.Instance.court)
            {
                UIManager.Instance.court.SetActive(true);
            }
            EnvironmentManager.Instance.mZone.sharedHoopGameObject.SetActive(true);
            var gameUIZone = UIManager.Instance.gameUIManager.mZone;
            gameUIZone.infoPanel.playPanel.ArenaSelection.SetActive(false);

            
            hudManager.showPlayersInfo(gameType);
            hudManager.setPlayerInfoInPractice();
            // Practice has no rival, so the rival name on the HUD is blanked.
            hudManager.hZone.rivalInfo.rivalName_InGame.text = string.Empty;

            mZone.hudzone.resetZoneState();

            if (tutorialType == Tutorial.ENABLED)
            {
                UIManager.Instance.gameUIManager.tutorialManager.mZone.resetZoneState();
                hudManager.ResetHud();

                hudManager.hZone.powerMeter.shotMeter.SetActive(false);
                EnvironmentManager.Instance.loadEnvironment(EnvironmentType.TUTORIAL);
                onChallengeSelect(Challenge.TUTORIAL);


            }
            else
            {
                hudManager.ResetHud();
                int modelType = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.AvatarModel;
                if (!NetworkInspector.Instance.isInternetAvailable)
                {
                    // A missing connection only hides the no-internet toast here; practice goes on
                    // offline.
                    NetworkInspector.Instance.hideNoInternetToast();
                }

                BallAttributeCalculator.Instance.calculateInGameAttributes(EnvironmentManager.Instance.mZone.stashItemManager.getBallData(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId));
                // Hides the shot meter's first child; the full meter may come back through
                // showPowermeter 1.5 s later.
                UIManager.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.transform.GetChild(0).SetActive(false);

                if (_showPowerMeter)
                {
                    Invoke("showPowermeter", 1.5f);
                }
                EnvironmentManager.Instance.loadEnvironment(EnvironmentType.CHALLENGE);


                onChallengeSelect(Challenge.PRACTICE);
            }



        }

        public void showPowermeter()
        {
            UIManager.Instance.showPowerMeter();
        }

        public void hidePowerMeter()
        {

            UIManager.Instance.hidePowerMeter();
        }

        /// <summary>
        /// ChallengeManager switches first, then the local copy is updated, so ThreePointerGameIsOn
        /// matches the challenge in use.
        /// </summary>
        public void onChallengeSelect(Challenge challenge)
        {
            BManager<ChallengeManager>.Instance.onChallengeSelect(challenge);
            this.selectedChallenge = challenge;
        }

        /// <summary>
        /// Casts the number straight to Challenge; C# allows a value outside the enum's members,
        /// and it is passed on unchanged.
        /// </summary>
        public void onChallengeSelect(int challengeNumber)
        {

            onChallengeSelect((Challenge)challengeNumber);
        }

        public GameType getGameType()
        {
            return this.gameType;
        }

        /// <summary>
        /// With a game type and at least two humans, the client whose user id matches the first
        /// human is P1 and the other is P2. Bot games, and any case with fewer than two humans,
        /// return P1.
        /// </summary>
        public MP_PlayerID getPlayerID()
        {
            if (this.getGameType() != GameType.NONE && SocketManager.Instance.mpdata.Human.Count >= 2)
            {
                string mytID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
                string userID = SocketManager.Instance.mpdata.Human[0].UID;

                if (mytID.Equals(userID))
                {
                    return MP_PlayerID.P1;
                }
                else
                {
                    return MP_PlayerID.P2;
                }
            }
            else
            {
                return MP_PlayerID.P1;
            }
        }



        public void onSelectArena()
        {
            // Hides every child of the bucket-challenge root except the arena selection screen,
            // then shows that screen and stops avatar touch rotation.
            foreach (Transform mTransform in mZone.bucketchallenge.mobj)
            {
                if (mTransform != null && mTransform != mZone.bucketchallenge.arenaSelectionScreen.transform)
                {
                    mTransform.SetActive(false);
                }
            }
            mZone.bucketchallenge.arenaSelectionScreen.SetActive(true);
            BManager<ChallengeManager>.Instance.teamManager.setTouchToRotateAvatar(false);

        }

        /// <summary>
        /// Opens the play-server socket and attaches the handlers for connection, circle, shot,
        /// rematch, chat, other-message, ready and player-left events.
        /// </summary>
        public void createPlayServerSocketConnection(string DN)
        {
            SocketManager.Instance.createSocketConnection(SocketConst.PUBLIC_DNS, DN);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_CLOSE, SocketOpenPlayServer);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_OPEN, SocketClosePlayServer);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_ERROR, SocketErrorPlayServer);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_SERVER_CIRCLE_FOUND, OnServerCircleFound);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_SERVER_CIRCLE_CLOSED, OnServerCircleClosed);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_LISTEN, OnMessageReceived);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_LISTEN_BLOCK, onListeningBlock);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_LISTEN_MOVE, onListeningMove);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_LISTEN_SHOOT, onListeningShoot);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_LISTEN_REMATCH, onListeningRematch);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_LISTEN_REMATCH_RESPONSE, onListeningRematchResponse);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_LISTEN_CHAT, onListeningChatResponse);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_LISTEN_OTHER, onListeningOtherResponse);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_LISTEN_READY_TO_PLAY, onListeningReadyPlayResponse);
            SocketManager.Instance.playServerSocket.On(SocketConst.ACTION_PLAYER_LEFT, OnPlayerLeft);
        }

        /// <summary>
        /// During a PWF match the multiplayer data is kept, since onArenaSelection reads its match
        /// id.
        /// </summary>
        public void clearMPData()
        {
            if (!isPWF && SocketManager.Instance.mpdata != null)
                SocketManager.Instance.mpdata.reset();
        }

        /// <summary>
        /// The manual-close flags are set before both sockets are disconnected, so they are already
        /// raised when each disconnect runs.
        /// </summary>
        void disconnectSocketsIfConnected()
        {
            SocketManager.Instance.isHubSocketClosedManually = true;
            SocketManager.Instance.isPlaySocketClosedManually = true;
            SocketManager.Instance.disconnectSocketConnection(SocketManager.Instance.playServerSocket);
            SocketManager.Instance.disconnectSocketConnection(SocketManager.Instance.mpHubSocket);
        }

        /// <summary>
        /// Resets state for a new matchmaking round. The PWF match id is saved, old sockets are
        /// closed, status goes to none, rematches reset, and bot options are rolled from the third
        /// match onward. A hub socket opens unless in PWF, and the arena's bank shots and a shot
        /// position are generated.
        /// </summary>
        public void onArenaSelection()
        {
            FBFriendManager.Instance.pwfChalDeclineMode = PwfChallengeDeclineMode.AUTO;
            GameResultDataManager.Instance.setAIBallCalcDone(false);
            GameResultDataManager.Instance.setPredefinedResultForFirstFewMatches();
            if (isPWF)
            {
                // Read before the sockets are disconnected and the match data cleared below.
                tempMatchID = SocketManager.Instance.mpdata.M_ID;
            }
            disconnectSocketsIfConnected();

            AppStatusManager.Instance.CurrentAppStatus = AppStatusManager.AppStatus.none;

            UIManager.Instance.gameUIManager.findRivalManager.mzone.cancelButton.SetActive(false);
            rematchCount = 0;
            clearMPData();
            mode = GameMode.BUCKET_CHLNG;

            int playCount = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();

            // In the first two matches bot pictures are off and the quick-match and picture rolls
            // are skipped, so quickMatchWithBot keeps its earlier value.
            if (playCount < 2)
            {
                showPicBot = 0;
            }
            else
            {
                setBotQuickMatch();
                setBotPicChance();
                setBotPicID();
            }

            if (!isPWF)
            {
                SocketManager.Instance.createSocketConnection(SocketConst.MULTIPLAYER_HUB_DNS, SocketConst.MULTIPLAYER_HUB_URL);
                SocketManager.Instance.mpHubSocket.On(SocketConst.ACTION_CLOSE, SocketCloseMPHub);
                SocketManager.Instance.mpHubSocket.On(SocketConst.ACTION_OPEN, SocketOpenMPHub);
                SocketManager.Instance.mpHubSocket.On(SocketConst.ACTION_ERROR, SocketErrorMPHub);
                SocketManager.Instance.mpHubSocket.On(SocketConst.ACTION_HUB_CIRCLE_CLOSED, OnHUBCircleClosed);
                SocketManager.Instance.mpHubSocket.On(SocketConst.ACTION_HUB_CIRCLE_FOUND, OnHUBCircleFound);
            }

            // Bank shots are built locally for the last arena. In multiplayer, P1's list is later
            // sent and the other client rebuilds its own from that string.
            BankShotsManager.Instance.bankShotListGenerator(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
            // Integer Range excludes 3, so the index is 0, 1 or 2.
            shotPositionIndex = UnityEngine.Random.Range(0, 3);

        }

        public void SocketOpenPlayServer(SocketIO.SocketIOEvent e)
        {
        }

        public void SocketErrorPlayServer(SocketIO.SocketIOEvent e)
        {
        }

        public void SocketClosePlayServer(SocketIO.SocketIOEvent e)
        {
        }

        public void SocketOpenMPHub(SocketIO.SocketIOEvent e)
        {
        }

        public void SocketErrorMPHub(SocketIO.SocketIOEvent e)
        {
        }

        public void SocketCloseMPHub(SocketIO.SocketIOEvent e)
        {
        }

        public void OnHUBCircleFound(SocketIO.SocketIOEvent e)
        {

        }

        public void OnHUBCircleClosed(SocketIO.SocketIOEvent e)
        {
            // Runs as a coroutine so the rival's gear textures have time to load before the match
            // is shown.
            StartCoroutine(HUBCircleClosed_Coroutine(e));
        }

        /// <summary>
        /// One human means a bot: its ball and avatar are generated, the bot picture id is marked
        /// used if shown, and AI gear loads. Otherwise the rival's stored ball, avatar and gear are
        /// applied. After 4 seconds, missing gear switches the rival to casual gear and waits 1
        /// more second. Then the match is raised for Update's countdown and the play UI is shown.
        /// </summary>
        IEnumerator HUBCircleClosed_Coroutine(SocketIO.SocketIOEvent e)
        {

            if (SocketManager.Instance.mpdata.Human.Count == 1)
            {
                gameType = GameType.BOT;
                string userName = RivalData.Instance.UN;

                generateRandomBallForBot();
                generateRandomAvatarForBot();

                if (showPicBot == 1)
                {
                    BotIDManager.Instance.addBotIDUsedWithID(botPicID);
                }


                StartCoroutine(BManager<ChallengeManager>.Instance.teamManager.setRivalGearTextures_AI());
            }
            else
            {
                gameType = GameType.MULTIPLAYER;
                setBallTextureForRival(RivalData.Instance.sbID);
                AvatarModel model = (AvatarModel)RivalData.Instance.AVATAR;
                setAvatarForRival(model);
                StartCoroutine(BManager<ChallengeManager>.Instance.teamManager.setRivalGearTextures());
            }

            yield return new WaitForSeconds(4.0f);
            Texture jerseyTextureRival = BManager<ChallengeManager>.Instance.teamManager.rivalJerseyTexture;
            Texture shoeTextureRival = BManager<ChallengeManager>.Instance.teamManager.rivalShoesTexture;
            Texture shortTextureRival = BManager<ChallengeManager>.Instance.teamManager.rivalShortsTexture;
            // Any one missing rival texture switches the whole rival to casual gear.
            if (jerseyTextureRival == null || shoeTextureRival == null || shortTextureRival == null)
            {
                TeamManager.isCasualGearRival = true;
                StopCoroutine(BManager<ChallengeManager>.Instance.teamManager.setRivalGearTextures_AI());
                StopCoroutine(BManager<ChallengeManager>.Instance.teamManager.setRivalGearTextures());
                BManager<ChallengeManager>.Instance.teamManager.setAIPlayerAndGears();
                yield return new WaitForSeconds(1.0f);
            }



            // 4.3 s for Update's countdown, started by isPlayerMatched just below.
            timeLeft = 4.3f;

            isRivalOutOfGame = false;
            isPlayerMatched = true;
            // The id stored here is what StartRematch extends with "_" and the rematch count.
            tempMatchID = SocketManager.Instance.mpdata.M_ID;
           
            UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);
            BManager<ChallengeManager>.Instance.uiAvatarRuleManager.onChangedArenaLoadingCompleted();
            UIManager.Instance.gameUIManager.findRivalManager.showInfoPlayers(gameType);
            UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.FindTheRival.transform.GetChild(1).SetActive(true);
            yield return new WaitForSeconds(0);
        }

        public void OnServerCircleFound(SocketIO.SocketIOEvent e)
        {
        }

        /// <summary>
        /// Three cases. Before the game, fewer than two humans in the event shows a network-error
        /// toast and returns to the arena after 1 s. Before the game with more than one human in
        /// the match data, the match is set to around-the-world and P1 sends the shared bank shots
        /// and shot position. Mid-game after the rival left, it is a rejoin and the local score is
        /// resynced.
        /// </summary>
        public void OnServerCircleClosed(SocketIO.SocketIOEvent e)
        {
            // This count comes from the event itself; the later checks use the stored match data.
            int totalPlayer = e.data["Human"].Count;
            if (totalPlayer < 2 && AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.none)
            {
                showToast();
                Toast.Instance.ShowText("NETWORK ERROR!!");
                StartCoroutine(playAnim("ToastUp_Anim", "ToastDown_Anim"));
                Invoke("returnToHome", 1.0f);
                return;
            }

            if (AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.none)
            {

                if (SocketManager.Instance.mpdata.Human.Count > 1)
                {
                    timeLeft = 4.0f;
                    mode = GameMode.BUCKET_CHLNG;
                    onChallengeSelect(Challenge.AROUND_THE_WORLD);

                    if (getPlayerID() == MP_PlayerID.P1)
                    {
                        // Sent as "<BACKBOARD_BONUS_TIMER>,<list>"; onListeningOtherResponse
                        // strips the prefix and rebuilds the same bank-shot list on the other
                        // client.
                        GameManager.Instance.sendOtherMessage(SocketConst.BACKBOARD_BONUS_TIMER + "," + BankShotsManager.Instance.getBankShotString());
                        GameManager.Instance.sendOtherMessage(SocketConst.SHOT_POSITION_INDEX + "," + shotPositionIndex);
                    }

                }
                else
                {
                    // The event listed two or more humans but the stored match data does not: the
                    // match fee is refunded and the UI goes back to arena selection.
                    GameUIZone gameUIZone = UIManager.Instance.gameUIManager.mZone;
                    CurrencyManager.Instance.addCurrency(CurrencySourceType.NULL, UIManager.Instance.gameUIManager.findRivalManager.mzone.currencyType, UIManager.Instance.gameUIManager.findRivalManager.mzone.matchFees, true);
                    UIManager.Instance.gameUIManager.showUserInfo();
                    gameUIZone.infoPanel.playPanel.FindTheRival.SetActive(false);
                    gameUIZone.infoPanel.playPanel.ArenaSelection.SetActive(true);
                    UIManager.Instance.gameUIManager.hudManager.ResetHud();
                    gameUIZone.setGameUI(false, true, true);
                }
            }
            else if (SocketManager.Instance.mpdata.Human.Count > 1 && AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.GamePlayStart && hasRivalLeft)
            {
                hasRivalLeft = false;
                // "SYNC_NOW" as the third field makes the receiver set the rival score at once
                // instead of storing it as a received score.
                GameManager.Instance.sendOtherMessage(SocketConst.OTHER_MSG_SCORE + "," + ScoreManager.Instance.scoreInfoUser.score + ",SYNC_NOW");
                showToast();
                string rivalnName = RivalData.Instance.NN;
                Toast.Instance.ShowText(rivalnName + " HAS REJOINED THE GAME");
                StartCoroutine(playAnim("ToastUp_Anim", "ToastDown_Anim"));
            }
        }

        public void destroyToast() {
            UIManager.Instance.gameUIManager.destroyInGameToast();
         }

        public void OnNewPlayerJoined(SocketIO.SocketIOEvent e)
        {
        }

        public void OnYouLeft(SocketIO.SocketIOEvent e)
        {
        }

        /// <summary>
        /// Only mid-game: raises hasRivalLeft so a later circle event can be treated as a rejoin,
        /// shows a toast, and ends the game after 2 s if the rival had already sent the game-kill
        /// message.
        /// </summary>
        public void OnPlayerLeft(SocketIO.SocketIOEvent e)
        {
           

            if (AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.GamePlayStart)
            {
                hasRivalLeft = true;
                showToast();
                Toast.Instance.ShowText("YOUR OPPONENT HAS LEFT THE GAME");
                StartCoroutine(playAnim("ToastUp_Anim", "ToastDown_Anim"));

                if (isRivalOutOfGame)
                {
                    Invoke("callGameEnd", 2.0f);
                }
            }
        }

        public void OnMessageReceived(SocketIO.SocketIOEvent e)
        {
        }

        /// <summary>
        /// Sends the leave action on the play socket when one exists; with no socket nothing is
        /// sent.
        /// </summary>
        public void leavePlayCircleMP()
        {
            if (SocketManager.Instance.playServerSocket != null)
            {
                SocketManager.Instance.sendMessage(SocketManager.Instance.playServerSocket, ((SocketConst.ACTION_LEAVE)).ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Parses the rival's shot, bumps and shows the rival shot count, and hands the shot to the
        /// current rule manager.
        /// </summary>
        public void onListeningShoot(SocketIO.SocketIOEvent e)
        {
            string jsonString = e.data.ToString();
            ShootInfo shootInfo = JsonUtility.FromJson<ShootInfo>(jsonString);
            otherPlayerCount++;
            mZone.RivalHits.text = string.Empty + otherPlayerCount;
            BManager<ChallengeManager>.Instance.getRuleManager().onListeningShoot(shootInfo);
        }

        public void onListeningBlock(SocketIO.SocketIOEvent e)
        {
        }

        public void onListeningMove(SocketIO.SocketIOEvent e)
        {
        }

        public void onListeningRematch(SocketIO.SocketIOEvent e)
        {
        }

        /// <summary>
        /// Overwrites the stored rematch data from the event and leaves the current play circle in
        /// both cases. Only the task "accept" starts a rematch; any other task is handled as a
        /// timeout.
        /// </summary>
        public void onListeningRematchResponse(SocketIO.SocketIOEvent e)
        {
            string jsonString = e.data.ToString();

            JsonUtility.FromJsonOverwrite(jsonString, SocketManager.Instance.rematchdata);

            leavePlayCircleMP();
            if (SocketManager.Instance.rematchdata.Task.Equals("accept"))
            {

                StartRematch();
            }
            else
            {
                RematchGotTimeout();
            }
        }

        public void onListeningOtherResponse(SocketIO.SocketIOEvent e)
        {
            // ToString on the JSON field gives its JSON text, so a string message keeps its
            // surrounding quotes. That is why quotes are stripped from the split parts below.
            JSONObject mObj = e.data["msg"];
            string rID = mObj.ToString();
            // Score, game-kill, boost and score-request messages count only during play;
            // last-shot, bank-shot and shot-position messages are handled at any time. Matching
            // uses Contains, so one message can trigger more than one branch.
            if (AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.GamePlayStart)
            {
                // Score messages look like "<OTHER_MSG_SCORE>,12,SYNC_NOW" in quotes. After the
                // split, part 1 gives 12 and part 2 carries the optional "SYNC_NOW" marker once
                // its quote is removed.
                if (rID.Contains(SocketConst.OTHER_MSG_SCORE))
                {
                    string[] strList = new string[] { string.Empty };
                    strList = rID.Split(new char[] { ',' });

                    strList[1] = strList[1].Replace("\"", string.Empty);
                    int rivalScore = 0;

                    // A part that does not parse leaves rivalScore at 0.
                    int.TryParse(strList[1], out rivalScore);

                    strList[2] = strList[2].Replace("\"", string.Empty);

                    if (strList[2].Contains("SYNC_NOW"))
                    {
                        ScoreManager.Instance.scoreInfoRival.score = rivalScore;
                        hudManager.hZone.rivalInfo.rivalScore.text = rivalScore.ToString();
                    }
                    else
                    {
                        // Without SYNC_NOW the score is only recorded as received, for
                        // ScoreManager to use.
                        ScoreManager.Instance.isRivalScoreReceived = true;
                        ScoreManager.Instance.rivalScoreReceived = rivalScore;


                    }
                }

                if (rID.Contains(SocketConst.OTHER_MSG_GAME_KILL))
                {
                    isRivalOutOfGame = true;
                    UIManager.Instance.gameUIManager.gameEndManager.mZone.ChangeRematchAndChatStatus(false);
                }

                if (rID.Contains(SocketConst.OTHER_MSG_BOOST))
                {
                    ScoreManager.Instance.rivalStartBooster();
                }

                // The rival asked for the local score, so it is sent back with SYNC_NOW so the
                // rival applies it at once.
                if (rID.Contains(SocketConst.OTHER_MSG_ASK_RIVAL_SCORE))
                {
                    GameManager.Instance.sendOtherMessage(SocketConst.OTHER_MSG_SCORE + "," + ScoreManager.Instance.scoreInfoUser.score + ",SYNC_NOW");
                }
            }

            if (rID.Contains(SocketConst.OTHER_MSG_LAST_SHOT_START))
            {
                GameEndWaitTimeManager.Instance.setGameEndStatusForPlayer(PlayerType.RIVAL, false);
            }

            if (rID.Contains(SocketConst.BACKBOARD_BONUS_TIMER))
            {
                string bankShotString = string.Empty;
                // Removes the "<BACKBOARD_BONUS_TIMER>," prefix and passes the rest to the
                // bank-shot manager to rebuild the list P1 generated.
                bankShotString = rID.Replace((SocketConst.BACKBOARD_BONUS_TIMER + ","), string.Empty);
                BankShotsManager.Instance.generateBankShotsListFromString(bankShotString);
            }

            // "<SHOT_POSITION_INDEX>,2" sets the index to 2; an unparsable value sets it to 0.
            if (rID.Contains(SocketConst.SHOT_POSITION_INDEX))
            {
                string shotPosBankShotString = string.Empty;
                string[] strList = new string[] { string.Empty };
                strList = rID.Split(new char[] { ',' });

                int shotPositionFromServer = 0;

                strList[1] = strList[1].Replace("\"", string.Empty);
                int.TryParse(strList[1], out shotPositionFromServer);

                shotPositionIndex = shotPositionFromServer;
            }

        }

        /// <summary>
        /// Deserializes the chat payload and passes only the message text to the chat manager.
        /// </summary>
        public void onListeningChatResponse(SocketIO.SocketIOEvent e)
        {
            string jsonString = e.data.ToString();
            ChatInfo chatInfo = JsonUtility.FromJson<ChatInfo>(jsonString);

            ChatManager.Instance.GetRivalChatMessage(chatInfo.message);

        }

        public void OnMessageReceivedFromAlink(SocketIO.SocketIOEvent e)
        {
        }

        public void OnAlinkDisconnected(SocketIO.SocketIOEvent e)
        {
        }

        /// <summary>
        /// Sends the shot as JSON on the play socket, then bumps and shows the local shot count.
        /// </summary>
        public void onShoot(ShootInfo shootInfo)
        {
            string jsonString = JsonUtility.ToJson(shootInfo);
            SocketManager.Instance.sendMessage(SocketManager.Instance.playServerSocket, (SocketConst.ACTION_SHOOT), jsonString);
            myCount++;
            mZone.playerHits.text = string.Empty + myCount;
        }

        /// <summary>
        /// Wraps the text in a ChatInfo so the rival's onListeningChatResponse can deserialize it.
        /// </summary>
        public void onChatMessage(string message)
        {
            ChatInfo chatInfo = new ChatInfo();
            chatInfo.message = message;
            string chatInfoJSON = JsonUtility.ToJson(chatInfo);

            SocketManager.Instance.sendMessage(SocketManager.Instance.playServerSocket, (SocketConst.ACTION_CHAT), chatInfoJSON);
        }

        /// <summary>
        /// Sends an accept rematch request only when the match data holds more than one human; in a
        /// bot match nothing is sent.
        /// </summary>
        public void OnRematch()
        {
            if (SocketManager.Instance.mpdata.Human.Count > 1)
            {
                RematchData rematchData = new RematchData(SocketConst.REMATCH_TASK_ACCEPT);

                string rematchRequestJSON = JsonUtility.ToJson(rematchData);

                SocketManager.Instance.sendMessage(SocketManager.Instance.playServerSocket, ((SocketConst.ACTION_REMATCH)).ToString(), rematchRequestJSON);
            }
        }

        /// <summary>
        /// Starts a rematch. Status goes back to none and the match id becomes the stored id plus
        /// "_" and the new count; for example, stem "m" on the second rematch gives "m_2". A human
        /// rematch also takes the circle id from the rematch data and sends a join. HUD, UI and
        /// chat are then reset for the new match.
        /// </summary>
        private void StartRematch(bool fromBOT_Request = false)
        {

            AppStatusManager.Instance.CurrentAppStatus = AppStatusManager.AppStatus.none;

            rematchCount++;
            SocketManager.Instance.mpdata.M_ID = tempMatchID + "_" + rematchCount;

            if (!fromBOT_Request)
            {
                SocketManager.Instance.mpdata.CID = SocketManager.Instance.rematchdata.CID;

                JoinRequestInfo joinInfo = new JoinRequestInfo(SocketManager.Instance.mpdata.CID, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.EmailId, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName);
                string jsonstring = JsonUtility.ToJson(joinInfo);
                SocketManager.Instance.sendMessage(SocketManager.Instance.playServerSocket, SocketConst.ACTION_JOIN, jsonstring);
            }

            UIManager.Instance.gameUIManager.hudManager.clearScoreText();
            UIManager.Instance.gameUIManager.onRematchStart();
            
            ChatManager.Instance.OnRematchAccepted();
            FBFriendManager.Instance.pwfChalDeclineMode = PwfChallengeDeclineMode.AUTO;
        }

        /// <summary>
        /// Bot rematch: skips the join, forces a bot game with the around-the-world challenge, and
        /// reopens the pause menu and HUD animation.
        /// </summary>
        public void StartRematch_BOT()
        {
            StartRematch(true);
            gameType = GameType.BOT;
            onChallengeSelect(Challenge.AROUND_THE_WORLD);

            UIManager.Instance.gameUIManager.mZone.pMPanel.pauseMenu.SetActive(true);
            UIManager.Instance.gameUIManager.hudManager.PlayHUDAnim("HUD");

        }

        /// <summary>
        /// Charges the coin cost of the last played arena in its own currency type.
        /// </summary>
        private void DeductCurrency()
        {
            ArenaSelection arenaData = UIManager.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);

            CurrencyManager.Instance.subtractCurrency(arenaData.coinCost.type, arenaData.coinCost.count);
        }

        private void RematchGotTimeout()
        {
            ChatManager.Instance.RematchGotTimeout();
        }

        /// <summary>
        /// Wraps the text as {"msg": text} and sends it under the "other" action, which the
        /// receiver reads back from e.data["msg"]. With no play socket it returns and sends
        /// nothing.
        /// </summary>
        public void sendOtherMessage(string msg)
        {
            if (SocketManager.Instance.playServerSocket == null)
            {
                return;
            }

            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("msg", msg);

            JSONObject jsonData = new JSONObject(data);

            SocketManager.Instance.playServerSocket.Emit((SocketConst.ACTION_OTHER), jsonData);
        }

        /// <summary>
        /// Sends ready and arms a 3-second fallback, so the rule manager learns that the players
        /// are ready even if the rival's reply never comes.
        /// </summary>
        public void sendReadyToPlayMessage()
        {
            SocketManager.Instance.sendMessage(SocketManager.Instance.playServerSocket, ((SocketConst.ACTION_READY_TO_PLAY)).ToString(), string.Empty);

            Invoke("readyPlayTimeOut", 3.0f);
        }

        /// <summary>
        /// Fallback for sendReadyToPlayMessage; acts only in a multiplayer bucket challenge.
        /// </summary>
        void readyPlayTimeOut()
        {
            if (mode == GameMode.BUCKET_CHLNG && gameType == GameType.MULTIPLAYER)
            {
                BManager<ChallengeManager>.Instance.getRuleManager().onPlayersReady();
            }
        }

        public void onListeningReadyPlayResponse(SocketIO.SocketIOEvent e)
        {
            string jsonString = e.data.ToString();

            // The reply cancels the pending fallback, so a reply within 3 seconds triggers
            // onPlayersReady once.
            CancelInvoke("readyPlayTimeOut");

            if (mode == GameMode.BUCKET_CHLNG && gameType == GameType.MULTIPLAYER)
            {
                BManager<ChallengeManager>.Instance.getRuleManager().onPlayersReady();
            }


        }



        #endregion


        #region HELPER FUNCTION


        /// <summary>
        /// Every call creates a new toast on the game canvas; toastPopUp then points at the newest,
        /// which is the one playToastAnim closes.
        /// </summary>
        public void showToast()
        {

            toastPopUp = Instantiate(mZone.Toast);
            toastPopUp.transform.SetParent(UIManager.Instance.gameUIManager.mZone.canvas, false);

        }

        /// <summary>
        /// Only the closing animation acts, by setting "exit" on the newest toast's animator;
        /// "ToastUp_Anim" does nothing.
        /// </summary>
        public void playToastAnim(string animName)
        {
            if (animName.Equals("ToastUp_Anim"))
            {
            }
            else
            {
                toastPopUp.GetComponentInChildren<Animator>().SetBool("exit", true);

            }
        }

        public GameObject toastPopUp;
        GameObject internetToastPopUp;

        public void playInternetToastAnim(string animName)
        {
            if (animName.Equals("ToastUp_Anim"))
            {
            }
            else
            {
                internetToastPopUp.GetComponentInChildren<Animator>().SetBool("exit", true);

            }
        }

        /// <summary>
        /// Shows one internet toast at a time; it is not recreated while the field still refers to
        /// a live object. It goes under the parent of an object named "LoadingManager" when one
        /// exists, otherwise under the game canvas. The no-network icon appears only for the two
        /// network-error texts.
        /// </summary>
        public void showInternetToastWithText(string text)
        {
            if (internetToastPopUp != null)
            {
                return;
            }

            internetToastPopUp = GameObject.Instantiate(mZone.Toast);
            Transform canvas = GameObject.Find("LoadingManager") != null ? GameObject.Find("LoadingManager").transform.parent :UIManager.Instance.gameUIManager.mZone.canvas;
            internetToastPopUp.transform.SetParent(canvas, false);

            internetToastPopUp.GetComponent<ToastZone>().toastMessage.text = text;

            if (text.Equals("NO INTERNET CONNECTION!") || text.Equals("NETWORK ERROR!!"))
            {
                internetToastPopUp.GetComponent<ToastZone>().noNetImage.SetActive(true);
            }
            else
            {
                internetToastPopUp.GetComponent<ToastZone>().noNetImage.SetActive(false);
            }
            playInternetToastAnim("ToastUp_Anim");
        }

        /// <summary>
        /// Plays the first animation, waits two seconds, then the second; callers pass up then
        /// down, so the toast closes after two seconds.
        /// </summary>
        public IEnumerator playAnim(string text1, string text2)
        {

            playToastAnim(text1);
            yield return new WaitForSeconds(2.0f);
            playToastAnim(text2);
        }

        /// <summary>
        /// Stops the match timer, clears its text, tells game-status listeners the game ended, then
        /// reports the result to result listeners through OnUserWin with both scores.
        /// </summary>
        public void callGameEnd()
        {
            TimerController.Instance.timerIsRunning = false;
            UIManager.Instance.gameUIManager.hudManager.hZone.timerInfo.timer.text = string.Empty;
            AllListeners.Instance.gameStatusListeners.ForEach(x => { x.OnGameEnd(); });
            AllListeners.Instance.gameResultListeners.ForEach(x => x.OnUserWin(ScoreManager.Instance.scoreInfoUser, ScoreManager.Instance.scoreInfoRival));


        }


        /// <summary>
        /// Returns to the arena screen and closes the play socket, raising its manual-close flag
        /// first.
        /// </summary>
        private void returnToHome()
        {
            UIManager.Instance.gameUIManager.findRivalManager.returnToArena();
            SocketManager.Instance.isPlaySocketClosedManually = true;
            SocketManager.Instance.disconnectSocketConnection(SocketManager.Instance.playServerSocket);
        }


        #endregion

        #region LOADING ON APP FOCUS


        /// <summary>
        /// Pause and resume. During timed, non-tutorial play the pause time is recorded, and on
        /// resume the elapsed seconds are taken off the match timer. A bot's score is advanced by
        /// its rate times those seconds, capped at its final score. Every resume also starts the
        /// loading overlay and the dashboard refresh.
        /// </summary>
        void OnApplicationPause(bool isPaused)
        {
            Debug.Log("(*&&&&&*& GameManager OnApplicationPause.. " + isPaused);

            UIManager.Instance.gameUIManager.freeBagManager.OnApplicationPauseFromGameManager(isPaused);
            UIManager.Instance.tournamentManager.OnApplicationPauseFromGameManager(isPaused);

            if (AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.GamePlayStart && mode != GameMode.TUTORIAL && TimerController.Instance.timerIsRunning )
            {
                if (isPaused)
                {
                    timeWhenOutOfFocus = DateTime.UtcNow;
                }
                else
                {
                    double deltaTimeSpan = (DateTime.UtcNow - timeWhenOutOfFocus).TotalSeconds;
                    TimerController.Instance.deductAppBackgroundTime((float)deltaTimeSpan);
                    if (gameType == GameType.BOT)
                    {
                        // Score Calculation.

                        float scorePerSecond = GameResultDataManager.Instance.getScorePerSecond();
                        // Truncated to an int. For example, 0.5 points per second over 30 s adds
                        // 15, so a rival at 40 reaches 55, or 50 if the final score is 50.
                        int scoreToAdd = (int)(scorePerSecond * deltaTimeSpan);
                        int finalvalue = ScoreManager.Instance.scoreInfoRival.score + scoreToAdd;

                        if (finalvalue > GameResultDataManager.Instance.getFinalScoreForAI())
                        {
                            finalvalue = GameResultDataManager.Instance.getFinalScoreForAI();
                        }
                        ScoreManager.Instance.scoreInfoRival.score = finalvalue;
                        hudManager.hZone.rivalInfo.rivalScore.text = ScoreManager.Instance.scoreInfoRival.score.ToString();
                    }
                }
            }
            if (!isPaused)
            {
                // Raised before the overlay coroutine starts, so the overlay keeps running until
                // the refresh callback below clears it.
                enableLoadingScreenOnFocusStatus = true;
                StartCoroutine(EnableLoadingScreenOnFocus());

                DashboardInfo tempDashboard = DashboardManager.Instance.dashboardInfo;
                Debug.LogError("Dashboard must go for get after app is resumed... &*(&(&*&*&(*&(*&*(&*^&*^&*%^&%&^%&^%^&^&%^&");
                string dashboardInfoBeforeGoingtoBGStrng = JsonUtility.ToJson(tempDashboard);
                // Refreshes the dashboard on resume. A forced update returns early without
                // clearing the loading flag or notifying OnFocusAPICompleted, so the overlay runs
                // until its own bar reaches 100%.
                DashboardManager.Instance.GetOnFocusAPI((focusResult) =>
                {
                    Debug.Log("..............On Focus response: " + focusResult);
                    if (checkIfDownloadSuccesful(focusResult))
                    {
                        JsonUtility.FromJsonOverwrite(focusResult, DashboardManager.Instance.dashboardInfo);
                        liveEventTimeCtrlr.setDashboardSyncTime();
                        liveEventTimeCtrlr.updateTimer();
                    }
                    if (VersionChecker.isNewUpdateAvailable(DashboardManager.Instance.dashboardInfo.updateInfo))
                    {
                        showUpdatePopup(DashboardManager.Instance.dashboardInfo.updateInfo.Description, "UPDATE AVAILABLE", "UPDATE");
                        if (DashboardManager.Instance.dashboardInfo.updateInfo.ForceUpdate.Equals("1"))
                        {
                            UIManager.Instance.loadingManger.CancelInvoke("ShowLoadSceneDummy");
                            return;
                        }

                    }
                    // A full auto-login runs only when the timestamp check passes; a week reset
                    // also clears tournament and M2G leaderboard data. The loading flag is cleared
                    // after that login or right away when it is skipped.
                    if (DashboardManager.Instance.dashboardInfo.checkTimeStamp_OnlineLatest())
                    {
                        DashboardManager.Instance.sendAutoLoginRequest((a) =>
                        {

                            AllListeners.Instance.dashboardListener.ForEach(x => x.OnDashboardDownloadCompleted());
                            if (DashboardManager.Instance.dashboardInfo.weekReset.Equals("true")){
                                UIManager.Instance.tournamentManager.resetAllData();
                                UIManager.Instance.m2gLeaderboardManager.resetAllData();
                            }
                            UIManager.Instance.gameUIManager.updateWeekTimer();
                            enableLoadingScreenOnFocusStatus = false;

                        });
                    }
                    else
                    {
                        enableLoadingScreenOnFocusStatus = false;
                    }

                    Debug.Log("OnFocusAPI Completed should be called");

                    // Sent as soon as the focus response is handled, so it can arrive before the
                    // auto-login above finishes.
                    AllListeners.Instance.dashboardListener.ForEach(x => { x.OnFocusAPICompleted(); });

                });
            }

        }

        /// <summary>
        /// Fake loading bar after a resume. It is skipped for a focus event in the first 6 s after
        /// startup, when the home screen is inactive, on return from FB login, with settings or the
        /// claim panel open, during play or a purchase, or once after a notification popup. The bar
        /// then fills until the refresh clears the flag or it reaches 100%.
        /// </summary>
        IEnumerator EnableLoadingScreenOnFocus()
        {
            if (firstLaunch)
            {
                // Only the first qualifying event clears firstLaunch; a first focus after 6
                // seconds leaves it set but passes this check.
                if (Time.realtimeSinceStartup < 6.0f)
                {
                    firstLaunch = false;
                    yield break;
                }
            }
            if (!UIManager.Instance.homeScreenDisplayManager.gameObject.activeSelf)
            {
                yield break;
            }
            if (AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.FBLoginStarted)
            {
                AppStatusManager.Instance.CurrentAppStatus = AppStatusManager.AppStatus.FBLoginReturned;
                yield break;
            }
            if (UIManager.Instance.settingsManager.gameObject.activeInHierarchy || UIManager.Instance.gameUIManager.credboostManager.mZone.claimAmountPanel.myObj.activeInHierarchy)
            {
                yield break;
            }
            if (AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.GamePlayStart || AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.InAppOnProcess)
            {
                yield break;
            }

            if (UIManager.Instance.notificationPopupCame)
            {
                UIManager.Instance.notificationPopupCame = false;
                yield break;
            }
            UIManager.Instance.loadingManger.SetActive(true);
            UIManager.Instance.loadingManger.mZone.progressBar.SetActive(true);
            UIManager.Instance.loadingManger.mZone.percShow.SetActive(true);
            UIManager.Instance.loadingManger.mZone.progressBarBg.SetActive(true);
            float percentage = 0;
            while (true)
            {

                yield return new WaitForEndOfFrame();
                // About 10 frames at 0.05 take the bar to 50%. At 0.0012 per frame the rest takes
                // about 417 more frames, roughly 7 seconds at 60 fps, unless the refresh finishes
                // first.
                if (percentage < 0.5f)
                {
                    percentage += 0.05f;

                }
                else
                {
                    percentage += 0.0012f;
                }
                if (percentage > 1.0f)
                {
                    percentage = 1.0f;
                }
                UIManager.Instance.loadingManger.mZone.percShow.text = (int)(percentage * 100) + "%";
                UIManager.Instance.loadingManger.mZone.progressBar.fillAmount = percentage;

                // When the refresh is done the bar jumps to 100%, stays visible for 0.35 s, then
                // hides and shows the rewarded bag slots.
                if (!enableLoadingScreenOnFocusStatus)
                {
                    UIManager.Instance.loadingManger.mZone.percShow.text = "100%";
                    UIManager.Instance.loadingManger.mZone.progressBar.fillAmount = 1.0f;
                    yield return new WaitForSeconds(0.35f);
                    UIManager.Instance.loadingManger.SetActive(false);
                    UIManager.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.slotRewardedBagManager.ShowRewardedSlots();
                    yield break;
                }

                if (percentage >= 1.0f)
                {
                    UIManager.Instance.loadingManger.SetActive(false);
                    UIManager.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.slotRewardedBagManager.ShowRewardedSlots();

                    yield break;
                }
            }
        }

        /// <summary>
        /// Restores the dashboard from a JSON snapshot but keeps the current server time, which
        /// would otherwise be replaced by the snapshot's value.
        /// </summary>
        private void RevertNecessaryKeys(string dashboardInfoBeforeGoingtoBGStrng)
        {
            string serverTimeStamp = DashboardManager.Instance.dashboardInfo.ServerTime;
            JsonUtility.FromJsonOverwrite(dashboardInfoBeforeGoingtoBGStrng, DashboardManager.Instance.dashboardInfo);
            DashboardManager.Instance.dashboardInfo.ServerTime = serverTimeStamp;
        }

        #endregion


        /// <summary>
        /// Reads the stored notification status as the access string, tells the UI the permission
        /// response came, and starts the coroutine that saves the push data once a token exists.
        /// </summary>
        public void sendPushData(string param){
            string token="NA";
            string access = PlayerPrefs.GetInt("push_notification_status").ToString();
            UIManager.Instance.responseFromNotificationPermission();
            StartCoroutine(sendPushDataAfterTokenReceive(token,access));

            
        }

        /// <summary>
        /// Polls every frame until the FirebaseManager token is non-empty, then saves the push data
        /// with that token; the result callback is empty.
        /// </summary>
        IEnumerator sendPushDataAfterTokenReceive(string token,string access){
            while(string.IsNullOrEmpty(FirebaseManager.Instance.Token)){
                yield return null;
            }
              DashboardManager.Instance.SavePushData (new PushNotificationInfo(token,access,FirebaseManager.Instance.Token),(result)=>
            {  
                 
                   
            });
        }

        /// <summary>
        /// Stores the status as an int pref, which sendPushData reads back. int.Parse throws a
        /// FormatException for a non-numeric status, so nothing is stored or sent then.
        /// </summary>
        public void SaveNotificationStatus(string status){
              int statusval = int.Parse(status);
            PlayerPrefs.SetInt("push_notification_status",statusval);
            sendPushData(FirebaseManager.Instance.Token);

        }
    }
}
