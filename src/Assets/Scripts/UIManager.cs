/*
 * Coordinates the game's top-level UI as a persistent singleton. It registers itself as a
 * loading-screen listener, waits until the player, environment, initial court and arena
 * backgrounds are all flagged as loaded, then runs a one-time boot sequence that removes the
 * loading screen, handles the terms-and-conditions and push-notification prompts, and reveals the
 * home UI. It also drives two progress displays that share the loader widgets under gameUIManager:
 * a reference-counted overlay and an animated user-profile bar. Navigation handlers for arena
 * selection, practice and tournament screens reset the bars through gameUIManager and use
 * coroutines and name-based Invoke calls for timed steps. A block of typed getters forwards
 * lookups to ItemsDataManager's data classes.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.Shop;
using com.quavovel.bball.tournament;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

namespace com.quavovel.bball.manager
{
    /// <summary>
    /// Reached through Singleton&lt;UIManager&gt;.Instance, which many methods below also use on
    /// themselves. As an ILoader it receives onLoadingComplete from the loading-screen listener
    /// list it joins in Awake.
    /// </summary>
    public class UIManager : Singleton<UIManager>, ILoader
    {
        /// <summary>
        /// Backing field for mUIData, filled lazily by UIData.LoadData on the first read.
        /// </summary>
        private UIData _UIData;

        /// <summary>
        /// Number of open showLoader calls. hideLoader hides the overlay only when the count drops
        /// to zero or below, so nested loads keep the overlay up until the last one ends.
        /// </summary>
        private int loadersCount;
        public LoadingManager loadingManger;
        public GameUIManager gameUIManager;
        public LogInManager logInManager;
        public InAppManager inAppManager;
        public FacebookManager fbManager;
        public StashManager stashManager;
        public UIStashBallManager uiStashBallManager;
        public SettingsManager settingsManager;
        public LevelUpManager levelUpManager;
        public ArenaManager arenaManager;
        public TournamentManager tournamentManager;
        public M2GLeaderboardManager m2gLeaderboardManager;
        public CoachMsgManager coachMsgsManager;
        public HomeScreenDisplayManager homeScreenDisplayManager;
        public ThreePCManager threePCMgr;
        public GameObject court;
        public FBPWFuiManager fbPWFUImanager;
        public FBPWFChallengeUIManager fbPWFChallengeUIManager;

        private UIZone _mZone;

        /// <summary>
        /// Set in onLoadingComplete. Unlike the four flags below it, HideLoadingScreen does not
        /// check it.
        /// </summary>
        [HideInInspector]
        public bool DashboardLoaded = false;

        /// <summary>
        /// PlayerLoaded, EnvLoaded, initialCourtLoaded and ArenaBgLoaded must all be true before
        /// HideLoadingScreen starts LoadGame. Within this class only loadArenaBg sets one of them
        /// (ArenaBgLoaded).
        /// </summary>
        [HideInInspector]
        public bool PlayerLoaded = false;

        [HideInInspector]
        public bool EnvLoaded = false;

        [HideInInspector]
        public bool initialCourtLoaded = false;

        [HideInInspector]
        public bool ArenaBgLoaded = false;

        /// <summary>
        /// Latch that makes the boot sequence run once. HideLoadingScreen sets it before starting
        /// LoadGame, and nothing here clears it.
        /// </summary>
        private bool gameLoadStarted = false;

        /// <summary>
        /// notificationPopUp: Flag to use only for closing the boot sequence Flow
        /// </summary>
        public bool notificationPopupCame = false;

        #region Loader
        /// <summary>
        /// Copied from the downloadComplete argument of updateLoaderForNewUserProfile.
        /// UpdateLoaderValues finishes and hides the loader only when this is true and the bar has
        /// reached 1.
        /// </summary>
        private bool isUserProfileDownloadComplete = false;
        /// <summary>
        /// While true, updateLoader returns at once, so asset-download progress does not overwrite
        /// the profile bar. It is cleared when the profile bar completes.
        /// </summary>
        private bool newProfileDownloadInProgress = false;
        /// <summary>
        /// initial is the animated bar value and persists between UpdateLoaderValues runs;
        /// finalValue is the target it climbs to. Both return to 0 and 0.85 after a completed
        /// profile load.
        /// </summary>
        private float initial = 0.0f, finalValue = 0.85f;
        #endregion

#region AllTheListeners
        /// <summary>
        /// Makes onSelectArena_Coroutine wait for end of frame only on the first arena selection in
        /// this instance's lifetime.
        /// </summary>
        private bool selectArenaOnce;
#endregion

        public UIData mUIData
        {
            get
            {
                // Loads only while the field is null, so assigning null through the setter causes
                // a fresh LoadData on the next read.
                if (_UIData == null)
                {
                    _UIData = UIData.LoadData ();
                }
                return _UIData;
            }

            set
            {
                _UIData = value;
            }
        }

        // Getter for UIZone
        public UIZone mZone
        {
            get
            {
                // Caches the UIZone on the same GameObject. If none is attached, GetComponent
                // returns null and every read repeats the lookup.
                if (_mZone == null)
                {
                    _mZone = GetComponent<UIZone> ();
                }

                return _mZone;
            }
        }

        /// <summary>
        /// Registering in Awake puts this instance in the loading-screen listener list before
        /// Start. OnDestroy removes it using the same pair of arguments.
        /// </summary>
        private void Awake()
        {
            //Add as a loading listener to the loading screen manager.

            AllListeners.Instance.Add<ILoader>(AllListeners.Instance.loadingScreenListener, this);
        }
        
        // Use this for initialization
        void Start ()
        {
            // Keeps this object alive across scene loads. The transition coroutines run on it and
            // keep polling while the active scene changes.
            DontDestroyOnLoad (gameObject);

            //form Context Data Model
            InitializeCanvases ();
        }

        public void StartEngine()
        {
           
        }

        void OnDestroy()
        {
            // Mirrors the Add in Awake so the listener list does not keep a destroyed instance.
            AllListeners.Instance.Remove<ILoader>(AllListeners.Instance.loadingScreenListener,this);
        }

        //Change the UICanvas mode for No Loading scene.
        public void MakeUICanvasOverlayMode (bool status, float camDepth = float.NegativeInfinity)
        {
            // True switches the main UI canvas to screen-space overlay; false puts it in camera
            // space with its camera at camDepth. Each uiCanvasModeChangeListener is told the new
            // mode. In camera mode it also receives the depth read back from the camera after it
            // was set.
            if (status) //Overlay Mode
            {
                mZone.UICanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                AllListeners.Instance.uiCanvasModeChangeListener.ForEach (x => x.Canvas_OverlaySpace ());
            }
            else  //Camera Mode
            {
                mZone.UICanvas.renderMode = RenderMode.ScreenSpaceCamera;
                mZone.UICanvas.worldCamera.depth = camDepth;
                AllListeners.Instance.uiCanvasModeChangeListener.ForEach (x => x.Canvas_CameraSpace (mZone.UICanvas.worldCamera.depth));
                
            }
        }

        private void InitializeCanvases()
        {
            // When no TopPanelCanvas exists, GameObject.Find returns null and the GetComponent
            // call throws. The catch swallows that, UICanvas_Back keeps its previous value, and
            // the 2.1 depth is applied only when the lookup succeeds.
            try
            {
                mZone.UICanvas_Back = GameObject.Find("TopPanelCanvas").GetComponent<Canvas>(); //Back UI Canvas
                if (mZone.UICanvas_Back != null)
                {
                    mZone.UICanvas_Back.worldCamera.depth = 2.1f;
                }
            }
            catch (Exception e)
            {
                //Do nothing
            }
        }

        private void showFadeInEffect()
        {
            // Sends DISP_HS_BG to every home-screen message listener.
            AllListeners.Instance.homeScreenDisplayMsgsListener.ForEach (x => x.onMsgEvent (HomeScreenMsgEvents.DISP_HS_BG));
        }

        #region ILoader Methods
        public void onLoadingComplete()
        {
            // Both branches activate gameUIManager. The tutorial branch also hides the game UI,
            // shows only the play button and starts a practice game with onPracticeGame(true).
            // HideLoadingScreen starts the boot only if the four load flags are already set;
            // otherwise loadArenaBg can start it later when called with loadingInProgress true.
            DashboardLoaded = true;
            HideLoadingScreen();

            if (BManager<GameManager>.Instance.tutorialType == Tutorial.DISABLED)
            {
                gameUIManager.gameObject.SetActive(true);
            }
            else
            {
                // Start tutorial
                gameUIManager.gameObject.SetActive(true);
                gameUIManager.mZone.setGameUI (false, false, false);
                gameUIManager.mZone.infoPanel.playPanel.play.SetActive (true);
                BManager<GameManager>.Instance.onPracticeGame (true);
            }

            gameUIManager.gameObject.SetActive(true);
            HideLoadingScreen();
            GoogleAnalyticsManager.Instance.LogScreen("Home Screen");
        }

        public void HideLoadingScreen()
        {
            // Gate for the one-time boot: all four flags must be true and gameLoadStarted false.
            // For example, if arena backgrounds finish last, loadArenaBg sets ArenaBgLoaded and
            // calls here, which passes; a later onLoadingComplete then fails the check because
            // gameLoadStarted is set. Both avatars' dribble sounds are muted before the loading
            // screen goes away.
            if (PlayerLoaded && EnvLoaded && initialCourtLoaded && ArenaBgLoaded && !gameLoadStarted)
            {
                gameLoadStarted = true;
                BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.muteDribbleSound();
                BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.muteDribbleSound();
                StartCoroutine(LoadGame());
            }
        }
        #endregion

        #region Public Methods
        
        private IEnumerator LoadGame() 
        {
            // Disables the loading screen first and starts the asset bundle manager's
            // stopInitialInvokes coroutine. It then waits one second before deactivating the
            // loading manager object.
            loadingManger.DisableLoadingScreen();
            StartCoroutine(Singleton<AssetBundleManager>.Instance.stopInitialInvokes());
            yield return new WaitForSeconds(1.0f);
            loadingManger.gameObject.SetActive(false);

            // A stored counter of 0 means permission was never requested. The first-attempt branch
            // of askForNotificationPermission increments it, so only the first boot that reaches
            // here takes that branch.
            int firstTime = PlayerPrefs.GetInt(PrefsConsts.NOTIFICATION_PERMISSION_COUNTER, 0);
            bool isFirstTime = (firstTime == 0 ? true : false);

            // responseFromNotificationPermission sets this flag to 1 after the first answer, so
            // every later boot shows the terms popup here.
            if (PlayerPrefs.GetInt(PrefsConsts.SHOW_TERMANDCONDITION, 0) == 1)
            {
                BManager<GameManager>.Instance.showTermsAndConditionPopUp();
            }

            askForNotificationPermission(GameConstants.NOTIFICATION_PERMISSION_SIMPLE, isFirstTime, false, false);


            // Unloading the launcher scene by name can throw when it is not loaded. The exception
            // is discarded so the remaining boot steps still run.
            try
            {
                UnityEngine.SceneManagement.SceneManager.UnloadScene("QuavovelLogoVideoLauncher");
            }
            catch (System.Exception exc)
            {
            }

            // Network and push registration runs on every boot, after the permission prompt.
            BManager<GameManager>.Instance.registerNetworkAndPushNotifications();

            // Outside practice mode, the pause menu is hidden as the home screen appears.
            if (BManager<GameManager>.Instance.mode != GameMode.PRACTICE)
            {
                Singleton<UIManager>.Instance.gameUIManager.mZone.pMPanel.pauseMenu.SetActive(false);
            }

            mZone.isLoadingDisabled = true;
        }


        public void responseFromNotificationPermission()
        {
            // Counts every answer to the permission prompt in the same counter
            // askForNotificationPermission uses, and stores the current user's ID under
            // NOTIFICATION_PERMISSION.
            int notificationRequestCount = PlayerPrefs.GetInt(PrefsConsts.NOTIFICATION_PERMISSION_COUNTER, 0);
            notificationRequestCount++;
            PlayerPrefs.SetInt(PrefsConsts.NOTIFICATION_PERMISSION_COUNTER, notificationRequestCount);
            PlayerPrefs.SetString(PrefsConsts.NOTIFICATION_PERMISSION, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID);

            // Only the first answer, while the flag is still 0, sets the flag and shows the terms
            // popup. LoadGame then shows it at each later boot.
            if (PlayerPrefs.GetInt(PrefsConsts.SHOW_TERMANDCONDITION, 0) == 0)
            {
                PlayerPrefs.SetInt(PrefsConsts.SHOW_TERMANDCONDITION, 1);
                BManager<GameManager>.Instance.showTermsAndConditionPopUp();
            }
        }


        public void askForNotificationPermission(string msg, bool isfirstAttempt = false, bool iscalledFromCredBoost = false, bool isCalledFromTournament = false)
        {
            // The FTUE metric for the push popup is sent only for a prompt from a first attempt,
            // cred boost or tournament, and only while the user has played zero matches.
            if (isfirstAttempt || iscalledFromCredBoost || isCalledFromTournament)
            {
                if (Singleton<DashboardManager>.Instance.dashboardInfo.TOTAL_MATCHES() == 0)
                {
                    Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_PUSH_NOTIFICATION_POPUP, false);
                }
            }

            // There are three cases. A first attempt sets timeScale to 0, counts the request,
            // stores the user ID and registers push and network. A cred boost or tournament call
            // counts and stores the same way but opens push settings with msg. Any other call only
            // registers push. Only the middle case uses msg, and the first two set
            // notificationPopupCame.
            if (isfirstAttempt)
            { // First time only

                int notificationRequestCount = PlayerPrefs.GetInt(PrefsConsts.NOTIFICATION_PERMISSION_COUNTER, 0);
                Time.timeScale = 0.0f;
                notificationRequestCount++;
                PlayerPrefs.SetInt(PrefsConsts.NOTIFICATION_PERMISSION_COUNTER, notificationRequestCount);
                PlayerPrefs.SetString(PrefsConsts.NOTIFICATION_PERMISSION, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID);
                NativeBridge.Instance.registerPushNotification();
                BManager<GameManager>.Instance.registerNetworkAndPushNotifications();
                notificationPopupCame = true;
            }
            else if (iscalledFromCredBoost || isCalledFromTournament)
            {   // From CredBoost for Denial

                int notificationRequestCount = PlayerPrefs.GetInt(PrefsConsts.NOTIFICATION_PERMISSION_COUNTER, 0);
                notificationRequestCount++;
                PlayerPrefs.SetInt(PrefsConsts.NOTIFICATION_PERMISSION_COUNTER, notificationRequestCount);

                PlayerPrefs.SetString(PrefsConsts.NOTIFICATION_PERMISSION, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID);
                NativeBridge.Instance.settingPushNotification(msg);
                BManager<GameManager>.Instance.registerNetworkAndPushNotifications();
                notificationPopupCame = true;
            }
            else
            {   // Everytime after a interval

                NativeBridge.Instance.registerPushNotification();
            }
        }

        //***********************************************
        //*************** Loaders
        public void showLoader()
        {
            // Each call increments the count and shows the overlay with its text reset to 0%. For
            // example, two showLoader calls and one hideLoader leave the count at 1 and the
            // overlay up; a second hideLoader brings it to 0 and hides it.
            loadersCount++;

            mZone.loadingScreen.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.loader.loadingText.text = "0%";
        }

        public void hideLoader()
        {
            // An extra hideLoader at 0 drives the count to -1, which still passes the <= 0 test,
            // and the count is reset to 0 so the next showLoader starts from 1. The alpha set here
            // replaces the more opaque 248/255 set by updateLoaderForNewUserProfile.
            loadersCount--;
            if (loadersCount <= 0)
            {
                mZone.loadingScreen.GetComponent<Image>().color = new Color(0/255f, 0/255f, 0/255f, 0.882352963f);
                mZone.loadingScreen.SetActive(false);
                loadersCount = 0;
            }
        }

        public void updateLoader (float progress, string text)
        {
            // Ignored while the profile bar is animating, so asset progress does not overwrite it.
            if(newProfileDownloadInProgress)
            {
               return;
            }

            // progress is used as a 0 to 1 fraction and rounded to two places before display. For
            // example, 0.456 becomes 0.46, filling the bar to 0.46 and showing 46%. text is placed
            // into the description as STOCKING UP ON <text> GEAR.
            double checkPrg = Math.Round(progress, 2);

            gameUIManager.mZone.loader.loading.SetActive(true);

            Singleton<UIManager>.Instance.gameUIManager.mZone.loader.discription.text = "STOCKING UP ON " + text + " GEAR";
            Singleton<UIManager>.Instance.gameUIManager.mZone.loader.progressBar.fillAmount = (float) checkPrg;
            Singleton<UIManager>.Instance.gameUIManager.mZone.loader.loadingText.text = (checkPrg * 100.0).ToString() + "%";
        }

        public void updateLoaderForNewUserProfile(float finalPerc, bool downloadComplete)
        {
            // Takes over the loader widgets: it blocks updateLoader, sets the overlay alpha to
            // 248/255 and hides the loading element. It then records the target value and the
            // completion flag for the animation.
            newProfileDownloadInProgress = true;
            mZone.loadingScreen.GetComponent<Image>().color = new Color(0/255f, 0/255f, 0/255f, 248/255f);
            gameUIManager.mZone.loader.loading.SetActive(false);
            isUserProfileDownloadComplete = downloadComplete;
            Singleton<UIManager>.Instance.gameUIManager.mZone.loader.discription.text = "LOADING USER PROFILE";
            finalValue = finalPerc;

            // A string-based StopCoroutine stops only coroutines started by the same name, which
            // matches the start below. Each call therefore restarts the animation from the current
            // initial value instead of running two animations at once.
            StopCoroutine("UpdateLoaderValues");
            StartCoroutine("UpdateLoaderValues");
        }

        private IEnumerator UpdateLoaderValues() 
        {
            bool animationLoop = true;
            // Each step shows the current value rounded to two places, adds Time.deltaTime and
            // waits 0.03 seconds, so the climb rate depends on frame time. The loop ends once
            // initial reaches finalValue, and the last value shown is the one from before that
            // step.
            while(animationLoop)
            {
                if(initial >= finalValue)
                {
                    animationLoop = false;
                }
                else
                {
                    initial = (float) Math.Round(initial, 2);
                    gameUIManager.mZone.loader.progressBar.fillAmount = (float) initial;
                    gameUIManager.mZone.loader.loadingText.text = (initial * 100.0f).ToString() + "%";

                    initial = initial + Time.deltaTime;
                    yield return new WaitForSeconds(0.03f);
                }
            }

            // Completion needs both a target of at least 1 and downloadComplete true. For example,
            // a call with (0.5, false) climbs to about 0.5 and stops, leaving initial there. A
            // later call with (1.0, true) resumes from that point; past 1 it shows 100%, waits 0.3
            // seconds, unblocks updateLoader, hides the loader and resets initial to 0 and
            // finalValue to 0.85. Otherwise the coroutine ends and keeps initial for the next
            // call.
            if(initial >= 1.0f && isUserProfileDownloadComplete)
            {
                gameUIManager.mZone.loader.progressBar.fillAmount = 1.0f;
                gameUIManager.mZone.loader.loadingText.text = "100%";
                yield return new WaitForSeconds(0.3f);
                newProfileDownloadInProgress = false;
                hideLoader();
                gameUIManager.mZone.loader.loading.SetActive(true);
                initial = 0.0f;
                finalValue = 0.85f;
            }
            else
            {
                yield break;
            }
        }

        //**************************************************************************

        public void setStashActive(bool status)
        {
            // Opening or closing the stash toggles its manager and the environment's stash locker
            // together. It also refreshes the stash zone's avatar and camera and sets
            // BagManager.showGUI to the same status.
            stashManager.SetActive(status);
            Singleton<EnvironmentManager>.Instance.mZone.stashShopLocker.SetActive(status);
            stashManager.sZone.setAvatarAndCamAttributes();
            stashManager.sZone.refreshZoneState(true);
            stashManager.openLocker(status);
            Singleton<BagManager>.Instance.showGUI = status;
        }

        public void setMiniGameActive(bool status)
        {
            // Mini-game mode toggles only the locker object and its open state, without the stash
            // zone refresh.
            Singleton<EnvironmentManager>.Instance.mZone.stashShopLocker.SetActive(status);
            stashManager.openLocker(status);
        }

        //================================================
        public void onSelectArena()
        {
            // Forces a garbage collection before the arena selection coroutine starts.
            System.GC.Collect ();
            StartCoroutine(onSelectArena_Coroutine());
        }

        public void setGameModeNormal()
        {
            BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
        }

        private IEnumerator onSelectArena_Coroutine()
        {
            // Closes any open bottom panel, both in EnvironmentManager and in every bottom-panel
            // listener, then hides the new play panel.
            EnvironmentManager.Instance.onClickListener (ToggleBottom.None); //Turn off any opened bottom panel

            AllListeners.Instance.bottomPanelClickListener.ForEach (x => x.onClickListener (ToggleBottom.None));

            UIManager.Instance.gameUIManager.mZone.infoPanel.newPlayPanel.SetActive(false);

            //if it is B2B10 and MarchToGlory game mode then we don't need to change normal play menu but act accordingly
            if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.MARCH_TO_GLORY)
            {
                // Re-enables and resets the arena selection controller before selectArena runs.
                // Only the first selection in this instance waits for end of frame before the
                // analytics screen log.
                BManager<GameManager>.Instance.onSelectArena();

                arenaManager.mZone.arenaSelection.ControllerScript.enabled = true;
                arenaManager.mZone.arenaSelection.ControllerScript.reset();
                arenaManager.selectArena();

                if (!selectArenaOnce)
                {
                    yield return new WaitForEndOfFrame();
                    selectArenaOnce = true;
                }

                GoogleAnalyticsManager.Instance.LogScreen("Court Selection Screen");
            }

            // The steps from here run in every mode: they remove the cred boost image and clone,
            // stop the bottom-bar text animation, hide the home panel and reset the top and bottom
            // bars.
            removeCredBoostPrefab();

            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.animatingBottomBarText(false,false,false);

            gameUIManager.mZone.infoPanel.setHomePanel(false);
            Singleton<UIManager>.Instance.gameUIManager.resetTopBottomBar();
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.reset();
            // Name-based Invoke makes the home button interactable one second later. The string
            // must keep matching the enableHomeButton method name.
            Invoke("enableHomeButton", 1.0f);

            // Clears both end-of-game score labels.
            Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.rivalInfo.RivalScore_GameEnd.text = string.Empty;
            Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.playerInfo.PlayerScore_GameEnd.text = string.Empty;

            yield return new WaitForSeconds(2.0f);
        }

        public void enableHomeButton()
        {
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.home.interactable = true;
        }

        public void removeCredBoostPrefab()
        {
            Singleton<UIManager>.Instance.gameUIManager.mZone.credBoostImage.SetActive(false);
            // Looks up the clone by its instantiated name, destroys the first match and does
            // nothing when there is none.
            GameObject instantiatedNewCredAvailable = GameObject.Find("NewCredAvailable(Clone)");
            if (instantiatedNewCredAvailable != null)
            {
                Destroy(instantiatedNewCredAvailable);
            }
        }

        public void onSelectArena(float arenaNo)
        {
            // The coroutine runs synchronously up to its first yield, so the arena selection calls
            // have already run by the time arenaNo is assigned to k.
            onSelectArena();
            Singleton<UIManager>.Instance.gameUIManager.arenaSliderManager.k = arenaNo;
        }

        public void onPracticeBtnClicked()
        {
            // Hides the game manager's black background, then starts the fade-to-practice
            // transition, passing 4 when tutorials are disabled and 0 otherwise.
            BManager<GameManager>.Instance.mZone.blackBG.SetActive(false);

            if(BManager<GameManager>.Instance.tutorialType == Tutorial.DISABLED)
            {
                StartCoroutine(showBlackLoadingScreen(4));
            }
            else
            {
                StartCoroutine(showBlackLoadingScreen(0));
            }
            
        }

        private void onPracticeBtnClicked2()
        {
            // Runs once the overlay from showBlackLoadingScreen has faded in. It sets practice
            // mode, clears the home and game UI, resets the bars, starts the practice game with
            // onPracticeGame(false) and clears the scores. It also sets the volume on the user's
            // dribble sound, which was muted at boot, and hides the shot meter's first child.
            BManager<GameManager>.Instance.mode = GameMode.PRACTICE;
            removeCredBoostPrefab();
            gameUIManager.mZone.infoPanel.setHomePanel(false);
            Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI(false, false, false);
            Singleton<UIManager>.Instance.gameUIManager.resetTopBottomBar();
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.reset();
            BManager<GameManager>.Instance.onPracticeGame(false);
            Singleton<UIManager>.Instance.gameUIManager.hudManager.clearScoreText();
            BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.setVolume();
            Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.transform.GetChild(0).SetActive(false);
        }

        private void practiceHUD()
        {
            // The practice HUD appears only when tutorials are off. The shot meter's first child
            // stays hidden until showPowerMeter runs through Invoke 1.55 seconds later.
            if(BManager<GameManager>.Instance.tutorialType == Tutorial.DISABLED)
            {
                Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.practicePlayerInfo.practiceHUD.SetActive(true);
            }

            Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.transform.GetChild(0).SetActive(false);
            GoogleAnalyticsManager.Instance.LogScreen("Practice Mode Screen");
            Invoke("showPowerMeter", 1.55f);
        }

        public void showPlayMenuForPractice()
        {
            // Delays showing the play button by 1.5 seconds through a name-based Invoke.
            Invoke("dummyShowPlayMenuForPractice", 1.5f);
        }

        private void dummyShowPlayMenuForPractice()
        {
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);
        }

        public void showLoadingScreen(int scene)
        {
            // Starts the transition coroutine for the given scene number and returns without
            // waiting for it.
            StartCoroutine(showBlackScreenTransition(scene));
        }



        //================================================
        private IEnumerator showBlackScreenTransition(int sceneNumToLoad)
        {
            // Creates a champ-arena image under the main UI canvas, fully transparent, and waits
            // for it to fade in over one second. Only then is loadEnvironment called with
            // sceneNumToLoad.
            int lastArenaPlayed = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
            AssetBundle bundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);

            GameObject arena2DImg = Instantiate(Resources.Load("ArenaImgPrefab_ChampArena")) as GameObject;
            arena2DImg.transform.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform, false);
            arena2DImg.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            yield return StartCoroutine(Singleton<EnvironmentManager>.Instance.changeAlpha_Coroutine(arena2DImg, true, 1.0f));

            Singleton<EnvironmentManager>.Instance.loadEnvironment(sceneNumToLoad);

            // GetSceneAt(1) needs at least two loaded scenes, otherwise it throws. The loop polls
            // at each end of frame until that scene becomes active, then fades the image out over
            // 0.5 seconds, activates the current environment object and calls exitM2G on the M2G
            // map manager.
            UnityEngine.SceneManagement.Scene firstScene = UnityEngine.SceneManagement.SceneManager.GetSceneAt(1);
            string fstSceneName = firstScene.name;

            while (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != fstSceneName)
            {
                yield return new WaitForEndOfFrame();
            }

            Singleton<EnvironmentManager>.Instance.changeAlpha(arena2DImg, false, 0.5f);
            Singleton<EnvironmentManager>.Instance.currentEnvObj.SetActive(true);
            Singleton<M2GManager>.Instance.m2gMapManager.exitM2G();
        }



        //================================================
        private IEnumerator showBlackLoadingScreen(int sceneNumToLoad)
        {
            // Uses the same fade-in as showBlackScreenTransition, but runs the practice setup once
            // the image is opaque instead of loading an environment.
            int lastArenaPlayed = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
            AssetBundle bundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);

            GameObject arena2DImg = Instantiate(Resources.Load("ArenaImgPrefab_ChampArena")) as GameObject;
            arena2DImg.transform.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform, false);
            arena2DImg.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            yield return StartCoroutine(Singleton<EnvironmentManager>.Instance.changeAlpha_Coroutine(arena2DImg, true, 1.0f));

            onPracticeBtnClicked2(); //Before black screen, showing CC Styled background.

            UnityEngine.SceneManagement.Scene firstScene = UnityEngine.SceneManagement.SceneManager.GetSceneAt(1);
            string fstSceneName = firstScene.name;

            // Waits until the scene at index 1 is active, schedules practiceHUD half a second
            // later, and starts the 0.5-second fade-out without waiting for it.
            while (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != fstSceneName)
            {
                yield return new WaitForEndOfFrame();
            }

            Invoke("practiceHUD", 0.5f);

            Singleton<EnvironmentManager>.Instance.changeAlpha(arena2DImg, false, 0.5f);
        }


            /*
             * ################################################################
             * Tournament Screen, called from HomeScreen button event callback.
             *
             */

        public void onM2GLeaderboardBtnClicked()
        {
            // Both button handlers only call toggleTournamentScreen(true) on their own manager.
            m2gLeaderboardManager.toggleTournamentScreen(true);
        }

    public void onTournamentBtnClicked()
        {
            tournamentManager.toggleTournamentScreen(true);
        }



        //================================================
        public void showInsufficientPopUP(string message, CurrencyType type, string title="")
        {
            // cType is written on the genericPopUp template. The template is then cloned, parented
            // with a reset transform under the game panel's parent, and the clone gets the message
            // and optional title.
            Transform warningPopup = null;
            Transform gamePanel = Singleton<UIManager>.Instance.gameUIManager.mZone.gamePanel;
            Singleton<UIManager>.Instance.gameUIManager.mZone.genericPopUp.GetComponent<InsufficientPopUp>().cType = type;
            warningPopup = Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.genericPopUp);
            warningPopup.SetParentReset (gamePanel.parent.transform);
            warningPopup.GetComponent<InsufficientPopUp>().setLabel(message, title);
        }


        //================================================
        public void hidePowerMeter()
        {
            // Hides the streak meter's parent and the shot meter's first child, then fires the
            // Disable trigger for the side chosen in settings. showPowerMeter mirrors this and
            // also activates the streak meter object.
            Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak.transform.parent.SetActive(false);
            Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.transform.GetChild(0).SetActive(false);

            if (Singleton<UIManager>.Instance.settingsManager.isPowerMeterLeft())
            {
                Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.GetComponent<Animator>().SetTrigger("DisablePowerMeterLeft");
            }
            else
            {
                Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.GetComponent<Animator>().SetTrigger("DisablePowerMeterRight");
            }
        }

        public void showPowerMeter()
        {
            Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.streakMeter.mObj.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak.transform.parent.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.transform.GetChild(0).SetActive(true);

            if (Singleton<UIManager>.Instance.settingsManager.isPowerMeterLeft())
            {
                Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.GetComponent<Animator>().SetTrigger("EnablePowerMeterLeft");
            }
            else
            {
                Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.GetComponent<Animator>().SetTrigger("EnablePowerMeterRight");
            }
        }

        public void resetStashScreen()
        {
            // Resets both the UI ball stash zone and the environment's stash item zone, and ends
            // with the avatar view hidden.
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.ActivateBallCanvas(false, false, false);
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.resetCardPanel();
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.resetZoneState();
            Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.mZone.resetZoneState();
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.avatarView.SetActive(false);
        }

        public void deactiveShopAnimation(bool status)
        {
            // Each effect object is toggled only if it exists, so a missing cred boost VFX or
            // bottom-bar particle object is skipped.
            BottomZone bZone = Singleton<UIManager>.Instance.gameUIManager.mZone.bZone;

            if (Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx != null)
            {
                Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx.SetActive(status);
            }

            if (bZone.particleObj != null)
            {
                bZone.particleObj.SetActive(status);
            }
        }

        //Data Calls.
        //From Model - Transfer Flow Start
        public T getUnivData<T>(univDataRetType typeUniv, string id)
        {
            // Each data getter from here on forwards to the matching data class on
            // ItemsDataManager. T is the type the caller expects for the chosen return-type enum,
            // and -1 is the default index. This overload looks up by id with no index; the next
            // one looks up by index with an empty id.
            return Singleton<ItemsDataManager>.Instance.universityDataClass.ReturnUniversityData<T>(typeUniv, id);
        }

        public T getUnivData<T>(univDataRetType typeUniv, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.universityDataClass.ReturnUniversityData<T>(typeUniv, string.Empty, index);
        }

        public T getInAppData<T>(inAppDataRetType typeInApp, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.inAppDataClass.ReturnInAppData<T>(typeInApp, index);
        }

        public T getCredData<T>(credDataRetType typeCred)
        {
            return Singleton<ItemsDataManager>.Instance.credboostDataClass.ReturnCredData<T>(credDataRetType.dataInfoContainer);
        }

        public T getAdData<T>(adDataRetType typeAds)
        {
            return Singleton<ItemsDataManager>.Instance.adDataClass.ReturnAdData<T>(adDataRetType.dataInfoContainer);
        }

        public T getFbFrndData<T>(fbFriendDataRetType type)
        {
            return Singleton<ItemsDataManager>.Instance.fbFrndDataClass.ReturnFbFriendData<T>(type);
        }

        public T getAchievementData<T>(achDataRetType typeAch, int achievementIndex = 0)
        {
            return Singleton<ItemsDataManager>.Instance.achievementDataClass.ReturnAchievementData<T>(typeAch, achievementIndex);
        }

        public T getArenaData<T>(arenaDataRetType typeArena, int arenaIndex = -1)
        {
            return Singleton<ItemsDataManager>.Instance.arenaDataClass.ReturnArenaData<T>(typeArena, arenaIndex);
        }

        public T getProgressionData<T>(progressionDataRetType typeProg, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.progressionDataClass.returnProgressionData<T>(typeProg, index);

        }

        public T getInGameBagData<T>(ingameBagDataRetType typeInGameBag, int bagIndex, int starIndex = -1)
        {
            return Singleton<ItemsDataManager>.Instance.inGameBagDataClass.ReturnInGameBagData<T>(typeInGameBag, bagIndex, starIndex);
        }

        public T getRewardedBagData<T>(rewardedBagDataRetType typeRewardedBag, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.rewardedBagDataClass.ReturnRewardedBagData<T>(typeRewardedBag,index);
        }

        public T getPanelData<T>(panelDataRetType typePanel, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.panelDataClass.returnPanelData<T>(typePanel, index);
        }

        public T getTournamentItemsData<T>(tournamentDataRetType typeTournament, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.tournamentItemsDataClass.ReturnTournamentItemsData<T>(typeTournament,index);
        }

        public T getGearData<T>(gearDataRetType typeGear, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.gearDataClass.ReturnGearData<T>(typeGear, index);
        }


        public T getCasualGearData<T>(casualGearRetType typeGear, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.casulaDataClass.ReturnCasualData<T>(typeGear, index);
        }

        public T getShopData<T>(shopDataRetType type, ShopItemType itemType, int index = 0)
        {
            // The shop lookup uses index 0 by default and passes an empty string as its last
            // argument.
            return Singleton<ItemsDataManager>.Instance.shopItemDataClass.ReturnShopData<T>(type, itemType, index,string.Empty);
        }

        public T getBotData<T>(botDataRetType typeBot, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.botDataClass.returnBotData<T>(typeBot, index);
        }

        //use this method to implement reward promotion data
        public T getRewardPromotionData<T>(rewardPromotionRetType typereward, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.rewardPromotionClass.ReturnRewardPromotionData<T>(typereward);
        }

        public T getFbFrndData<T>(fbFriendDataRetType typeFbFrnd, int index = -1)
        {
            return Singleton<ItemsDataManager>.Instance.fbFrndDataClass.ReturnFbFriendData<T>(typeFbFrnd);
        }

        public void RefreshNewBagdata(DashboardInfo dInfo_FromBackend)
        {
            // Defers the bag refresh by two seconds.
            StartCoroutine(RefreshNewBagdataLater(dInfo_FromBackend));
        }

        IEnumerator RefreshNewBagdataLater(DashboardInfo dInfo_FromBackend)
        {
            yield return new WaitForSeconds(2);

            // The six stash bag fields are copied from the backend info only when its achievement
            // status message equals "No data Found". The rewarded slots and both bag managers
            // refresh in either case.
            if (dInfo_FromBackend.UserProfileData.AchievementStatusData.StatusMsg != null && dInfo_FromBackend.UserProfileData.AchievementStatusData.StatusMsg == "No data Found")
            {
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentNewBagsInStash = dInfo_FromBackend.UserProfileData.MyStash.currentNewBagsInStash;
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.freeBagSlotStatus = dInfo_FromBackend.UserProfileData.MyStash.freeBagSlotStatus;
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.FreeBagTimerStarted = dInfo_FromBackend.UserProfileData.MyStash.FreeBagTimerStarted;
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.swishBagSlotStatus = dInfo_FromBackend.UserProfileData.MyStash.swishBagSlotStatus;
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.SwishBagTimerStarted = dInfo_FromBackend.UserProfileData.MyStash.SwishBagTimerStarted;
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.currentSlotRewardedBags = dInfo_FromBackend.UserProfileData.MyStash.currentSlotRewardedBags;
            }
            
            Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.slotRewardedBagManager.ShowRewardedSlots();
            Singleton<UIManager>.Instance.gameUIManager.swishBagManager.StartEngine();
            Singleton<UIManager>.Instance.gameUIManager.freeBagManager.StartEngine();
        }

        public void enableNewHomeScreenPanel (bool value)
        {
            // Shows or hides the home screen display and the cred boost object together.
            homeScreenDisplayManager.gameObject.SetActive (value);
            gameUIManager.mZone.credBoost.SetActive(value);
        }

        public void ScheduleSync(float timer)
        {
            // Name-based Invoke; after timer seconds StartSyncSchedule sends a sync request and
            // ignores the response.
            Invoke ("StartSyncSchedule", timer);
        }

        void StartSyncSchedule()
        {
            Singleton<DashboardManager>.Instance.sendSyncDataRequest((data) =>
            {
                // DO NOTHING
            });
        }

        public void showUIDuringGamePlay(bool show)
        {
            // Sets the cred boost object, the M2G manager object, the stash ball manager and the
            // backdrop slider canvas to the same visibility.
            gameUIManager.mZone.credBoost.SetActive(show);
            Singleton<M2GManager>.Instance.gameObject.SetActive (show);
            uiStashBallManager.SetActive (show);
            mZone.backDropSliderCanvas.SetActive (show);
        }

        public void LoadArenaBackgroundImages(UnityEngine.Events.UnityAction onComplete = null, bool loadingInProgress = false)
        {
            // onComplete runs after the backgrounds are ready. Passing loadingInProgress as true
            // also lets this call start the boot sequence through HideLoadingScreen.
            StartCoroutine (loadArenaBg (onComplete, loadingInProgress));
        }

        private IEnumerator loadArenaBg(UnityEngine.Events.UnityAction onComplete, bool loadingInProgress)
        {
            // Instantiates the arena selection prefab first, then reads the background controller
            // from the same object. The generated list is recreated when it is null or shorter
            // than areanBgPrefabs.
            gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent<ArenaManager> ().instantiateArenaSelectionPrefab ();
            ArenaBgController bgController = gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent<ArenaBgController> ();
            if(bgController.arenaBgsGenerated == null)
            {
                bgController.arenaBgsGenerated = new List<Image>();
            }
            else if(bgController.arenaBgsGenerated.Count < bgController.areanBgPrefabs)
            {
                bgController.arenaBgsGenerated = new List<Image>();
            }

            // Images are built only when fewer exist than the arena count from getArenaData. For
            // example, with areanBgPrefabs 3 and a list of 2, the list is cleared; with an arena
            // count of 3, prefabs 1 to 3 are then created one per frame. Each gets sprite
            // ArenaBg_i from the bundle and is set transparent, and only the first is left active.
            if(bgController.arenaBgsGenerated .Count <  getArenaData<int>(arenaDataRetType.arenaCount, 0)) 
            {
                AssetBundle bundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);
                
                yield return new WaitForEndOfFrame();

                for (int i = 1; i <= bgController.areanBgPrefabs; i++) 
                {
                    string imgName = "ArenaImgPrefab_" + i;
                    
                    // On the first pass, any existing clone of prefab 1 under
                    // TopPanelCanvas/ArenasScreens is destroyed before the new one is made.
                    if(Singleton<UIManager> .Instance .gameObject .transform.Find ("TopPanelCanvas/ArenasScreens/ArenaImgPrefab_1(Clone)") != null && i ==1)
                    {
                        GameObject arena2DImgDestroy = Singleton<UIManager> .Instance .gameObject .transform.Find ("TopPanelCanvas/ArenasScreens/ArenaImgPrefab_1(Clone)").gameObject;
                        Destroy (arena2DImgDestroy);
                    }
                    GameObject img = Instantiate(Resources.Load(imgName)) as GameObject;
                    img.transform.SetParent(bgController.parentObj.transform, false);
                    img.GetComponent<Image>().raycastTarget  = false;
                    img.GetComponent<Image>().sprite = bundle.LoadAsset<Sprite>("ArenaBg_" + i);
                    // When the list was recreated above, the new image sits at index i - 1, which
                    // is the index the color line below reads.
                    bgController.arenaBgsGenerated.Add(img.GetComponent<Image>());
                    bgController.arenaBgsGenerated[i - 1].color = new Color(1, 1, 1, 0);
                    img.SetActive(i == 1 ? true : false);
                    yield return new WaitForEndOfFrame();

                }
            }
            // Set even when no images were built, so HideLoadingScreen's gate can still pass.
            ArenaBgLoaded = true;
            if (loadingInProgress)
            {
                HideLoadingScreen();
            }
            if (onComplete != null)
            {
                onComplete.Invoke ();
            }
        }

        public void setTopPanelCanvalToOverlay(bool overlay)
        {
            // Switches only the back canvas between overlay and camera mode. Unlike
            // MakeUICanvasOverlayMode, it does not notify the canvas mode listeners.
            mZone.UICanvas_Back.renderMode = overlay ? RenderMode.ScreenSpaceOverlay : RenderMode.ScreenSpaceCamera;
        }
    }
        #endregion
}
