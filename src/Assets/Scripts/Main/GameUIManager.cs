/*
 * Drives the menu side of the basketball game from the player's dashboard data. It fills the top
 * bar with currency, level, XP and name, and switches the bottom tabs between home, stash and shop
 * by toggling panels, setting animator bools and broadcasting to listeners. It also runs the pause
 * and audio menus. Two countdowns, one for the weekly event and one for the league period, are
 * seeded from server elapsed-time strings by updateWeekTimer and ticked once a second by
 * showTimer, which reseeds them when they reach zero. Before a play-with-friends match,
 * hideScreensForPWF closes the other screens, loads the chosen arena and runs the callbacks queued
 * through RegisterBeforeStartingPWFmatch.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.ui;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui.achievement;
using com.quavovel.bball.util;
using com.quavovel.bball.tournament;
using com.quavovel.bball.Shop;


namespace com.quavovel.bball.manager{
	/// <summary>
	/// The attribute makes Unity add a GameUIZone next to this component, so the lazy mZone getter
	/// below always has one to find on the same GameObject.
	/// </summary>
	[RequireComponent (typeof(GameUIZone))]
	public class GameUIManager : BManager
	,IBagAnimationEventListener
	{

		/// <summary>
		/// Manager references set in the Inspector; the methods below call into them directly, so
		/// each must be assigned before any method that reads it runs.
		/// </summary>
		public InAppManager mInAppManager;
		public ProfileManager profileManager;
		public LogInManager logInManager;
		public ShopManager shopManager;
		public FindTheRivalManager findRivalManager;
		public GameEndManager gameEndManager;
		public HUDManager hudManager;
		public TutorialManager tutorialManager;
		public SliderManager arenaSliderManager;
		public SettingsManager settingsManager;
		public CredBoostManager credboostManager;
		public FreeBagManager freeBagManager;
		public SwishBagManager swishBagManager;
		public AchievementUIManager achievementUIManager;
		public UniversityManager universityManager;
		public RewardPromotionPopUpManager rewardPromoManager;

		/// <summary>
		/// Cached sibling zone. Several methods read _mZone directly instead of going through
		/// mZone, so they rely on the getter having run first; OnEnable already does that through
		/// showUserInfo and showNickName.
		/// </summary>
		private GameUIZone _mZone;
		public GameUIZone mZone {
			get {
				if(_mZone == null){
					_mZone = GetComponent<GameUIZone>();
				}
				return _mZone;
			}
		}

		public Animator animator;

		/// <summary>
		/// Refreshes the top bar and the achievement badge every time the object becomes active,
		/// which also fills the cached zone.
		/// </summary>
		void OnEnable(){
			showUserInfo();
			updateAchievementTicker();
		}

		/// <summary>
		/// The logo is shown only when the selected university ID is non-blank after trimming. Its
		/// sprite is reloaded from the logo asset bundle whenever a bundle name is set, and the
		/// home-screen jumbotron then copies the same sprite.
		/// </summary>
		public void loadHUDUnivIcon()
		{
			if (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length > 0) 
			{
				mZone.universityLogo.SetActive(true);
			} 
			else 
			{
				mZone.universityLogo.SetActive(false);
			}
			if(DashboardManager.Instance.dashboardInfo.AssetBundleData.UniversityLogos.Length > 0)
			{
				AssetBundle mAssetBundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.UniversityLogos);
				mZone.universityLogo.sprite = AssetBundleManager.Instance.loadAsset<Sprite>(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId, mAssetBundle);
				UIManager.Instance.homeScreenDisplayManager.mZone.jumbotronUnivLogo.sprite = mZone.universityLogo.sprite;
			}
		}
		/// <summary>
		/// for play with friends
		/// </summary>
		public void PlayWithFriendsButtonClicked(){
			// Logged-in Facebook users go straight to the play-with-friends panel. Otherwise a
			// login popup is instantiated under the main UI canvas; passing false to SetParent
			// makes it take the canvas layout instead of keeping its world position.
			GoogleAnalyticsManager.Instance.LogScreen ("Tap on Play With Friends button");
			if (Facebook.Unity.FB.IsLoggedIn) {
				UIManager.Instance.fbPWFUImanager.SetActive (true);
			} else {
				
				GameObject popup = (GameObject)Instantiate (mZone.FbLoginPopup);
				popup.transform.SetParent (UIManager.Instance.mZone.UICanvas.transform, false);

				GoogleAnalyticsManager.Instance.LogScreen ("Facebook promo popup on play with friends");
			}
		}
		/// <summary>
		/// for play with friends
		/// </summary>
		public void PlayWithFriendsGiftClickedFromHome(){
			// Branches the same way as PlayWithFriendsButtonClicked but opens the inbox view for
			// logged-in users. In both cases the home play button's onClick is then invoked, as if
			// the player had tapped it.
			if (Facebook.Unity.FB.IsLoggedIn) {
				UIManager.Instance.fbPWFUImanager.SetActive (true);
				UIManager.Instance.fbPWFUImanager.InboxClicked ();
			} else {
				GameObject popup = (GameObject)Instantiate (mZone.FbLoginPopup);
				popup.transform.SetParent (UIManager.Instance.mZone.UICanvas.transform, false);
			}
			UIManager.Instance.homeScreenDisplayManager.mZone.playHolder.mObj.GetComponent<Button> ().onClick.Invoke ();
		}
		/// <summary>
		/// Full width of the XP bars at a ratio of 1. setXPBarFillAmount scales it, so a ratio of
		/// 0.5 gives a 225-unit bar.
		/// </summary>
		float width = 450f;
		/// <summary>
		/// True until activatePlayButtonLater first runs; it selects the longer 2-second
		/// play-button delay and the entrance animation with sound.
		/// </summary>
		bool gameLoadingFirstTime = true;
		/// <summary>
		/// Fills every currency, title, level and March-to-Glory display from the current user
		/// stats. Pass false to leave the XP bar and the level labels untouched.
		/// </summary>
		public void showUserInfo(bool updateLvl = true){
			showNickName();
			userStatsData stat = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats;
			loadHUDUnivIcon();
			string toDisplay = "";

			// The "#,#" format turns 1234567 into "1,234,567" but turns 0 into an empty string,
			// which is why a blank result is replaced by "0" below.
			toDisplay = stat.SoftCurrency.ToString("#,#", CultureInfo.InvariantCulture);
			mZone.topPanel.totalCreds.text = toDisplay.Trim().Length <= 0 ? "0" : toDisplay;
			mZone.topBar.cred.text = toDisplay.Trim().Length <= 0 ? "0" : toDisplay;

			// Handles the same zero case for hard currency: 0 is printed with plain ToString so
			// the label doesn't come out empty.
			if (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.HardCurrency == 0)
			{
				mZone.topPanel.totalDiamonds.text =  DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.HardCurrency.ToString();
			}
			else
			{
				mZone.topPanel.totalDiamonds.text =  DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.HardCurrency.ToString("#,#", CultureInfo.InvariantCulture);
			}
			mZone.topBar.diamond.text = mZone.topPanel.totalDiamonds.text;
			mZone.topPanel.hallOfFamer.title.text = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.PlayerTitle.ToUpper();

			// The level text on the top panel and on the result screen is refreshed only together
			// with the XP bar.
			if(updateLvl){
				setXPBarFillAmount(LevelManager.Instance.getXPRatio(stat.Level,stat.XP));


			mZone.topPanel.userInfo.levelNo.text = (stat.Level.ToString());

			gameEndManager.mZone.resultScreen.userNode.level.text = (stat.Level.ToString());
			}
			mZone.marchToGlory.unlocked.SetActive (false);
			mZone.marchToGlory.locked.SetActive (false);
			// The March-to-Glory button is coloured and shows its unlocked badge once the player's
			// level reaches the configured unlock level. Below that level it gets the grey sprite
			// and a "LVL n" label. Both badges are hidden first, so exactly one ends up active.
			if (stat.Level >= ItemsDataManager.Instance.m2GData.returnM2GData<int> (m2GDataRetType.unlockLevel)) {
				mZone.marchToGlory.mObj.GetComponent<Image> ().sprite = mZone.marchToGlory.coloured;
				mZone.marchToGlory.unlocked.SetActive (true);
			} else {
				mZone.marchToGlory.mObj.GetComponent<Image> ().sprite = mZone.marchToGlory.grey;
				mZone.marchToGlory.locked.SetActive (true);
				mZone.marchToGlory.m2gUnlocked.text = "LVL "+ItemsDataManager.Instance.m2GData.returnM2GData<int> (m2GDataRetType.unlockLevel);
			}
			// Shows the won count over a fixed total written into the code.
			mZone.marchToGlory.matchesWon.text = (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon+"/"+54).ToString ();

			UIManager.Instance.gameUIManager.credboostManager.setVideoBtnVisibility ();
		}

		/// <summary>
		/// Registers this instance with the bag-animation listener list as soon as the component
		/// loads, before OnEnable or Start run.
		/// </summary>
		void Awake(){
			AllListeners.Instance.Add(AllListeners.Instance.bagAnimationEventsListener, this);
		}

		IEnumerator Start () {
			yield return new WaitForSeconds(3.5f);
		}

		/// <summary>
		/// Fallback stamp parsed whenever no last rate-us time has been stored.
		/// </summary>
		string defaultDate = "01/1/2017 12:09:00";
		/// <summary>
		/// Scratch values that IsRateUsShownAfterOneDay and saveDate overwrite on each call.
		/// </summary>
		TimeSpan timeStamp = new TimeSpan();
		DateTime currentDate;
		DateTime oldDate;
		bool rateUs;

		GameObject effect;

		/// <summary>
		/// Set from outside. The next home-tab activation consumes it: it broadcasts the
		/// chest-holder and side-bag display events once and then clears the flag.
		/// </summary>
		internal bool shouldPlayballAnim;

		bool timerOnce;
		DateTime startTime;
		/// <summary>
		/// Seconds counted by showTimer since the countdowns were last seeded; both remaining-time
		/// values subtract it.
		/// </summary>
		double timeElapsedInSecond;
		double m_tournamentRemainingTime_InSecond;
		double l_tournamentRemainingTime_InSecond;
		/// <summary>
		/// Remaining seconds of each countdown, recomputed on every tick and public so other
		/// screens can read them.
		/// </summary>
		public double m2GSecRemaining;
		public double tournamentSecRemaining;

		/// <summary>
		/// Updates the week timer.
		/// </summary>
		public void updateWeekTimer(){

			// Cancelling first keeps repeated calls from stacking several repeating showTimer
			// invocations.
			CancelInvoke ("showTimer");
			TimeSpan weekELapsedtimer = new TimeSpan();
			TimeSpan elapsedPeriodTimer = new TimeSpan ();
			// The elapsed values arrive as TimeSpan text such as "0.00:00:00", and the finish
			// timers as day counts.
			weekELapsedtimer = TimeSpan.Parse (DashboardManager.Instance.dashboardInfo.WeekElapsedTime);
			elapsedPeriodTimer = TimeSpan.Parse (DashboardManager.Instance.dashboardInfo.PeriodElapsedTime);
			float m = UIManager.Instance.getTournamentItemsData<float> (tournamentDataRetType.m2gFinishTimer);
			float l = UIManager.Instance.getTournamentItemsData<float> (tournamentDataRetType.leagueFinishTimer);
			// Converts days to seconds. A 7-day period is 604800 s, and with one day already
			// elapsed the remaining value becomes 518400.
			double weekTimeINsec = m * 24 * 60 * 60;
			double ElapseTime = l * 24 * 60 * 60;

			double weektimeRemaining = weekTimeINsec - weekELapsedtimer.TotalSeconds;
			double periodTimeRemaining = ElapseTime - elapsedPeriodTimer.TotalSeconds;
			m_tournamentRemainingTime_InSecond = weektimeRemaining;
			l_tournamentRemainingTime_InSecond = periodTimeRemaining;
			// countTimer resets the tick counter before the first showTimer call. InvokeRepeating
			// makes that call immediately (delay 0) and then once per second.
			countTimer ();
			InvokeRepeating ("showTimer", 0, 1);
			timerOnce = true;
		}

		/// <summary>
		/// Counts the timer.
		/// </summary>
		void countTimer(){
			// ServerTime is parsed twice and subtracted from itself, so the difference is zero and
			// the tick counter restarts at zero on every seeding.
			startTime = Convert.ToDateTime (DashboardManager.Instance.dashboardInfo.ServerTime);
			TimeSpan differenceInTime = Convert.ToDateTime (DashboardManager.Instance.dashboardInfo.ServerTime) - startTime;
			double elapsedTime = differenceInTime.TotalSeconds;
			timeElapsedInSecond = elapsedTime;
		}

		/// <summary>
		/// Shows the timer.
		/// </summary>
		void showTimer(){
			StringBuilder timeTxt = new StringBuilder ();
			StringBuilder timeTxtLmao = new StringBuilder ();
			// Each call advances one second. With 518400 s remaining, the first tick leaves
			// 518399, which TimeSpan.FromSeconds splits into 5 days, 23 hours, 59 minutes and 59
			// seconds, shown as "5D 23H 59M 59S ".
			timeElapsedInSecond += 1;
			m2GSecRemaining = m_tournamentRemainingTime_InSecond - timeElapsedInSecond;
			tournamentSecRemaining = l_tournamentRemainingTime_InSecond - timeElapsedInSecond;
			TimeSpan ts = TimeSpan.FromSeconds (m2GSecRemaining);
			TimeSpan ts2 = TimeSpan.FromSeconds (tournamentSecRemaining);

			// While time remains, the weekly text goes to three places: the March-to-Glory button,
			// its leaderboard and the map screen.
			if (ts.TotalSeconds > 0) {
				string timeDisplayStr = (timeTxt.Append (ts.Days).Append ("D ").Append (ts.Hours).Append ("H ").Append (ts.Minutes).Append ("M ").Append (ts.Seconds).Append ("S ")).ToString ();
				mZone.marchToGlory.timerText.text = timeDisplayStr;
				UIManager.Instance.m2gLeaderboardManager.tZone.TournamentTimer.text = timeDisplayStr;
				M2GManager.Instance.m2gMapManager.mZone.leaderBoardTimer.text = timeDisplayStr;
			} else {
				// On expiry the ticks stop and the label reads all zeros. The leaderboard data is
				// reset, and the stored elapsed time becomes zero so the next seeding counts a
				// full period.
				CancelInvoke ("showTimer");
				mZone.marchToGlory.timerText.text = (timeTxt.Append (0).Append ("D ").Append (0).Append ("H ").Append (0).Append ("M ").Append (0).Append ("S ")).ToString ();
				UIManager.Instance.m2gLeaderboardManager.resetAllData();
				DashboardManager.Instance.dashboardInfo.WeekElapsedTime = "0.00:00:00";
			}
			if (ts2.TotalSeconds > 0) {
				string timeDisplayStr2 = (timeTxtLmao.Append (ts2.Days).Append ("D ").Append (ts2.Hours).Append ("H ").Append (ts2.Minutes).Append ("M ").Append (ts2.Seconds).Append ("S ")).ToString ();
				UIManager.Instance.tournamentManager.tZone.TournamentTimer.text = timeDisplayStr2;
				UIManager.Instance.tournamentManager.tZone.tournamentTimer_OnButton.text = timeDisplayStr2;
			} else {
				// When the league period expires, the ticks stop and the server is asked for fresh
				// dashboard data. A failure string leaves the data as it was, but the tournament
				// data is reset either way once the callback runs.
				CancelInvoke ("showTimer");
				DashboardManager.Instance.GetOnFocusAPI (delegate(string focusResult) {
					Debug.Log ("On Focus response: " + focusResult);

					if (focusResult == "Unauthorised request" || focusResult == "Error_In_Download") {
						
					} else {
						// FromJsonOverwrite fills the existing dashboardInfo object in place, so
						// every holder of that reference sees the new values.
						JsonUtility.FromJsonOverwrite (focusResult, DashboardManager.Instance.dashboardInfo);
						GameManager.Instance.liveEventTimeCtrlr.setDashboardSyncTime ();
					}
					UIManager.Instance.tournamentManager.resetAllData ();
				});
				DashboardManager.Instance.dashboardInfo.PeriodElapsedTime = "0.00:00:00";
			}

			// Either countdown reaching zero reseeds both through updateWeekTimer. Because the
			// expired one's elapsed string was just set to zero, it restarts at its full length.
			if (ts.TotalSeconds <= 0 || ts2.TotalSeconds <= 0) {
				updateWeekTimer ();
			}
		}

		bool boostButtonStatusInPauseMode;
		Cloth cloth;

		/// <summary>
		/// Records whether the boost button was visible before handing control to the HUD's boost
		/// handler and closing the user's bank-shot bonus.
		/// </summary>
		public void OnPracticeQuitPressed(){
			boostButtonStatusInPauseMode = GameManager.Instance.hudManager.hZone.streakMeter.boostBtn.gameObject.activeSelf;
			GameManager.Instance.hudManager.BoostHandler ();
			ScoreManager.Instance.scoreRuleManager.closeBankShotBonus (false,PlayerType.USER);
		}

		/// <summary>
		/// The home icon holder shows the gift icon when the stored "Login_Type" preference names a
		/// Facebook login, and the Facebook icon otherwise.
		/// </summary>
		public void OnToggleBetweenProfilenFB(){
				if (PlayerPrefs.GetString ("Login_Type") == LoginType.FB.ToString ()) {
					UIManager.Instance.homeScreenDisplayManager.mZone.iconHolder.FBicon.SetActive (false);
					UIManager.Instance.homeScreenDisplayManager.mZone.iconHolder.GiftIcon.SetActive (true);
				} else {
					UIManager.Instance.homeScreenDisplayManager.mZone.iconHolder.FBicon.SetActive (true);
					UIManager.Instance.homeScreenDisplayManager.mZone.iconHolder.GiftIcon.SetActive (false);
				}
		}

		/// <summary>
		/// Ignores null and dispatches on the exact runtime type, so only a TopPanelInfo itself,
		/// not a subclass, reaches updateTopPanelInfo.
		/// </summary>
		public override void updateInfo(IInfo mInfo){
			if(mInfo == null)
			{
				return;
			}
			Type type = mInfo.GetType ();
			if (type == typeof(TopPanelInfo)) {
				updateTopPanelInfo (mInfo as TopPanelInfo);
			}
		}

		private void updateTopPanelInfo(TopPanelInfo info){
		}



		/// <summary>
		/// Resizes both XP bars to amount times width while keeping their current heights, then
		/// lets the game-end screen update its own bar. An amount of 0.5 gives a 225-unit bar.
		/// </summary>
		public void setXPBarFillAmount(float amount){
			mZone.topPanel.userInfo.XP_Progress.rectTransform.sizeDelta = new Vector2( (amount * width), mZone.topPanel.userInfo.XP_Progress.rectTransform.rect.height);
			gameEndManager.mZone.resultScreen.XP_ProgressBar.rectTransform.sizeDelta = new Vector2( (amount * width), gameEndManager.mZone.resultScreen.XP_ProgressBar.rectTransform.rect.height);
			gameEndManager.setXPBarFillAmount (amount);
		}

		/// <summary>
		/// Applies the same formatting and "0" fallback as the credit text in showUserInfo, for
		/// callers that only have the new amount.
		/// </summary>
		public void setCreditAmount(int currency){
			string toDisplay = currency.ToString("#,#", CultureInfo.InvariantCulture);
			mZone.topPanel.totalCreds.text = toDisplay.Trim().Length <= 0 ? "0" : toDisplay;
			mZone.topBar.cred.text = toDisplay.Trim().Length <= 0 ? "0" : toDisplay;
		}

		public void showNickName()
		{
			// The nickname is upper-cased and copied to the top panel, the profile, the rival
			// search and both in-game HUD labels.
			string username = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
			mZone.topPanel.userInfo.playerName.text = username.ToUpper();
			profileManager.mZone.profile.playerName.text = username.ToUpper();
			findRivalManager.mzone.playerInfo.Player_Name.text = username.ToUpper();
			hudManager.hZone.playerInfo.playerName_InGame.text = username.ToUpper();
			hudManager.hZone.playerInfo.playerName_GameEnd.text = username.ToUpper();
		}

		private void playBgMusicAfterSomeTime(){
			GameAudioManager.Instance.playMainMenuMusic();
		}

		/// <summary>
		/// Waits for the end of the frame, then locks all three bottom tabs for 0.2 seconds against
		/// rapid taps. Afterwards only the tapped tab's toggle stays non-interactable.
		/// </summary>
		private IEnumerator buttonTogglerWaiting(Toggle toggle){
			yield return new WaitForEndOfFrame ();
			mZone.bZone.home.interactable = false;
			mZone.bZone.stash.interactable = false;
			mZone.bZone.shop.interactable = false;
			yield return new WaitForSeconds (0.2f);
			mZone.bZone.home.interactable = true;
			mZone.bZone.stash.interactable = true;
			mZone.bZone.shop.interactable = true;
			toggle.interactable = false;

		}

		/// <summary>
		/// Name of the last bottom tab opened: "home", "stash" or "shop".
		/// </summary>
		public string lastClickedButton = string.Empty;
		public void OnBackBtnClickedStash(){
			UIManager.Instance.uiStashBallManager.onBack();
			onHomeBtnClick(true);
		}

		public void switchToHome(bool isOn){
			onHomeBtnClick(isOn);
			if(isOn){
				GoogleAnalyticsManager.Instance.LogScreenForGameScreen ("Home Screen");
			}
		}

		/// <summary>
		/// Opens the home tab when isOn is true. In every case it turns off the bag GUI and hides
		/// the crowd.
		/// </summary>
		public void onHomeBtnClick(bool isOn){
			if(isOn){
				// Leaving play-with-friends mode restores that panel's layout and puts the
				// challenge mode back to normal.
				if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS) {
					UIManager.Instance.fbPWFUImanager.MakeResponsiveUI ();
					ChallengeManager.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
				}
				UIManager.Instance.mZone.refreshCanvas();
				UIManager.Instance.gameUIManager.mZone.credBoost.SetActive (true);
				lastClickedButton = "home";
				StartCoroutine(buttonTogglerWaiting(mZone.bZone.home));
				if(UIManager.Instance.tournamentManager.gameObject.activeSelf){
					UIManager.Instance.tournamentManager.gameObject.SetActive(false);
				}
				if(!DashboardManager.Instance.dashboardInfo.isFTUE_Enabled())
				{
				}
				FBFriendManager.Instance.pwfChalDeclineMode = PwfChallengeDeclineMode.NONE;

				UIManager.Instance.homeScreenDisplayManager.mZone.shadowHomeScreen.SetActive(true);
				UIManager.Instance.homeScreenDisplayManager.mZone.ballPanel.mObj.GetComponent<BButton>().enabled = false;
				UIManager.Instance.homeScreenDisplayManager.mZone.ballPanel.ballImage.sprite = EnvironmentManager.Instance.mZone.stashItemManager.getBallData(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId).ballSprite;
				destroyM2GInfoPopUp();

				ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().SetActive(true);
				ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().switchPlayerLight(true);
				mZone.bZone.shadowCommon.SetActive (false);
				mZone.universityLogosInScreen[0].SetActive(!isOn);
				mZone.universityLogosInScreen[1].SetActive(!isOn);

				// The rate-us check runs 1.5 seconds later, called by name through Invoke.
				Invoke ("showRateUs",1.5f);

				AllListeners.Instance.bottomPanelClickListener.ForEach (delegate (IBottomPanelClickListener x) {
					x.onClickListener (ToggleBottom.Home);
				});

				mZone.infoPanel.playPanel.ArenaSelection.SetActive (false);
				onPressHome();
				mZone.bZone.setBottom(ToggleBottom.Home);
				// Unloads unused assets and forces a full garbage collection on every home switch,
				// freeing memory held by the screens just closed.
				Resources.UnloadUnusedAssets ();
				System.GC.Collect ();
				ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().stashShadow.SetActive(false);


				UIManager.Instance.homeScreenDisplayManager.playBtnStatus = true;
				UIManager.Instance.homeScreenDisplayManager.mZone.TweenPosPlay(UIManager.Instance.gameUIManager.mZone.infoPanel.newPlayPanel.GetComponent<TweenPosition>(), false);

				// Consumed once: after the two display events are broadcast, later home switches
				// skip them until the flag is set again.
				if (shouldPlayballAnim) {
					shouldPlayballAnim = false;
					AllListeners.Instance.homeScreenDisplayMsgsListener.ForEach (delegate(IHomeMsgEventListener x) {
						x.onMsgEvent (HomeScreenMsgEvents.DISP_CHEST_HOLDER);
					});

					AllListeners.Instance.homeScreenDisplayMsgsListener.ForEach (delegate(IHomeMsgEventListener x) {
						x.onMsgEvent (HomeScreenMsgEvents.DISP_SIDEBAG_BUTTONS);
					});
				}

				// The first home visit waits 2 seconds before the play button appears; later
				// visits wait 0.3 seconds.
				float additionalDelayForFirstTime = gameLoadingFirstTime ? 2.0f : 0.3f;
				Invoke ("activatePlayButtonLater", additionalDelayForFirstTime);
				Invoke ("activateHomeButtonLater", 0.6f);
				EnvironmentManager.Instance.mZone.sharedHoopGameObject.SetActive(false);
				CheckGiftButtonStatus();


			}
			BagManager.Instance.showGUI = false;
			hideCrowd ();
		}

		/// <summary>
		/// Shows the unclaimed gift count only for Facebook users. A negative argument (the
		/// default) asks the play-with-friends manager for the count, while zero or more is shown
		/// as given.
		/// </summary>
		public void CheckGiftButtonStatus(int unClaimed = -1){
			if (Facebook.Unity.FB.IsLoggedIn) {
				if (unClaimed < 0) {
					unClaimed = UIManager.Instance.fbPWFUImanager.ReturnGiftUnclaimedCount ();
				}
				UIManager.Instance.homeScreenDisplayManager.ShowGiftCounter (unClaimed);
			}
		}

		/// <summary>
		/// On first load the play button plays its "PlayEnter" animation with the perfect-shot
		/// sound; later it is just activated. The first-load flag is cleared only here, so it
		/// changes when this delayed call fires, not when the tab opens.
		/// </summary>
		void activatePlayButtonLater(){

			if (gameLoadingFirstTime) {
				UIManager.Instance.homeScreenDisplayManager.mZone.playHolder.mObj.SetActive (true);
				UIManager.Instance.homeScreenDisplayManager.mZone.playHolder.mObj.GetComponent<Animator> ().SetTrigger ("PlayEnter");
				AudioClip playEntryAudio = GameAudioManager.Instance.mZone.perfectShotClip;
				GameAudioManager.Instance.playPerfectShotClip (playEntryAudio);
			} else {
				UIManager.Instance.homeScreenDisplayManager.mZone.playHolder.mObj.SetActive (true);
			}
			gameLoadingFirstTime = false;
		}

		void activateHomeButtonLater(){
			UIManager.Instance.homeScreenDisplayManager.activateHomeIcon (true);
		}

		void disableAnimatorUI(){
			UIManager.Instance.homeScreenDisplayManager.mZone.crowdHolder.mObj.GetComponent<Animator> ().enabled = false;
			UIManager.Instance.homeScreenDisplayManager.mZone.ballPanel.mObj.GetComponent<Animator> ().enabled = false;
			UIManager.Instance.homeScreenDisplayManager.playBallAnimPingPong ();
		}

		private void playExitAnimForModes(){
		}

		/// <summary>
		/// Destroys a spawned March-to-Glory info popup, found by its clone name, if one exists. It
		/// then hides the map and the three-pointer info popup.
		/// </summary>
		private void destroyM2GInfoPopUp(){
			GameObject g = GameObject.Find ("M2GMatchInfoPopUp(Clone)");
			if (g != null) {
				Destroy (g);
			}
			M2GManager.Instance.m2gMapManager.gameObject.SetActive(false);
			UIManager.Instance.threePCMgr.hideThreePcInfoPopup ();
		}

		private void hideCrowd(){
			try{
				GameObject crowd = EnvironmentManager.Instance.crowd;
				if(crowd != null){
					crowd.SetActive(false);
				}
			}catch(Exception){
				
			}
		}

		/// <summary>
		/// The coach message appears only for a player who has never claimed a cred boost, has
		/// exactly five total matches and whose boost is maxed out.
		/// </summary>
		private void checkForCredBoostTutorial(){

			if (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.CredBoostClaimCount == 0) {
				int totalMatches = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES ();
				if (totalMatches == 5) {
					if (credboostManager.isCredBoostMaxedOut) {
						UIManager.Instance.coachMsgsManager.gameObject.SetActive (true);
					}
				}
			}
		}

		/// <summary>
		/// Turns the avatar's collider and its dribble ball's collider on or off together.
		/// </summary>
		public void managePlayerCollider(bool isOn){
			try{
				GameObject playerGameObj = ChallengeManager.Instance.teamManager.mZone.userAvatar;
				playerGameObj.GetComponent<Collider>().enabled = isOn;
				playerGameObj.GetComponent<PlayerAvatarZone>().ballDribble.transform.GetComponent<Collider>().enabled = isOn;
			}catch(Exception){

			}
		}

		/// <summary>
		/// Resets the menu to its home state. It sets the bottom bar text and the home animator
		/// state, hides every info-panel child and the FTUE overlays, and resets the shop, stash,
		/// HUD and stash-item zones.
		/// </summary>
		public void onPressHome(){
			mZone.bZone.animatingBottomBarText(true, false, false);
			setHomeAnim();
			foreach(Transform child in mZone.infoPanel.mObj)
			{
				if(child != null)
				{
					child.SetActive(false);
				}
			}
			UIManager.Instance.uiStashBallManager.mZone.ftueChanges.blackBg.SetActive(false);
			UIManager.Instance.uiStashBallManager.mZone.ftueChanges.TapTheSS.SetActive(false);
			_mZone.resetZoneState();
			shopManager.sZone.resetZoneState();
			shopManager.sZone.mObj.SetActive(false);
			UIManager.Instance.stashManager.sZone.refreshZoneState(false);
			resetTopBottomBar();
			hudManager.ResetHud();
			UIManager.Instance.resetStashScreen();
			EnvironmentManager.Instance.mZone.stashItemManager.mZone.resetZoneState();
			UIManager.Instance.homeScreenDisplayManager.isShowModeClicked = false;

		}

		public void resetTopBottomBar(){
			mZone.resetBottomBar ( new Vector2 (0,0));
		}

		/// <summary>
		/// Both slide coroutines get false here, while playTopBarSlideDownAnimation passes true.
		/// The empty delegates mean nothing runs on completion.
		/// </summary>
		public void playTopBarSlideUpAnimation(){
			StartCoroutine (mZone.topPanel.topPanelDependencies.Dependencies [0].GetComponent<SmoothLerp>().startSliding(delegate {},false));
			StartCoroutine (mZone.topPanel.mobj.GetComponent<SmoothLerp>().startSliding(delegate {},false));
		}

		public void playTopBarSlideDownAnimation(){
			StartCoroutine (mZone.topPanel.topPanelDependencies.Dependencies [0].GetComponent<SmoothLerp>().startSliding(delegate {},true));
			StartCoroutine (mZone.topPanel.mobj.GetComponent<SmoothLerp>().startSliding(delegate  {},true));
		}
		/// <summary>
		/// Switch the toggle of the panel(top)
		/// </summary>
		/// <param name="mChild">M child.</param>
		/// <param name="isOn">If set to <c>true</c> is on.</param>
		public void onToggleSwitch(Transform mChild, bool isOn){
			// Opening a panel hides the home panel and moves the child to the last sibling
			// position, which draws it above its siblings in Unity UI.
			if(isOn){
				mZone.infoPanel.setHomePanel(false);
				mChild.SetAsLastSibling();
			}
			mChild.SetActive(isOn);
		}

		public void onRematchStart(){
			
			EnableDisableGameEndScreen(false, null);
			hudManager.HUDVisibility(true);
			UIManager.Instance.gameUIManager.mZone.setGameUI (false,false,false);
		}

		/// <summary>
		/// activeStatus is not read: the result screen is always exited and onComplete is passed on
		/// to it.
		/// </summary>
		public void EnableDisableGameEndScreen(bool activeStatus,UnityAction onComplete){
			
			gameEndManager.exitResultScreen(onComplete);
		}

		/// <summary>
		/// showTopBarIn Game.
		/// </summary>
		public void showTopBar(){
			// Swaps the full top panel for the compact top bar; hideTopBar does the reverse.
			mZone.topPanel.mobj.SetActive(false);
			mZone.topBar.mObj.SetActive(true);
		}

		/// <summary>
		/// hideTopBarIn Game.
		/// </summary>
		public void hideTopBar(){
			mZone.topPanel.mobj.SetActive(true);
			mZone.topBar.mObj.SetActive(false);
		}

		/// <summary>
		/// enable home button after three pc end
		/// </summary>
		public void enableHomeBtnAfterThreePC(){
		mZone.updateHomeScreen();
		StartCoroutine(enableHomeAfterThreePC());
		}
		/// <summary>
		/// The bottom bar is reset one second after the home-screen update started by
		/// enableHomeBtnAfterThreePC.
		/// </summary>
		IEnumerator enableHomeAfterThreePC(){
		yield return new WaitForSeconds(1f);	
		mZone.bZone.reset();
		}

		/// <summary>
		/// Opens the stash tab; a false isOn does nothing.
		/// </summary>
		public void onStashBtnClick(bool isOn){
			if(isOn){
				if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS) {
					UIManager.Instance.fbPWFUImanager.MakeResponsiveUI ();
					ChallengeManager.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
				}

				lastClickedButton = "stash";
				StartCoroutine(buttonTogglerWaiting(mZone.bZone.stash));
				GoogleAnalyticsManager.Instance.LogScreenForGameScreen ("Stash Screen");
				UIManager.Instance.removeCredBoostPrefab();
				onStashClick();
				UIManager.Instance.stashManager.sZone.ball.GetComponent<TToggle>().shouldPlayButtonSound = false;
				// The first in-screen university logo is shown only on the stash tab and the
				// second only on the shop tab; the home tab hides both.
				mZone.universityLogosInScreen[0].SetActive(isOn);
				mZone.universityLogosInScreen[1].SetActive(!isOn);
				ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().SetActive (true);
				mZone.bZone.setBottom(ToggleBottom.Stash);
				mZone.bZone.shadowCommon.SetActive(true);
				showHideCourt(false);
				UIManager.Instance.homeScreenDisplayManager.mZone.TweenPosPlay(UIManager.Instance.gameUIManager.mZone.infoPanel.newPlayPanel.GetComponent<TweenPosition>(), false);
				UIManager.Instance.homeScreenDisplayManager.mZone.playHolder.mObj.SetActive(true);

				AllListeners.Instance.bottomPanelClickListener.ForEach (delegate (IBottomPanelClickListener x) {
					x.onClickListener (ToggleBottom.Stash);
				});
				// The avatar's colliders stay off while the stash is shown.
				managePlayerCollider(false);
				ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().stashShadow.SetActive(true);
			}
		}

		/// <summary>
		/// Each of the three animator setters raises exactly one of homeBool, stashBool and
		/// shopBool and clears the other two.
		/// </summary>
		private void setStashAnim(){
			Animator stashAnimator = EnvironmentManager.Instance.mZone.stash3D.sZone.stashAnimator;
			playHomeIcon();
			stashAnimator.SetBool (HashId.homeBool, false);
			stashAnimator.SetBool (HashId.stashBool, true);
			stashAnimator.SetBool (HashId.shopBool, false);
		}
		public void setShopAnim(){
			Animator stashAnimator = EnvironmentManager.Instance.mZone.stash3D.sZone.stashAnimator;
			playHomeIcon();
			stashAnimator.SetBool (HashId.homeBool, false);
			stashAnimator.SetBool (HashId.stashBool, false);
			stashAnimator.SetBool (HashId.shopBool, true);
		}

		/// <summary>
		/// Fires the Home_Icon trigger only when the base layer is not already in the Home, Stash
		/// or Shop state.
		/// </summary>
		void playHomeIcon(){
			Animator stashAnimator = EnvironmentManager.Instance.mZone.stash3D.sZone.stashAnimator;
			AnimatorStateInfo currentStateInfo = stashAnimator.GetCurrentAnimatorStateInfo (0);
			if((!currentStateInfo.IsName ("Home")) &&
				(!currentStateInfo.IsName ("Stash")) &&
				(!currentStateInfo.IsName ("Shop"))){
				stashAnimator.SetTrigger("Home_Icon");
			}
		}

		/// <summary>
		/// Unlike the stash and shop setters, this one always fires both the home trigger and
		/// Home_Icon and resets the avatar to its main-menu pose. It runs the gear-equip
		/// achievement check once per gear change, clearing the flag afterwards.
		/// </summary>
		public void setHomeAnim(){
			Animator stashAnimator = EnvironmentManager.Instance.mZone.stash3D.sZone.stashAnimator;
			EnvironmentManager.Instance.mZone.stash3D.sZone.stashAnimator.SetTrigger(HashId.homeTrigger);
			stashAnimator.SetBool (HashId.homeBool, true);
			stashAnimator.SetBool (HashId.stashBool, false);
			stashAnimator.SetBool (HashId.shopBool, false);
			stashAnimator.SetTrigger("Home_Icon");
			ChallengeManager.Instance.uiAvatarRuleManager.setAvatarMainMenu();
			if (EnvironmentManager.Instance.mZone.stashItemManager.gearChanged_flag)
			{
				EnvironmentManager.Instance.mZone.stashItemManager.gearChanged_flag = false;
				GearArchitectureController.Instance.checkEquipGear_Achievement();
			}
		}

		/// <summary>
		/// Shows the stash on its ball section, hides the shop and the HUD, and moves the stash
		/// animator to its stash state.
		/// </summary>
		public void onStashClick(){
			mZone.bZone.animatingBottomBarText(false, true, false);
			setStashAnim();
			destroyM2GInfoPopUp();
			foreach(Transform child in mZone.infoPanel.mObj)
			{
				if(child != null)
				{
					child.SetActive(false);
				}
			}

			if(mZone.infoPanel.playPanel.play != null)
			{
				mZone.infoPanel.playPanel.play.SetActive(false);
			}
			UIManager.Instance.stashManager.sZone.resetZoneState();
			UIManager.Instance.stashManager.sZone.ball.isOn= true;
			UIManager.Instance.setStashActive(true);
			UIManager.Instance.stashManager.showBalls();
			shopManager.sZone.mObj.SetActive(false);
			shopManager.sZone.makeShopActive(false);
			mZone.setGameUI (false, true,true);
			shopManager.sZone.resetZoneState();
			hudManager.HUDVisibility(false);
			resetTopBottomBar();
		}

		/// <summary>
		/// With isOn false, only the bag-count badge on the bottom bar is refreshed from the new
		/// bags in the stash.
		/// </summary>
		public void onShopBtnClick(bool isOn){
			if(isOn){
				if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS) {
					UIManager.Instance.fbPWFUImanager.MakeResponsiveUI ();
					ChallengeManager.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
				}
				UIManager.Instance.mZone.refreshCanvas();
				lastClickedButton = "shop";

				StartCoroutine(buttonTogglerWaiting(mZone.bZone.shop));
				GoogleAnalyticsManager.Instance.LogScreenForGameScreen ("Shop Screen");
				UIManager.Instance.removeCredBoostPrefab();
				UIManager.Instance.homeScreenDisplayManager.mZone.TweenPosPlay(UIManager.Instance.gameUIManager.mZone.infoPanel.newPlayPanel.GetComponent<TweenPosition>(), false);
				UIManager.Instance.homeScreenDisplayManager.mZone.playHolder.mObj.SetActive(true);

				// The shop's logo sprite is reloaded from the bundle every time the shop opens.
				AssetBundle mLogoBundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.UniversityLogos);
				mZone.universityLogosInScreen[1].GetComponent<Image>().sprite = AssetBundleManager.Instance.loadAsset<Sprite>(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId, mLogoBundle);

				mZone.universityLogosInScreen[0].SetActive(!isOn);
				mZone.universityLogosInScreen[1].SetActive(isOn);
				mZone.bZone.setBottom(ToggleBottom.Shop);
				mZone.bZone.shadowCommon.SetActive(true);
				destroyM2GInfoPopUp();
				setShopOpen();
				AllListeners.Instance.bottomPanelClickListener.ForEach (delegate (IBottomPanelClickListener x) {
					x.onClickListener (ToggleBottom.Shop);
				});
				// Every shop listener is told to open on the bags section.
				AllListeners.Instance.shopListner.ForEach (delegate(IShop x) {
					x.shopClick(ShopItemType.BAGS);
				});
				showHideCourt(false);
				mZone.bZone.ShopButtonAnimatorController(false);
				ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().stashShadow.SetActive(false);
			}else{
				mZone.bZone.setBagCount (DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.currentNewBagsInStash.Count);
			}
			BagManager.Instance.showGUI = false;
		}

		public void setShopOpen(){
			mZone.bZone.animatingBottomBarText(false, false, true);
			setShopAnim();

			foreach(Transform child in mZone.infoPanel.mObj)
			{
				if(child != null)
				{
					child.SetActive(false);
				}
			}
			if(mZone.infoPanel.playPanel.play != null)
			{
				mZone.infoPanel.playPanel.play.SetActive(false);
			}
			UIManager.Instance.uiStashBallManager.mZone.ftueChanges.blackBg.SetActive(false);
			UIManager.Instance.uiStashBallManager.mZone.ftueChanges.TapTheSS.SetActive(false);
			EnvironmentManager.Instance.mZone.stashItemManager.mZone.resetZoneState();
			resetTopBottomBar();
			UIManager.Instance.setStashActive(false);

			shopManager.sZone.makeShopActive (true);
			shopManager.sZone.shopLocker.stashShop.SetActive (true);
				mZone.setGameUI (false, true, true);
			ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().SetActive(false);
				shopManager.sZone.setAvatarAndCamAttributes ();
			hudManager.ResetHud();
			UIManager.Instance.resetStashScreen();
		}

		public void showHideCourt(bool status){
			if(EnvironmentManager.Instance.currentEnvObj != null){
				EnvironmentManager.Instance.currentEnvObj.SetActive(status);
			}
		}

		public void onSettingsClick(){
			settingsManager.setSettingScreen(true);
		}

		public void onProfileClick(){
			profileManager.showProfileScreen(true);
		}

		public void onAchievementsClick(bool fromProfile = false ){
			UIManager.Instance.mZone.refreshCanvas();
			achievementUIManager.setAchievementScreen(true, fromProfile);
			if(fromProfile)
			{
				profileManager.SetActive(false);
			}
		}

		public void onUniversityClick(){
			universityManager.setUniversityScreen (true);
		}

		/// <summary>
		/// Diamond and cred taps on the top panel first switch the bottom bar to the shop tab, then
		/// jump to the matching shop section. A false status is ignored.
		/// </summary>
		public void OnDiamondClick_TopPanel(bool status){
			if (status) {
				mZone.bZone.shop.isOn = true;
				shopManager.onClickDiamond();
			}
		}

		public void OnCredClick_TopPanel(bool status){
			if (status) {
				mZone.bZone.shop.isOn = true;
				shopManager.onClickCred();
			}
		}

		/// <summary>
		/// value is not read: the method flips the stored SOUND preference instead. A missing key
		/// reads as 0, so the first press on a fresh install turns sound on. Both pause panels and
		/// the stored preference then match the new state.
		/// </summary>
		public void soundButtonPressed(bool value){
			bool soundOpenOrClosed = PlayerPrefs.GetInt (PrefsConsts.SOUND) == 1 ? true : false;
			soundOpenOrClosed = !soundOpenOrClosed;
			GameAudioManager.Instance.muteSound(!soundOpenOrClosed);
			
			mZone.pMPanel.audioPanel.soundOffPanel.SetActive (!soundOpenOrClosed);
			mZone.pMPanel.audioPanel.soundOnPanel.SetActive (soundOpenOrClosed);

			mZone.pMPanel.practiceAudioPanel.soundOffPanel.SetActive (!soundOpenOrClosed);
			mZone.pMPanel.practiceAudioPanel.soundOnPanel.SetActive (soundOpenOrClosed);

			PlayerPrefs.SetInt (PrefsConsts.SOUND, (!soundOpenOrClosed ? 0 : 1));
		}

		/// <summary>
		/// Toggles MUSIC the same way soundButtonPressed toggles SOUND, ignoring value and flipping
		/// the stored preference.
		/// </summary>
		public void musicButtonPressed(bool value){
			bool musicOpenorClosed = PlayerPrefs.GetInt (PrefsConsts.MUSIC) == 1 ? true : false;
			musicOpenorClosed = !musicOpenorClosed;
			GameAudioManager.Instance.muteMusic (!musicOpenorClosed);

			mZone.pMPanel.audioPanel.musicOffPanel.SetActive (!musicOpenorClosed);
			mZone.pMPanel.audioPanel.musicOnPanel.SetActive (musicOpenorClosed);

			mZone.pMPanel.practiceAudioPanel.musicOffPanel.SetActive (!musicOpenorClosed);
			mZone.pMPanel.practiceAudioPanel.musicOnPanel.SetActive (musicOpenorClosed);

			PlayerPrefs.SetInt (PrefsConsts.MUSIC, (!musicOpenorClosed ? 0 : 1));
		}



		/// <summary>
		/// Returns to the menu after a match by resetting time scale, game mode and app status,
		/// selecting the home toggle, and clearing the streak meters and practice HUD. The mode is
		/// read before it is set to NONE so the practice-only timer callback can still fire.
		/// </summary>
		public void quitGame(){
			bool quitFromPractice = GameManager.Instance.mode == GameMode.PRACTICE;
			Time.timeScale = 1;
			GameManager.Instance.mode = GameMode.NONE;
			AppStatusManager.Instance.CurrentAppStatus = AppStatusManager.AppStatus.none;
			mZone.bZone.home.GetComponent<TToggle>().isOn = true;
			hudManager.hZone.streakMeter.playerStreak.fillAmount = 0f;
			hudManager.hZone.streakMeter.playerStreak2.fillAmount = 0f;
			hudManager.hZone.powerMeter.powerMeterImageBG.sprite = hudManager.hZone.powerMeter.powerMeterBlueSprite;
			hudManager.hZone.practicePlayerInfo.practiceHUD.SetActive (false);
			
			mZone.pMPanel.quitPanel.SetActive(false);
			mZone.pMPanel.quitButton.SetActive(false);
			if(quitFromPractice){
				TimerController.Instance.onQuitGamePracticeGame();
			}
			setHomeAnim();
			if(!NetworkInspector.Instance.isInternetAvailable){
				NetworkInspector.Instance.showNoInternetToast();
			}
			// The listener list is copied before iterating, so a listener that removes itself
			// during OnGameQuit doesn't change the list being walked.
			new List<IGameStatus>(AllListeners.Instance.gameStatusListeners).ForEach (delegate(IGameStatus x) {
				x.OnGameQuit();
			});
			GameManager.Instance.hudManager.BoostHandler ();
			boostButtonStatusInPauseMode = false;
		}

		private void practiceGameQUit(){
		
		}

		public void onNext(){
			mZone.nextButton.SetActive(false);
			mZone.topBottomMask.SetActive(false);
			onHomeBtnClick (true);
			profileManager.onUniversityClick (true);
		}

		/// <summary>
		/// Method is used set On / Off Pause menu of which gameplay mode you are playing. s boolean : stand for status. Returns nothing return type as it is void.
		/// </summary>
		/// <param name="status">only two parameters, on/off</param>
		public void onPauseClick(bool status){
			// The hoop net's Cloth is switched off on every pause change and switched back on one
			// second later by enableNet, which reads this same field.
			cloth = EnvironmentManager.Instance.mZone.sharedHoopGameObject.transform.GetChild (0).GetChild (0).GetComponent<Cloth> ();
			cloth.enabled = false;
			Invoke ("enableNet", 1);
			// Only practice mode freezes: time scale drops to nearly zero rather than zero, and
			// user input is blocked. Every other case, including closing the pause in practice,
			// restores normal time and input; in practice it also returns the canvases to overlay
			// mode.
			if(status && GameManager.Instance.mode == GameMode.PRACTICE && GameManager.Instance.mode !=  GameMode.NONE){
				Time.timeScale = 0.000001f;
				ChallengeManager.Instance.teamManager.disableUserInput ();
			}else{
				Time.timeScale = 1;
				if(GameManager.Instance.mode !=  GameMode.NONE){
					ChallengeManager.Instance.teamManager.enableUserInput ();
				}
				if(GameManager.Instance.mode == GameMode.PRACTICE){
					UIManager.Instance.MakeUICanvasOverlayMode(false, 6f);
					UIManager.Instance.mZone.UICanvas_Back.renderMode = RenderMode.ScreenSpaceOverlay;
					ChallengeManager.Instance.teamManager.enableUserInputWithJoystick ();
				}
				}
				// The full menu panel is used when there is no mode or in the tutorial; other
				// modes get only the quit button.
				if (GameManager.Instance.mode == GameMode.NONE || GameManager.Instance.mode == GameMode.TUTORIAL) {
					mZone.pMPanel.menuPanel.SetActive (status);
				} else {
					mZone.pMPanel.quitButton.SetActive (status);
				}
			// The panels mirror the stored SOUND and MUSIC preferences, where only the value 1
			// counts as on.
			if(PlayerPrefs.GetInt(PrefsConsts.SOUND) == 1){
				mZone.pMPanel.audioPanel.soundOnPanel.SetActive(true);
				mZone.pMPanel.practiceAudioPanel.soundOnPanel.SetActive(true);

				mZone.pMPanel.audioPanel.soundOffPanel.SetActive(false);
				mZone.pMPanel.practiceAudioPanel.soundOffPanel.SetActive(false);
			}else{
				mZone.pMPanel.audioPanel.soundOffPanel.SetActive(true);
				mZone.pMPanel.practiceAudioPanel.soundOffPanel.SetActive(true);

				mZone.pMPanel.audioPanel.soundOnPanel.SetActive(false);
				mZone.pMPanel.practiceAudioPanel.soundOnPanel.SetActive(false);
			}

			if(PlayerPrefs.GetInt(PrefsConsts.MUSIC) == 1){
				mZone.pMPanel.audioPanel.musicOnPanel.SetActive(true);
				mZone.pMPanel.practiceAudioPanel.musicOnPanel.SetActive(true);

				mZone.pMPanel.audioPanel.musicOffPanel.SetActive(false);
				mZone.pMPanel.practiceAudioPanel.musicOffPanel.SetActive(false);
			}else{
				mZone.pMPanel.audioPanel.musicOffPanel.SetActive(true);
			mZone.pMPanel.practiceAudioPanel.musicOffPanel.SetActive(true);

				mZone.pMPanel.audioPanel.musicOnPanel.SetActive(false);
			mZone.pMPanel.practiceAudioPanel.musicOnPanel.SetActive(false);
			}

		}

		public void CloseGamePausePanel(){
			onPauseClick (false);
		}

		private void enableNet(){
			cloth.enabled = true;
		}

		public void onGameWin(){
			AllListeners.Instance.cheatResultListener.ForEach (delegate (IGameResultCheat x) {
				x.winGameByCheat ();
			});
		}

		public void onGameLose(){
			AllListeners.Instance.cheatResultListener.ForEach (delegate (IGameResultCheat x) {
				x.loseGameByCheat ();
			});
		}


		/// <summary>
		/// Instantiates the new-locker notice under the game panel through SetParentReset.
		/// </summary>
		public void showNewLockerAvailable(){
			
			Transform newLockerTransform = (Transform)Instantiate(mZone.infoPanel.newLockerAvailable);
			newLockerTransform.transform.SetParentReset(mZone.gamePanel.transform);
		}

		public void destroyInGameToast(){
			mZone.SetActive(false);
		}

		/// <summary>
		/// Disables home, shop, hall of fame and the two top-currency controls while a bag is being
		/// claimed.
		/// </summary>
		public void stashBagClaimAnimationStarted(){
			_mZone.bZone.home.enabled = false;
			_mZone.bZone.shop.enabled = false;
			_mZone.topPanel.hallOfFamer.mObj.GetComponent<BButton>().enabled = false;
			_mZone.topPanel.topZone.cred.enabled = false;
			_mZone.topPanel.topZone.Diamond.enabled = false;
		}

		public void stashBagClaimAnimationEnded(){
			_mZone.bZone.home.GetComponent<TToggle>().enabled = true;
			_mZone.bZone.shop.GetComponent<TToggle>().enabled = true;
			// While more than one prize popup remains, the top-bar buttons stay disabled and only
			// the two bottom tabs come back.
			if (TournamentRewardManager.Instance.remainingPrizePopup > 1)
				return;
			_mZone.topPanel.hallOfFamer.mObj.GetComponent<BButton> ().enabled = true;
			_mZone.topPanel.topZone.cred.GetComponent<BButton> ().enabled = true;
			_mZone.topPanel.topZone.Diamond.GetComponent<BButton> ().enabled = true;
		}
		
		public void EnableTopZone(bool value)
		{
			_mZone.topPanel.hallOfFamer.mObj.GetComponent<BButton>().enabled = value;
			_mZone.topPanel.topZone.cred.GetComponent<BButton> ().enabled = value;
			_mZone.topPanel.topZone.Diamond.GetComponent<BButton>().enabled = value;

			BottomZone mZone1 = mZone.bZone;
			if (mZone1.particleObj != null){
				mZone1.particleObj.SetActive(value);
			}
		}
		
		/// <summary>
		/// Offers the popup only if preferences don't mark it as shown, the current win streak is
		/// exactly 4 and IsRateUsShownAfterOneDay passes. That check also saves the new time when
		/// it passes.
		/// </summary>
		public void showRateUs(){
			bool rateUsPopUpActivated = PlayerPrefs.GetInt (PrefsConsts.RATEUS_APPEAR) == 1 ? true : false;
			ProfileData.userGamedata mData = DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData;
			if(!rateUsPopUpActivated && mData.CurrentWinStreak == 4 && IsRateUsShownAfterOneDay(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.lastTimeUserRateUs,DashboardManager.Instance.dashboardInfo.ServerTime)){
				Transform mCanvas = mZone.canvas;
				Transform popup = (Transform)Instantiate(mZone.RateUsPopUp);
				popup.transform.SetParentReset(mCanvas.transform);
			}
		}

		/// <summary>
		/// Compares the stored rate-us time with the server time, which is parsed as UTC and
		/// converted to local time; the stored stamp is parsed as is, or defaultDate when blank.
		/// The test counts calendar days, so a stamp at 23:00 and a current time of 01:00 the next
		/// day pass after only two hours. A true result also stores the current server time,
		/// restarting the spacing.
		/// </summary>
		public bool IsRateUsShownAfterOneDay(string oldDateStamp,string currentDateStamp){
			//current date is server's time.
			string oldDateStmp = oldDateStamp;
			if(oldDateStmp.Trim().Length == 0){
				oldDate = DateTime.Parse(defaultDate);				
			}else{
				oldDate = DateTime.Parse(oldDateStmp);				
			}
			DateTime serverCurrentDate = DateTime.SpecifyKind(DateTime.Parse(currentDateStamp), DateTimeKind.Utc);
			currentDate = serverCurrentDate.ToLocalTime();
			timeStamp = currentDate.Subtract(oldDate);
			int diffInDays = (currentDate.Date - oldDate.Date).Days;
			if(diffInDays >= 1)
			{
				if((currentDate - oldDate).TotalDays > 0){
					
					saveDate(UIManager.Instance.gameUIManager.credboostManager.CurrentServerTime());
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Stores the time in the profile in "MM-dd-yyyy HH:mm:ss" form and saves the dashboard.
		/// </summary>
		private void saveDate(DateTime currentDate){
			if(currentDate.ToString().Trim().Length == 0){
				oldDate = DateTime.Parse(defaultDate);
				DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.lastTimeUserRateUs = defaultDate;
			}else{
				oldDate = currentDate;
				DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.lastTimeUserRateUs = currentDate.ToString("MM-dd-yyyy HH:mm:ss");
			}
			DashboardManager.Instance.dashboardInfo.save(false);
	}
	/// <summary>
	/// Counts achievements whose claimed stars trail the stars earned; entries (claimed, earned) of
	/// (1,3), (2,2) and (0,1) give 2. A positive count shows the badge on both this screen and the
	/// profile, and zero hides both.
	/// </summary>
	public void updateAchievementTicker(){
			achievementStatusData mData = DashboardManager.Instance.dashboardInfo.UserProfileData.AchievementStatusData;
			int len = mData.AchievementStatus.Count;
			int temp = 0;
			List<achievementStatusData.achievementStatus> mAchievementsList = mData.AchievementStatus;
			for(int i = 0; i < len; i++){
				if(mAchievementsList[i].Claimed < mAchievementsList[i].StarAchieved){
					temp++;

				}
			}

			if(temp > 0)
			{
				mZone.achievementIcon_Ticker.text = temp.ToString();
				profileManager.mZone.AchievementIcon_Ticker.text = temp.ToString();
				mZone.achievementIcon_Ticker.transform.parent.SetActive(true);
				profileManager.mZone.AchievementIcon_Ticker.transform.parent.SetActive(true);
			}
			else
			{
				mZone.achievementIcon_Ticker.transform.parent.SetActive(false);
				profileManager.mZone.AchievementIcon_Ticker.transform.parent.SetActive(false);
			}
		}
		
		public void onStashBtnClickInFTUE()
		{
			onStashBtnClick(true);
		}

		public void moveToHome(int arena){
			
			UIManager.Instance.gameUIManager.SetActive (true);
			StartCoroutine (hideScreensForPWF (arena));

		}

		/// <summary>
		/// Callbacks run in list order near the end of hideScreensForPWF, after the arena
		/// environment is loaded.
		/// </summary>
		List<UnityAction> methodsBeforeStartingPWFmatch = new List<UnityAction> ();

		/// <summary>
		/// Reuses the first null slot for the new action and removes any later null slots seen in
		/// the same pass; with no null slot the action is appended. Duplicates aren't checked, so
		/// an action registered twice runs twice.
		/// </summary>
		public void RegisterBeforeStartingPWFmatch(UnityAction action){
			int len = methodsBeforeStartingPWFmatch.Count;
			bool isReplaced = false;
			for (int i = 0; i < len; i++) {
				if (methodsBeforeStartingPWFmatch [i] == null) {
					if (!isReplaced) {
						methodsBeforeStartingPWFmatch [i] = action;
						isReplaced = true;
					} else {
						methodsBeforeStartingPWFmatch.RemoveAt (i);
					}
				}
			}

			if (!isReplaced) {
				methodsBeforeStartingPWFmatch.Add (action);
			}
		}

		/// <summary>
		/// Each mode exits differently. March to Glory backs out of its map; the three-pointer
		/// challenge restores the backdrop, avatars, top bar and icon holder; any other mode goes
		/// through the home tab.
		/// </summary>
		IEnumerator hideScreensForPWF(int arena){
			if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY) {
				M2GManager.Instance.m2gMapManager.onBackButtonPress ();
			} else if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.THREE_POINTER_CHALLENGE) { 
				UIManager.Instance.mZone.backDropSliderCanvas.SetActive (true);
				ChallengeManager.Instance.teamManager.mZone.playersTeam2[0].SetActive(true);
				ChallengeManager.Instance.uiAvatarRuleManager.setAvatarMainMenu ();
				UIManager.Instance.threePCMgr.mZone.ThreePCGameEndManager.handleUIToExit3PCGameEnd ();
				UIManager.Instance.gameUIManager.mZone.topBar.mObj.SetActive (true);
				UIManager.Instance.homeScreenDisplayManager.mZone.iconHolder.mObj.SetActive (true);
			} else {
				onHomeBtnClick(true);
			}

			// After 2 seconds the socket manager is told the home switch is done. The
			// March-to-Glory check that follows runs before the mode is overwritten with
			// play-with-friends below.
			yield return new WaitForSeconds (2f);
			SocketManager.Instance.postHomeScreenSwitchingDone ();
			if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY) {
				UIManager.Instance.m2gLeaderboardManager.toggleTournamentScreen (false);
				if (M2GManager.Instance.m2gMapManager.mZone.energyPopupPrefab != null) {
					Destroy (M2GManager.Instance.m2gMapManager.mZone.energyPopupPrefab);
				}
				ChallengeManager.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setVersusTrigger ();
				UIManager.Instance.gameUIManager.playTopBarSlideDownAnimation ();
			}
			ChallengeManager.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.PLAY_WITH_FRNDS;
			M2GManager.Instance.m2gMapManager.gameObject.SetActive(false);
				mZone.infoPanel.setHomePanel (false);
				mZone.infoPanel.playPanel.ArenaSelection.SetActive (true);

			UIManager.Instance.uiStashBallManager.mZone.SetActive(false);
			UIManager.Instance.uiStashBallManager.mZone.ActivateBallCanvas(false, false, false);
			UIManager.Instance.setStashActive(false);
			shopManager.sZone.mObj.SetActive(false);
			gameEndManager.gameObject.SetActive (false);
			profileManager.SetActive(false);

			universityManager.mZone.UniversityScreen.SetActive(false);
			UIManager.Instance.settingsManager.setSettingScreen(false);
			UIManager.Instance.fbPWFUImanager.gameObject.SetActive(false);
			UIManager.Instance.threePCMgr.mZone.ThreePCGameEndManager.mZone.mObj.SetActive(false);
			UIManager.Instance.mZone.backDropSliderCanvas.GetComponent<BackDropSlider> ().mZone.backDropCamera.SetActive (false);
			achievementUIManager.mZone.AchievementUIPanel.SetActive (false);
			UIManager.Instance.hidePowerMeter ();
			ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone> ().SetActive (true);
				// The arena index is saved as the last played arena before its environment is
				// loaded, and that arena's coin cost becomes the rival search's match fee.
				int myIndex = arena;
			DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena = myIndex;
			showUserInfo ();
				GameManager.Instance.onArenaSelection();
			EnvironmentManager.Instance.mZone.stash3D.sZone.stashAnimator.SetTrigger (HashId.hideTrigger);

				ArenaSelection mArenaSection = UIManager.Instance.getArenaData<ArenaSelection> (arenaDataRetType.dataInfoContainer, myIndex);
				findRivalManager.mzone.resetZoneState();
				findRivalManager.mzone.matchFees = mArenaSection.coinCost.count;
				mZone.infoPanel.playPanel.play.SetActive (true);
				mZone.infoPanel.playPanel.FindTheRival.SetActive (true);
				UIManager.Instance.coachMsgsManager.sendMatchMakingMetrics();
				StartCoroutine(ChallengeManager.Instance.uiAvatarRuleManager.setAvatarFindRival(false));
				mZone.setGameUI (false, false, false);
				hudManager.showUniversityRelatedStaff ();
				EnvironmentManager.Instance.loadEnvironment (myIndex);
				int totalMatches = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES ();
				if (totalMatches > 4) {
					GoogleAnalyticsManager.Instance.LogScreen ("Find Rival Screen");
				}
				UIManager.Instance.fbPWFUImanager.SetActive (false);
				methodsBeforeStartingPWFmatch.ForEach (delegate(UnityAction x) {
					x ();
				});
				if (shopManager.sZone.specialShopCardManager.mZone.ballShopPopupManager)
				{
					shopManager.sZone.specialShopCardManager.mZone.ballShopPopupManager.GetComponent<BallShopPopupManager>().OnCancel();
				}
				yield return null;

		}

		/// <summary>
		/// Carries top-panel values into updateInfo. Energy is kept as text, so an energy of 3 with
		/// a maximum of 5 becomes "3/5".
		/// </summary>
		public class TopPanelInfo : IInfo {
			public int goldCoins;
			public int silverCoins;
			public string energyStatus;
			public string nickName;

			public TopPanelInfo(int goldCoins, int silverCoins, int energyValue, int maxEnergy, string nickName){
				this.nickName = nickName;
				this.goldCoins = goldCoins;
				this.silverCoins = silverCoins;
				energyStatus = energyValue + "/" + maxEnergy;
			}
		}
	}
}
