/*
 * Runs the scripted first-time tutorial match by reacting to tutorial, game-status, score and shot
 * events from the shared AllListeners registry. Each event leads to UI changes, coach messages and
 * delayed steps started with Invoke or coroutines. The flow goes from the intro banner shown in
 * OnGameStart, through the gesture hand hint and a forced first basket, to a three-basket drill
 * counted in successfulShotCount. It ends in switchToHome, which resets state and moves to the
 * find-rival screen. Flags such as shouldShowHand, isHandShown, wasHandShownForLastShot and
 * isBallPanelShown are shared by the shot callbacks and the timed steps. Strings passed to Invoke
 * and CancelInvoke must match method names exactly.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.zone;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;
using UnityEngine.UI;
using UnityEngine.Events;
using com.quavovel.bball.util.vo;
using com.quavovel.bball.api;

using com.quavovel.bball.ui.time;

using com.quavovel.bball.events;
using com.quavovel.bball.listener;
using System;
using com.quavovel.bball.play.manager;

namespace com.quavovel.bball.manager
{
	/// <summary>
	/// Registers for tutorial events in Awake and for game status in Start. It joins the score,
	/// shot and shop-card listener lists only when OnGameStart runs in TUTORIAL mode.
	/// </summary>
	public class TutorialManager : BManager , ScoreChangeListener ,ShotListener , IGameStatus ,IShopCard , ITutEventListener , UIMsgEventListener{
		
		/// <summary>
		/// Backing field for the lazily resolved mZone property.
		/// </summary>
		TutorialZone _mZone ;
		public DribbleBallAudioController dribbleBallAudioController;
		GameObject hand;
		/// <summary>
		/// When false, the next shotStarted takes the scripted forced-success path instead of a
		/// normal shot.
		/// </summary>
		public bool isFirstShotTaken = false;
		bool gameFromTutorial = false;
		bool isHandShown = false ;
		/// <summary>
		/// Set when the hand hint was shown during the drill. The next make or miss uses it to
		/// bring back the coach drill message, then clears it.
		/// </summary>
		bool wasHandShownForLastShot = false ;
		public float handEnterDelay = 0.5f;
		ShotType sType;
		/// <summary>
		/// Counts the forced first basket as 1 and each drill basket after it. Values 2, 3 and 4
		/// map to drill balls 1, 2 and 3.
		/// </summary>
		public int successfulShotCount = 0;
		bool ifmissedFirstTime = false;
		bool isfirstTime = false;
		float expectedForce = 0.0f;
		/// <summary>
		/// Force and angle of the latest shot, stored by shotStarted and read by shotMissed to pick
		/// a coach hint.
		/// </summary>
		float observedForce = 0.0f;
		float observedAngle =0.0f;
		/// <summary>
		/// Arms the hand hint. DISP_HAND_TUT shows the hand only while this is true, and the next
		/// shot clears it.
		/// </summary>
		bool shouldShowHand = false;
		bool isBallPanelShown = false;
		bool showHandOnly = false ;
		bool isBankshotMade =false ;
		/// <summary>
		/// Kept in a field so enableNet can turn the same net cloth back on after its delay.
		/// </summary>
		Cloth cloth;
		public TutorialZone mZone {
			// Fetches the TutorialZone on this GameObject on first access and reuses it
			// afterwards.
			get {
				if(_mZone == null){
					_mZone = GetComponent<TutorialZone>();
				}
				return _mZone;
			}
		}
		
		/// <summary>
		/// Registering in Awake rather than Start means tutorial events reach this instance from
		/// the earliest point in its life. OnDestroy removes the registration.
		/// </summary>
		void Awake() {
			AllListeners.Instance.Add<ITutEventListener>(AllListeners.Instance.tutEventsListener, this);
		}
		
		/// <summary>
		/// Clears both streak meter fills each time the component is enabled, so no streak carries
		/// over into the tutorial.
		/// </summary>
		void OnEnable() {
			UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak.fillAmount = 0f;
			UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak2.fillAmount = 0f;
		}
		
		void OnDestroy() {
			AllListeners.Instance.Remove<ITutEventListener>(AllListeners.Instance.tutEventsListener, this);
		}
		
		/// <summary>
		/// Tutorial event dispatcher. Some events reach it but have no action here.
		/// </summary>
		public void onMsgEvent(TutEvents _event){
			switch (_event) {
			case TutEvents.DISP_TOPBANNER_1 :
				break;
			case TutEvents.REM_TOPBANNER_1 :
				// Slides the top banner away. Its completion callback raises DISP_BOTTOMBAR_1,
				// which chains the banner into the bottom bar.
				hideTopBanner();
				break;
			case TutEvents.DISP_TOPBANNER_2 :
				break;
			case TutEvents.REM_TOPBANNER_2 :
				break;
			case TutEvents.DISP_BOTTOMBAR_1 :
				UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);
				// Arms the hint before hideBeginningText runs. hideBeginningText calls
				// showShootTutorial, which enables input and shows the hand.
				shouldShowHand = true;
				hideBeginningText();
				slideInBottomBar();
				mZone.FlickPopup.SetActive(true);
				break;
			case TutEvents.REM_BOTTOMBAR_1 :
				slideOutBottomBar();
				break;
			case TutEvents.DISP_UNIVSCREEN :
				showLoadingScreen();
				showUniversityScreen();
				break;
			case TutEvents.REM_UNIVSCREEN :
				UIManager.Instance.coachMsgsManager.SetActive(true);
				mZone.UniversityBlackScreen.SetActive(false);
				// The coach intro waits 0.5 s after the black cover is removed.
				Invoke("showCoachIntro",0.5f);
				break;				
			case TutEvents.MAKE_3_BASKETS :
				// Resets score, streak meters and the power meter so the drill starts from zero.
				ScoreManager.Instance.scoreInfoUser.score = 0;
				UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak.fillAmount = 0f;
				UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak2.fillAmount = 0f;
				UIManager.Instance.gameUIManager.hudManager.hZone.powerMeter.powerMeterImage.fillAmount = 0f;
				
				ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().SetActive(true);
				
				// During a replay the meter is hidden at 0.5 s and shown again at 1.5 s. Otherwise
				// it is only shown, at 0.3 s.
				if(PlayerPrefs.GetInt(PrefsConsts.TUT_REPLAY_ACTIVE) != 1){	
					Invoke("showPowerMeter",0.3f);
				}else{
					Invoke("hidePowerMeter",0.5f);					
					Invoke("showPowerMeter",1.5f);
				}
				// showBallPanel sets isBallPanelShown, which makes later baskets count toward the
				// drill, and schedules the inactivity hint.
				showBallPanel();
				ChallengeManager.Instance.teamManager.setCorrectTeams();
				ChallengeManager.Instance.teamManager.initializeUserScriptsForTutorial();
				// Input stays off until showShootTutorial or hideWorkEthicVfx turns it back on.
				ChallengeManager.Instance.teamManager.disableUserInput();
				ScoreManager.Instance.clearScores();
				ScoreManager.Instance.showVfx = false;
				break;	
			case TutEvents.DISP_FTR:
				// Clearing the drill flag stops boostStarted from filling the streak meter before
				// leaving for home.
				PlayerPrefs.SetInt(PrefsConsts.FTUE_MAKE_3_BASKETS, 0);
				UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak.fillAmount = 0f;
				UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak2.fillAmount = 0f;
				disableBoostMeter();
				switchToHome();
				break;
			case TutEvents.DISP_HAND_TUT:
				// A DISP_HAND_TUT that arrives after a shot has already cleared shouldShowHand
				// does nothing.
				if(shouldShowHand)
				{
					showShootTutorial();
				}
				break;
			}
		}
		
		void Start() {
			AllListeners.Instance.Add<IGameStatus>(AllListeners.Instance.gameStatusListeners, this);

		}

		/// <summary>
		/// In TUTORIAL mode this joins the extra listener lists, creates a fresh hand, resets the
		/// first-shot and ball-panel flags, and starts the banner sequence after 1 s.
		/// </summary>
		public void OnGameStart(){
			if(BManager<GameManager>.Instance.mode == GameMode.TUTORIAL){
				AllListeners.Instance.Add<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
				AllListeners.Instance.Add<ShotListener>(AllListeners.Instance.shotListener, this);
				AllListeners.Instance.Add<IShopCard>(AllListeners.Instance.shopCardListener, this);

				ChallengeManager.Instance.teamManager.disableUserInput();			
				initializeHand();
				isFirstShotTaken = false;
				isBallPanelShown = false;
				
				float delayBeginningTutorial = 1f;
				StartCoroutine(showBeginningText(delayBeginningTutorial));
			}else if(gameFromTutorial){
				
			}
		}

		public void OnGameQuit(){
			// Only an FTUE tutorial is reset and its panel hidden when the game is quit.
			if(BManager<GameManager>.Instance.tutorialType == TutorialType.FTUE){
				resetTutorial();
				mZone.tutorialPanel.SetActive(false);
			}
		}

		public void OnGameEnd(){
			// switchToHome sets this flag, and it is cleared when the game ends.
			if(gameFromTutorial){
				gameFromTutorial = false;
			}
		}

		/// <summary>
		/// Only records the shot type. enableColoredBalls reads it later to choose the coach line.
		/// </summary>
		public void showVFX(ShotType type, int score,bool isBankShot){
			sType = type;
		}
		
		/// <summary>
		/// Only user baskets count. The forced first basket leaves the count at 1, so the score and
		/// streak are cleared. Later baskets after the ball panel appears raise it to 2, 3 and 4.
		/// That sets shotCount to 1, 2 and 3 and lights balls 1, 2 and 3.
		/// </summary>
		public void incrementScore(int score,PlayerType ptype){
			if(ptype == PlayerType.USER){
				if(isBallPanelShown){
					successfulShotCount++;
					// The coach drill message comes back only for drill shots that followed a hand
					// hint, and never after the fourth basket.
					if (successfulShotCount <4 && wasHandShownForLastShot) {
						showCoachMsgsAfterHandSlideOut ();
					}
					wasHandShownForLastShot = false;
				}
				if(successfulShotCount==1){
					ScoreManager.Instance.clearScores();
					UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak.fillAmount = 0f;
					UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak2.fillAmount = 0f;
				}else if(successfulShotCount>=2 && successfulShotCount<=4)
				{
					// Subtracting 1 leaves out the forced first basket, so shotCount counts drill
					// baskets only.
					ScoreManager.Instance.scoreInfoUser.shotCount = successfulShotCount-1;
					PlayerPrefs.SetInt(PrefsConsts.FTUE_MAKE_3_BASKETS, 1);
					boostStarted(ScoreManager.Instance.scoreInfoUser, 2, PlayerType.USER, ScoreManager.Instance.isBoostOn, BackBoardBonusType.NONE);
					enableColoredBalls(successfulShotCount-1);
				}
			}
		}


		
		/// <summary>
		/// Fills the streak meter over 2 s only while the drill flag is 1 and fewer than 3 drill
		/// baskets are recorded. A shotCount of 2 fills the meter, and a shotCount of 3 skips it.
		/// </summary>
		public void boostStarted(ScoreBoardInfo scoreInfo,float totalIntervals,PlayerType pType,bool isBoostOn,BackBoardBonusType bonusType){
			HUDManager hudManager= UIManager.Instance.gameUIManager.hudManager;
			if(PlayerPrefs.GetInt(PrefsConsts.FTUE_MAKE_3_BASKETS)==1 && scoreInfo.shotCount<3)
			{
				StartCoroutine(hudManager.fillStreakMeter(pType, scoreInfo, 2f, hudManager.hZone.streakMeter.playerStreak, hudManager.hZone.playerInfo.streakMeterVFX, BackBoardBonusType.NONE, isBoostOn));
			}
		}
		
		public void showDrawVfx(){
			
		}
		
		/// <summary>
		/// The first miss only shows the first-miss coach line. Later misses, for the user, get one
		/// diagnosis chosen from the stored force and angle.
		/// </summary>
		public void shotMissed(PlayerType pType){
			if (successfulShotCount <4 && wasHandShownForLastShot) {
				showCoachMsgsAfterHandSlideOut ();
			}
			wasHandShownForLastShot = false;
			if(!ifmissedFirstTime){
				ifmissedFirstTime = true;
				AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
					x.onMsgEvent (CoachMsgEvents.DISP_COACH_ONFIRSTMISS);
				});
			}else{	


				//For Ftue Replay
				if(PlayerPrefs.GetInt(PrefsConsts.TUT_REPLAY_ACTIVE) == 1){
						// During a replay every later miss also repeats the first-miss line before
						// the diagnosis.
						AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
							x.onMsgEvent (CoachMsgEvents.DISP_COACH_ONFIRSTMISS);
						});
			    }


				
				if(pType == PlayerType.USER){
					// The branches are tested in order: short, long, left, then right. Only the
					// first one that matches fires, and if none match the long message is sent
					// without a label.
					if(observedForce >= GameConstants.TOO_SHORT_FORCE){
						AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
							x.onMsgEvent (CoachMsgEvents.DISP_COACH_SHORT);
						});
						mZone.tooShortText.SetActive(true);
						// hideText clears every warning label after 1 s, whichever one was shown.
						Invoke("hideText", 1);
					}else if(observedForce <= GameConstants.TOO_LONG_FORCE){
						AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
							x.onMsgEvent (CoachMsgEvents.DISP_COACH_LONG);
						});
						mZone.tooLongText.SetActive(true);
						Invoke("hideText", 1);
					}
					else if(observedAngle <= GameConstants.TOO_LEFT_ANGLE){
						AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
							x.onMsgEvent (CoachMsgEvents.DISP_COACH_LEFT);
						});
						// The left and right labels are checked for existence before use, unlike
						// the short and long labels.
						if(mZone.tooLeftText){
							mZone.tooLeftText.SetActive(true);
							Invoke("hideText", 1);	
						}
					}
					else if(observedAngle >= GameConstants.TOO_RIGHT_ANGLE){
						AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
							x.onMsgEvent (CoachMsgEvents.DISP_COACH_RIGHT);
						});
						if(mZone.tooRightText){
							mZone.tooRightText.SetActive(true);
							Invoke("hideText", 1);	
						}
					}
					else{
						AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
							x.onMsgEvent (CoachMsgEvents.DISP_COACH_LONG);
						});
					}
				}
			}
		}
		
		public void boostEnded(PlayerType pType){
			
		}
		
		public void bonusChange(BonusType bonusType, PlayerType playerType){
			if(playerType == PlayerType.USER){
				
			}
		}

		void playCelebrationSoundAfterDelay(){

		}
		
		/// <summary>
		/// Called when a shot begins. It hides the bottom bar, cancels any pending inactivity hint
		/// and records the force and angle for shotMissed.
		/// </summary>
		public void shotStarted(float force,float angle){
			
			
			slideOutBottomBar();

			if(!isfirstTime){
				isfirstTime = true;
				Invoke("playCelebrationSoundAfterDelay",0.5f);
			}
			CancelInvoke("showShootTutorialAndRemoveCoachMsg");

			observedForce = force;
			observedAngle = angle;
			
			// If the hint was armed, its timers are cancelled and the hand exits. Once the ball
			// panel is up, a new inactivity hint is scheduled for the next shot.
			if(shouldShowHand){
				shouldShowHand = false;
				CancelInvoke("startGesture");
				CancelInvoke("showShootTutorialAndRemoveCoachMsg");
				CancelInvoke("hideBeginningText");
				
				if(isHandShown){
					// A count of 3 means two drill baskets are made, so this shot may be the last.
					// The coach is told not to play its slide-out animation.
					if (successfulShotCount==3) {
						AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
							x.onMsgEvent (CoachMsgEvents.DONT_SHOW_SLIDEOUTANIM_COACH);
						});
					}
					playHandExitAnimation();
				}
				if(isBallPanelShown){
					showHandDuringInactivity();
				}
				isHandShown = false;
			}
			
			
			
			
			// First shot timeline after the gesture: the shot is forced to succeed at 0.01 s,
			// celebration at 1 s, music at 5 s, recruiter step at 6 s and power meter at 8 s.
			if(!isFirstShotTaken){
				mZone.gotSkillsVfx.SetActive(false);
				Invoke("setActivePowerMeter", 8);
				isFirstShotTaken = true;
				// Incremented here rather than in incrementScore, because the ball panel is not
				// shown yet and incrementScore would not count this basket.
				successfulShotCount ++;
				ChallengeManager.Instance.teamManager.disableUserInput();
				
				GameAudioManager.Instance.playFirstGestureFTUE ();
				Invoke("forceShotSuccess",0.01f);
				Invoke("showCelebrationVfx", 1);
				Invoke("playFtueMusic", 5);
				Invoke("beginTutorialPartTwo", 6);
			}
		}

		void playFtueMusic(){
			GameAudioManager.Instance.crossFadeBackgroundMusic (GameConstants.M2G_MUSIC);
		}
		
		public void shotEnded(){
			
		}




		public void expectedRotationalVelocityCalculated (float expectedRotationalVelocity)
		{

			expectedForce = expectedRotationalVelocity;
		}


		// Show Descriprion on viewport
		public void showDescription(Text obj, string msg) {	
			if(obj.GetComponent<FadeInOutText>() != null) {
				if(obj.GetComponent<Text>().text.Trim().Length > 0) {
					StartCoroutine(obj.GetComponent<FadeInOutText>().startFadeOut(() => {
						changeMessage(obj, msg);
						StartCoroutine(obj.GetComponent<FadeInOutText>().startFadeIn(()=>{}));
					}));
				}else {
					changeMessage(obj, msg);
					StartCoroutine(obj.GetComponent<FadeInOutText>().startFadeIn(()=>{}));
				}
			}else {
				changeMessage(obj, msg);
			}
		}
	
		private void changeMessage(Text obj, string msg) {
			obj.text = msg;
		}


		/// <summary>
		/// After timeToWait the banner and flag appear, and the first pair of lines follows 1 s
		/// later. Children 1 to 4 of TopBanner are the text slots, so the banner needs at least
		/// five children.
		/// </summary>
		IEnumerator showBeginningText(float timeToWait){
			yield return new WaitForSeconds(timeToWait);
			
			mZone.TopBanner.SetActive(true);
			mZone.flagAnim.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(1f);
			mZone.TopBanner.transform.GetChild(1).SetActive(true);
			mZone.TopBanner.transform.GetChild(2).SetActive(true);
			
			mZone.TopBanner.transform.GetChild(1).GetComponent<Text>().text = "THE FINAL SECONDS";
			mZone.TopBanner.transform.GetChild(2).GetComponent<Text>().text = "OF YOUR STATE CHAMPIONSHIP!";		
			
			// Each message pair stays for 2 s before hideBannerMsgOne and then hideBannerMsgTwo
			// run.
			Invoke("hideBannerMsgOne",2);
			
		}

		public void hideBannerMsgOne(){
			mZone.TopBanner.transform.GetChild(1).SetActive(false);
			mZone.TopBanner.transform.GetChild(2).SetActive(false);
			mZone.TopBanner.transform.GetChild(3).SetActive(true);
			mZone.TopBanner.transform.GetChild(4).SetActive(true);
			
			mZone.TopBanner.transform.GetChild(3).GetComponent<Text>().text = "IT'S ALL TIED UP!";
			mZone.TopBanner.transform.GetChild(4).GetComponent<Text>().text = "AND YOU'RE AT THE FOUL LINE...";	
			
			Invoke("hideBannerMsgTwo",2);
		}
		
		public void hideBannerMsgTwo(){
			// Raises REM_TOPBANNER_1 to every tutorial listener, this one included, which starts
			// hideTopBanner.
			AllListeners.Instance.tutEventsListener.ForEach ((x) => {
				x.onMsgEvent(TutEvents.REM_TOPBANNER_1);
			});
			mZone.TopBanner.transform.GetChild(3).SetActive(false);
			mZone.TopBanner.transform.GetChild(4).SetActive(false);
			mZone.flagAnim.gameObject.SetActive(false);
		}
		
		void hideTopBanner(){
			mZone.flagAnim.gameObject.SetActive(false);
			
			StartCoroutine(mZone.TopBanner.GetComponent<SmoothLerp>().startSliding(()=> {
				AllListeners.Instance.tutEventsListener.ForEach ((x) => {
					x.onMsgEvent(TutEvents.DISP_BOTTOMBAR_1);
				});
			}));
			
		}
		
		void hideBeginningText(){
			mZone.gotSkillsVfx.SetActive(false);
			
			showHandOnly = false;
			// Clears showHandOnly and shows the gesture hint straight away.
			showShootTutorial();
		}
		
		void slideInBottomBar(){
			mZone.BottomBanner.SetActive(true);
			
			// Swipe mode shows one space-padded line aligned to the bottom. Flick mode fills both
			// lines and centres the first, so BottomText2 is only set in flick mode.
			StartCoroutine(mZone.BottomBanner.GetComponent<SmoothLerp>().startSliding(()=> {
				if(DashboardManager.Instance.dashboardInfo.isSwipeModeEnabled()){
					showDescription(mZone.BottomText1, "SWIPE UP TO SHOOT!     ");		
					mZone.BottomText1.alignment = TextAnchor.LowerCenter;
				}else{
					mZone.BottomText1.alignment = TextAnchor.MiddleCenter;
					showDescription(mZone.BottomText1, "FLICK YOUR PHONE FORWARD");		
					showDescription(mZone.BottomText2, "IT'S ALL IN THE WRIST!");
				}
			}, false));
		}
		
		void slideOutBottomBar(){
			// Uses the same SmoothLerp with true and deactivates the bar only once the slide
			// completes.
			StartCoroutine(mZone.BottomBanner.GetComponent<SmoothLerp>().startSliding(()=> {
				mZone.BottomBanner.SetActive(false);
			},true));
		}
		
		/// <summary>
		/// Target of showHandDuringInactivity. Every shotStarted cancels it, so it fires only if no
		/// shot is taken during the delay. It rearms the hint and interrupts the drill coach
		/// message.
		/// </summary>
		void showShootTutorialAndRemoveCoachMsg(){
			shouldShowHand = true;

			AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
				x.onMsgEvent(CoachMsgEvents.INTERRUPT_COACH_MAKE3);
			});

		}

		void showCoachMsgsAfterHandSlideOut()
		{
			AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
				x.onMsgEvent(CoachMsgEvents.BACK_TO_COACH_MAKE3);
			});
		}
		
		public void showShootTutorial(){
			ChallengeManager.Instance.teamManager.enableUserInput();
			 
			// wasHandShownForLastShot is set only after the ball panel appears, so coach
			// restoration applies to drill shots only.
			if(isBallPanelShown)
			{	
				wasHandShownForLastShot = true;
			}

			isHandShown = true;
			playHandEnterAnimation();
			// The looping gesture starts 0.5 s after the enter animation is triggered. shotStarted
			// cancels it if a shot comes first.
			Invoke("startGesture", 0.5f);
		}
		
		void startGesture(){
			playHandShootAnimation();
		}
		
		
		void showNiceVfx(){
			mZone.niceVfx.SetActive(true);
			Invoke("hideNiceVfx", 1);
		}

		void showCoachIntro()	{
			AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
				x.onMsgEvent(CoachMsgEvents.DISP_COACH_INTRO);
			});
		}
		
		/// <summary>
		/// Tells the user's shot calculator that the shot succeeds, whatever force or angle was
		/// used.
		/// </summary>
		void forceShotSuccess(){
			PlayerAvatarZone userAvatar= ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>();
			userAvatar.playerShotCalculator.setShotOutcomeTutorial(ShotOutcome.SUCCESS);
		}
		
		
		/// <summary>
		/// Sends the first-shot metric and spawns the celebration and firecracker effects,
		/// destroying both after 6 s. The dribble ball is hidden for the same 6 s while the avatar
		/// celebrates.
		/// </summary>
		void showCelebrationVfx(){
			UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_TOOK1stSHOT);
			GameObject vfx = (GameObject)GameObject.Instantiate(mZone.celebrationVFXPrefab.gameObject);
			GameObject firecrackers = mZone.firecrackersVFXPrefab_Optimized.gameObject;
			GameObject destroyFirecrackers = GameObject.Instantiate (firecrackers);
			Destroy (destroyFirecrackers, 6);

			PlayerAvatarZone userAvatar= ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>();

			userAvatar.playerAnimatorController.setCelebrationTutorialTrigger ();
			Destroy(vfx, 6);
			userAvatar.ballDribble.hideDribbleBall(6f);
		}
		
		void beginTutorialPartTwo() {
			UIManager.Instance.coachMsgsManager.SetActive(true);
			AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
				x.onMsgEvent(CoachMsgEvents.DISP_RECRUITER);
			});
		}
		
		
		void showWorkEthicVfx() {
			hidePowerMeter();
			mZone.workEthicText.SetActive(true);
			Invoke("hideWorkEthicVfx", 3);
		}
		
		/// <summary>
		/// After the 3 s label, the power meter returns 0.3 s later, the ball panel is shown and
		/// input is enabled.
		/// </summary>
		void hideWorkEthicVfx() {
			mZone.workEthicText.SetActive(false);
			Invoke("showPowerMeter", 0.3f);
			showBallPanel();
			ChallengeManager.Instance.teamManager.enableUserInput();
		}
		
		void setActivePowerMeter() {
			UIManager.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.SetActive(true);
		}
		
		void showPowerMeter() {
			UIManager.Instance.showPowerMeter ();
		}
		
		void hideNiceVfx() {
			mZone.niceVfx.SetActive(false);
			Invoke("showBallPanel", 1);
		}
		
		/// <summary>
		/// The delay is 4 + x seconds. The default gives 6 s after a shot, and showBallPanel passes
		/// -2 for 4 s.
		/// </summary>
		void showHandDuringInactivity(float x = 2) {
			shouldShowHand = true;
			showHandOnly = true;
			Invoke("showShootTutorialAndRemoveCoachMsg", 4 + x);
		}
		
		void showBallPanel() {
			showHandDuringInactivity (-2);
			isBallPanelShown = true;
			UIManager.Instance.gameUIManager.mZone.pMPanel.pauseMenu.SetActive(false);
			UIManager.Instance.gameUIManager.hudManager.hZone.powerMeter.rotationTick.SetActive(true);
			mZone.ballPanel.SetActive (true);
		}
		
		void enableColoredBalls(int ballNum){
			// ballNum runs from 1 to 3 and indexes both balls and tutotialBallVFXPositions at
			// ballNum-1.
			mZone.balls[ballNum-1].SetActive(true);

			GameObject ballIdleVFX = (GameObject)GameObject.Instantiate(mZone.TutorialBallVFX_Parent);
			ballIdleVFX.transform.GetChild(0).transform.localPosition = mZone.tutotialBallVFXPositions[ballNum-1];
			ballIdleVFX.SetActive (true);

			if (ballNum==1) {
				
				UIManager.Instance.coachMsgsManager.send3BasketMetrics(GameConstants.FTUE_MAKE_3BASKETS_1);
				// For ball 1 a flawless shot sends the perfect-shot line. The separate bank test
				// then sends either the bank line or the first-shot line, so a flawless non-bank
				// shot sends two messages.
				if (sType == ShotType.FlawlessShot) {
					AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
						x.onMsgEvent(CoachMsgEvents.DISP_COACH_PERFECTSHOT);
					});
				}
				if (sType == ShotType.BankShot) {
					isBankshotMade = true;
					AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
						x.onMsgEvent(CoachMsgEvents.DISP_COACH_BBSHOT);
					});
				}else
				{
					AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
						x.onMsgEvent(CoachMsgEvents.DISP_COACH_FIRSTSHOT);
					});
				}

			}
			if (ballNum==2) {

				UIManager.Instance.coachMsgsManager.send3BasketMetrics(GameConstants.FTUE_MAKE_3BASKETS_2);
				if (sType == ShotType.BankShot) {
					isBankshotMade = true;
				}
				// isBankshotMade persists from ball 1, so a bank shot on either of the first two
				// balls chooses the success line.
				if (isBankshotMade) {
					AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
						x.onMsgEvent(CoachMsgEvents.DISP_COACH_SECSHOT);
					});
				} else {
					AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
						x.onMsgEvent(CoachMsgEvents.DISP_COACH_BBSHOT_FIRSTSECOND_FAIL);
					});
				}
			}

			// The third ball ends the drill. It keeps only the hand hint, removes the power
			// indicator, ends the boost and hides the streak effects. It also cancels the pending
			// hint, disables input, hides the meter, clears the drill flag and stops the sound 1.1
			// s later.
			if(ballNum==3) {
				shouldShowHand = true;
				showHandOnly = true;
				destroPowerIndicator ();
				ScoreManager.Instance.endBooster();
				UIManager.Instance.gameUIManager.hudManager.hZone.StreakMeterEffectCam.gameObject.SetActive(false);
				UIManager.Instance.gameUIManager.hudManager.hZone.playerInfo.streakMeterVFX.streakMeterFilled.gameObject.SetActive(false);
				ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().ballDribble.setDribbleBallOnFire(false);
				UIManager.Instance.gameUIManager.hudManager.hZone.arrowButton.SetActive(false);
				CancelInvoke("showShootTutorialAndRemoveCoachMsg");
				AllListeners.Instance.coachMsgsListener.ForEach ((x) => {
					x.onMsgEvent(CoachMsgEvents.DISP_COACH_THIRDSHOT);
				});
				
				GameAudioManager.Instance.playThreeShotsFTUE();
				ChallengeManager.Instance.teamManager.disableUserInput();
				hidePowerMeter();

				PlayerPrefs.SetInt(PrefsConsts.FTUE_MAKE_3_BASKETS, 0);			
				Invoke("disableSound", 1.1f);
			}
		}


		void disableSound()
		{
			GameAudioManager.Instance.stopCrowdMusic ();
			GameAudioManager.Instance.mZone.ambienceBackgroundAudioSource2.clip = null;
		}
		
		/// <summary>
		/// Hides all four warning labels, checking the optional left and right labels first.
		/// </summary>
		void hideText() {
			mZone.tooShortText.SetActive(false);
			mZone.tooLongText.SetActive(false);
			if(mZone.tooLeftText){
				mZone.tooLeftText.SetActive(false);
			}
			if(mZone.tooRightText){
				mZone.tooRightText.SetActive(false);
			}
		}

		void congratsText(){
			mZone.congratsVfx.SetActive(true);

		}
		
		void recruitTextOnUniversityScreen() {
			mZone.recruitText.SetActive(true);
		}
		
		void recruitTextOnUniversityScreenDisable() {
			mZone.recruitText.SetActive(false);
		}
		
		/// <summary>
		/// CancelInvoke with no name cancels every pending Invoke on this component, which stops
		/// all timed tutorial steps. Coroutines are not affected. balls must hold at least three
		/// entries.
		/// </summary>
		public void resetTutorial() {
			
			destroyHand();
			CancelInvoke();
			
			UIManager.Instance.gameUIManager.hudManager.hZone.powerMeter.rotationTick.SetActive(false);
			
			ScoreManager.Instance.clearScores();
			successfulShotCount=0;
			
			mZone.FlickPopup.SetActive (false);
			mZone.congratsVfx.SetActive(false);
			mZone.ballPanel.SetActive (false);
			isFirstShotTaken = false;
			for(int k=0;k<=2;k++){
				mZone.balls[k].SetActive(false);
			}
			
			// Removes the score and shot registrations made in OnGameStart.
			removeListeners();

		}
		private void removeListeners()
		{
			AllListeners.Instance.Remove<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
			AllListeners.Instance.Remove<ShotListener>(AllListeners.Instance.shotListener, this);			
		}
				
		public void showBallIntro() {
			// Creates the ball detail popup under the game canvas and fills it with the user's
			// selected ball.
			GameObject ballDetailManager = (GameObject) GameObject.Instantiate (mZone.ftueBallDetailPopupPrefab);
			ballDetailManager.transform.SetParentReset(UIManager.Instance.gameUIManager.mZone.canvas);
			ballDetailManager.GetComponent<BallDetailManagerFTUEZone>().setInfo(EnvironmentManager.Instance.mZone.stashItemManager.getBallData(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId),false);
		}

		public void setvolumeballdribble()
		{
			ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.setVolume();
			ChallengeManager.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.setVolume();
		}

		public void ftueMoveToNewFTR() {
			UIManager.Instance.gameUIManager.hudManager.HUDVisibility(false);
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Leaves the tutorial match. It quits the game, resets the tutorial, then rebuilds the
		/// home and find-rival UI.
		/// </summary>
		public void switchToHome(){
			ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().SetActive(true);

			CancelInvoke("showShootTutorial");
			gameFromTutorial = true;
			
			UIManager.Instance.gameUIManager.quitGame();
			
			resetTutorial();
			// Scheduled after resetTutorial's CancelInvoke so the call survives. It restores the
			// dribble volumes muted by showLoadingScreen.
			Invoke("setvolumeballdribble",1.1f);

			UIManager.Instance.gameUIManager.hudManager.hZone.practicePlayerInfo.score.text = string.Empty;
			UIManager.Instance.gameUIManager.hudManager.hZone.playerInfo.playerScore.text = string.Empty;
			UIManager.Instance.gameUIManager.hudManager.hZone.rivalInfo.rivalScore.text = string.Empty;
			UIManager.Instance.gameUIManager.mZone.bZone.reset();
			UIManager.Instance.gameUIManager.mZone.bZone.animatingBottomBarText(false, false, false);
			UIManager.Instance.gameUIManager.showUserInfo(true);
			BManager<GameManager>.Instance.onArenaSelection();
			EnvironmentManager.Instance.mZone.stash3D.sZone.stashAnimator.SetTrigger(HashId.hideTrigger);
			
			UIManager.Instance.gameUIManager.findRivalManager.mzone.resetZoneState();
			UIManager.Instance.gameUIManager.findRivalManager.mzone.cancelButton.SetActive(false);
			UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.SetActive(false);
			UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.FindTheRival.SetActive(true);
			
			UIManager.Instance.coachMsgsManager.sendMatchMakingMetrics();
			
			// The FTUE text sequence is also started after the reset, so its Invokes survive too.
			if(BManager<GameManager>.Instance.tutorialType == TutorialType.FTUE){
				showTutorialText();
			}
			StartCoroutine(ChallengeManager.Instance.uiAvatarRuleManager.setAvatarFindRival(true));

			UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);
			ChallengeManager.Instance.uiAvatarRuleManager.onChangedArenaLoadingCompleted();
			UIManager.Instance.gameUIManager.mZone.setGameUI(false,false,false);
			UIManager.Instance.gameUIManager.hudManager.HUDVisibility(true);
			UIManager.Instance.gameUIManager.hudManager.PlayHUDAnim("Versus");
			UIManager.Instance.gameUIManager.hudManager.showUniversityRelatedStaff();
			mZone.tutorialPanel.SetActive(false);
		}
		
		/// <summary>
		/// Fades the black screen to alpha 1 over about 1 s. The first text shows at 1 s, the
		/// second at 3 s, and both are hidden at 6 s.
		/// </summary>
		public void showTutorialText() {
			
			UIManager.Instance.gameUIManager.tutorialManager.mZone.ftueFTRBlackScreen.SetActive(true);
			StartCoroutine(fadeBlackScreen(1.0f, 1));
			
			Invoke("showFirstTextFindRival", 1f);
		}
		
		void showFirstTextFindRival() {
			UIManager.Instance.gameUIManager.tutorialManager.mZone.fRText1.SetActive(true);
			Invoke("showSecondTextFindRival", 2f);
		}
		
		void showSecondTextFindRival() {
			UIManager.Instance.gameUIManager.tutorialManager.mZone.fRText1.SetActive(false);
			UIManager.Instance.gameUIManager.tutorialManager.mZone.fRText2.SetActive(true);
			Invoke("hideFTRText", 3f);
		}
		
		void hideFTRText() {
			UIManager.Instance.gameUIManager.tutorialManager.mZone.fRText2.SetActive(false);
			UIManager.Instance.gameUIManager.tutorialManager.mZone.ftueFTRBlackScreen.SetActive(false);
			// The final step hides the HUD and deactivates the GameObject of the tutorialManager
			// reached through UIManager.
			UIManager.Instance.gameUIManager.tutorialManager.ftueMoveToNewFTR();
		}
		
		/// <summary>
		/// Starts from the image's current alpha and moves currentValue forward by deltaTime/time
		/// each frame. For example, starting at 0 with target 1 and time 1, the alpha reaches 1
		/// after about one second. If the starting alpha is already above the target, the loop does
		/// not run.
		/// </summary>
		IEnumerator fadeBlackScreen(float alphaValue,float time) {
			float alpha = UIManager.Instance.gameUIManager.tutorialManager.mZone.ftueFTRBlackScreen.GetComponent<Image>().color.a;
			for (float currentValue = alpha; currentValue <= alphaValue; currentValue += Time.deltaTime / time) {
				Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, alphaValue, currentValue));
				UIManager.Instance.gameUIManager.tutorialManager.mZone.ftueFTRBlackScreen.GetComponent<Image>().color = newColor;
				yield return null;
			}
		}
		
		public void initializeHand(){
			// Each call creates a new hand from the gesture prefab, places it under the main
			// camera's transform and gives it a fixed local position, rotation and scale.
			// destroyHand removes it.
			hand = (GameObject)GameObject.Instantiate (UIManager.Instance.mZone.gestureHand);
			hand.transform.SetParentReset(Camera.main.transform);
			hand.transform.localPosition = new Vector3(0.333f,-0.51f,0.792f);
			hand.transform.localRotation = Quaternion.Euler(13.4394f,215.8918f,11.2847f);
			hand.transform.localScale = new Vector3(1.342426f,1.342426f,1.342426f);
		}
		
		public void destroyHand(){
			if(hand != null){
				Destroy(hand);
			}
		}
		
		void playHandEnterAnimation(){
			// Trigger names depend on the input mode. The enter, loop and exit triggers must use
			// the same mode to match the animator's states.
			if(!DashboardManager.Instance.dashboardInfo.isSwipeModeEnabled())
			{
				hand.GetComponent<Animator>().SetTrigger("gestureEnter");
			}
			else
			{
				hand.GetComponent<Animator>().SetTrigger("swipeEnter");
			}
		}
		
		void playHandExitAnimation(){
			if(!DashboardManager.Instance.dashboardInfo.isSwipeModeEnabled())
			{
				hand.GetComponent<Animator>().SetTrigger("gestureExit");
			}
			else
			{
				hand.GetComponent<Animator>().SetTrigger("swipeExit");
			}
		}
		
		void playHandShootAnimation(){
			if(!DashboardManager.Instance.dashboardInfo.isSwipeModeEnabled())
			{
				hand.GetComponent<Animator>().SetTrigger("gestureLoop");
			}
			else
			{
				hand.GetComponent<Animator>().SetTrigger("swipeLoop");
			}
		}
		
		public void switchToStash() {
			// Only for FTUE. It clears the home toggle's click handler, opens the stash and shows
			// the upgrade prompt over a dark background.
			if(BManager<GameManager>.Instance.tutorialType == TutorialType.FTUE){
				UIManager.Instance.gameUIManager.mZone.bZone.home.GetComponent<TToggle>().onButtonClick = null;
				UIManager.Instance.gameUIManager.mZone.bZone.stash.isOn = true;
				UIManager.Instance.gameUIManager.onStashBtnClick(true);
				UIManager.Instance.gameUIManager.mZone.bZone.ftueBlackBg.SetActive(true);
				UIManager.Instance.gameUIManager.mZone.setGameUI(false,false,true);
				UIManager.Instance.uiStashBallManager.mZone.ftueChanges.TapTheSS.SetActive(true);
				UIManager.Instance.uiStashBallManager.mZone.ftueChanges.blackBg.SetActive(true);
				UIManager.Instance.uiStashBallManager.mZone.ftueChanges.TapTheSS.GetComponent<Text>().text = "TAP BELOW TO UPGRADE THE BALL";				
				return;
			}
		}
		
		public void OnCardClaimFinish ()
		{
		}

		public void destroPowerIndicator(){
			// Finds the indicator by its instance name. GameObject.Find only returns active
			// objects.
			GameObject powerIndicator = (GameObject)GameObject.Find("MeterBarPointer(Clone)");
			if(powerIndicator != null){
			Destroy(powerIndicator);
			}
		}

		void enableBoostMeter(){
			UIManager.Instance.gameUIManager.hudManager.showBoostButton (true);
			UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak.transform.parent.SetActive(true);
		}

		void disableBoostMeter(){
			UIManager.Instance.gameUIManager.hudManager.showBoostButton (false);
			UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak.transform.parent.SetActive(false);
		}

		public void hidePowerMeter(){
			UIManager.Instance.hidePowerMeter ();
		}

		/// <summary>
		/// Covers the scene in black, hides the coach and the user avatar, and mutes both dribble
		/// sounds before the university environment loads.
		/// </summary>
		void showLoadingScreen(){
			mZone.UniversityBlackScreen.SetActive(true);
			UIManager.Instance.coachMsgsManager.SetActive(false);
			ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().SetActive(false);
			ChallengeManager.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.muteDribbleSound ();
			ChallengeManager.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.muteDribbleSound ();
		}

		void changeBallForMPMatch(){
		}

		void showUniversityScreen(){

			// Loads environment 0 and removes the black cover 0.3 s later.
			EnvironmentManager.Instance.loadEnvironment (0);
			changeBallForMPMatch();
			UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_UNIV_SELECTION);
			UIManager.Instance.gameUIManager.universityManager.mZone.cancelButton.SetActive(false);

			Invoke("displayBlackScreen",0.3f);
		}

		public void displayBlackScreen(){
			mZone.UniversityBlackScreen.SetActive(false);
		}

		/// <summary>
		/// For FTUE it turns off the hoop net cloth, with enableNet scheduled after 1 s, hides the
		/// ball panel and shows the congratulations effect. It then sets timeScale almost to zero,
		/// which freezes gameplay.
		/// </summary>
		void showTutorialCompletePopup(){
			if(BManager<GameManager>.Instance.tutorialType == TutorialType.FTUE){

				cloth = EnvironmentManager.Instance.mZone.sharedHoopGameObject.transform.GetChild(0).GetChild(0).GetComponent<Cloth>();
				cloth.enabled = false;
				Invoke("enableNet", 1);
				mZone.ballPanel.SetActive(false);
				Invoke("congratsText", 2.5f);

				mZone.congratsVfx.SetActive(true);
				Time.timeScale = 0.000001f;
			}
		}

		void enableNet(){
			cloth.enabled = true;
		}

	}
}
