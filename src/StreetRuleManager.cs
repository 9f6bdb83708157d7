/*
 * Runs one around-the-world shooting match between the local user and a rival (bot or networked
 * player), from the start sequence to the end of play. startChallenge sets the app status, sets up
 * the bot or sends start metrics, takes the entry cost and starts a coroutine. That coroutine
 * waits for the curtain, loads the arena's shot positions, walks both avatars to their first
 * spots, waits for a multiplayer ready message and then starts the timer, the score listeners and
 * the AI. During play, each shot advances the shooter's position controller and may send that
 * avatar running to its next spot. The timer finishing or OnGameEnd shuts the match down and
 * unregisters the per-match listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.api;
using com.quavovel.bball.ui;
using com.quavovel.bball.listener;

public class AroundTheWorldRuleManager : BRuleManager, IGamePlayTimerController, ScoreChangeListener, IGameStatus, IGameResultStatus {

	public enum VfxType {
		BANK_SHOT_OPEN,
		STREK
	}

	[Serializable]
	public class ArenaShotPositions{
		public Transform[] arrayOfShotPositions;
	}

	/// <summary>
	/// One entry per arena, indexed by the last played arena; each entry holds the parent
	/// transforms of the different shot-position layouts.
	/// </summary>
	public ArenaShotPositions[] arrayOfShotPositionArrays;
	public GameObject[] ArrayOfArenaShotPositions;

	/// <summary>
	/// Filled at game start with the shot spots of the chosen arena and layout; both position
	/// controllers are given this same array.
	/// </summary>
	public Transform[] AroundTheWorldShotPositionArray;
	public AroundTheWorldMode mode;


	TeamManager teamManager;

	GameObject player1;
	AroundTheWorldPositionController positionControllerPlayer1;
	PlayerTransformController transformControllerPlayer1;
	PlayerAnimatorController animatorControllerPlayer1;

	GameObject player2;
	AroundTheWorldPositionController positionControllerPlayer2;
	PlayerTransformController transformControllerPlayer2;
	PlayerAnimatorController animatorControllerPlayer2;

	/// <summary>
	/// Counts only player 1's moves to a new spot; it is reset to zero at each game start.
	/// </summary>
	int positionMoveCount = 0;
	int botLevel = 7;

	/// <summary>
	/// True while the tutorial hand's enter animation has played and no exit has been triggered; it
	/// decides whether an exit animation is needed before the hand is hidden or destroyed.
	/// </summary>
	bool isHandShown = false;

	CameraController cameraController;

	bool coachTipTiltIsOn = false;
	bool coachTipHardFlickIsOn = false;
	bool coachTipBonusIsOn = false;

	GameObject hand;

	/// <summary>
	/// Gates onShootBall. It is set true during setup so that no shot counts before the start
	/// sequence ends, false once play begins, and true again in OnGameEnd.
	/// </summary>
	bool isGameEnded = false;

	bool player1InPosition = false;
	bool player2InPosition = false;

	/// <summary>
	/// Set by onPlayersReady; the start coroutine waits on it in multiplayer games only.
	/// </summary>
	bool playerReadyMessageReceived = false;

	/// <summary>
	/// Filled by onShootDetectionFinish; onShootBall then adds the ball's start position and
	/// forwards the result.
	/// </summary>
	com.quavovel.bball.api.ShootInfo shootInfo;

	void Awake(){
		
	}

	// Use this for initialization
	void Start () {

		cameraController = Camera.main.GetComponent<CameraController>();

		teamManager = BManager<ChallengeManager>.Instance.teamManager;

		// Game result and game status listeners are registered once here. Timer and score
		// listeners are added only when play actually begins and are removed in OnGameEnd.
		Singleton<AllListeners>.Instance.Add<IGameResultStatus>(Singleton<AllListeners>.Instance.gameResultListeners, this as IGameResultStatus);
		Singleton<AllListeners>.Instance.Add<IGameStatus>(Singleton<AllListeners>.Instance.gameStatusListeners, this as IGameStatus);

	}

	/// <summary>
	/// The input controller of the remote player's avatar in multiplayer; it stays null in other
	/// game types, so onListeningShoot then does nothing.
	/// </summary>
	PlayerInputControllerAi playerInputControllerMultiplayerAi;

	public override void startChallenge(){
        Singleton<AppStatusManager>.Instance.CurrentAppStatus = AppStatusManager.AppStatus.GamePlayStart;

        if (BManager<GameManager>.Instance.getGameType () == GameType.BOT) {
			setMatchDataParamsForBot ();
		}

		if (BManager<GameManager>.Instance.getPlayerID() == MP_PlayerID.P1) {
			sendMatchStartMetrics ();
		}

		DeductCurrencyForPlayingArena ();

		// Stops any earlier start sequence and the camera and bonus loops, so a restarted
		// challenge doesn't run two of them at once.
		StopAllCoroutines ();
		StartCoroutine (startGameOncePlayersAreInPosition ());

	}

	public void setPlayer1InPosition(bool value){
		player1InPosition = value;
	}

	public void setPlayer2InPosition(bool value){
		player2InPosition = value;
	}

	/// <summary>
	/// The crowd is optional scenery; any exception while reaching it is swallowed so that the
	/// start sequence keeps going.
	/// </summary>
	void showCrowd(){

		try{
			GameObject crowd = Singleton<EnvironmentManager>.Instance.crowd;
			if(crowd != null)
			{
				crowd.SetActive (true);
			}
		}catch (Exception) {

		}


	}

	/// <summary>
	/// Start sequence of a match, split into stages by yields: curtain raised, players in position,
	/// rival ready (multiplayer only), a three second intro, then live play. If the multiplayer
	/// rival has left during the intro, the coroutine stops before play starts.
	/// </summary>
	IEnumerator startGameOncePlayersAreInPosition(){

		// The flag is set again on every frame of the wait, so it stays raised until the curtain
		// is ready.
		BManager< ChallengeManager >.Instance.uiAvatarRuleManager.gameIsReadyToStart = true;

		while (BManager< ChallengeManager >.Instance.uiAvatarRuleManager.curtainIsReadyToRaise == false) {
			BManager< ChallengeManager >.Instance.uiAvatarRuleManager.gameIsReadyToStart = true;
			yield return null;
		}

        showCrowd();

		PlayerBotController aiBotController = teamManager.mZone.aiAvatar.GetComponent<PlayerBotController> ();
		aiBotController.setActionListReceivedBool (false);

		coachTipTiltIsOn = false;
		coachTipHardFlickIsOn = false;
		coachTipBonusIsOn = false;

		playerReadyMessageReceived = false;

		teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone> ().playerAnimatorController.setStartGameTrigger ();
		teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone> ().playerAnimatorController.setStartGameTrigger ();

		// Balls still in flight from an earlier round are removed without scoring.
		destroyAllShotBallsNoScore ();

		isGameEnded = true;

		BManager< GameManager >.Instance.mode = GameMode.BUCKET_CHLNG;

		Singleton< UIManager >.Instance.gameUIManager.hudManager.PlayHUDAnim ("HUD");

		int arenaID = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;

		string arenaBackgroundMusic = GameConstants.STREET_COURT_MUSIC;

		// Arenas 2 to 4 use the arena music; arenas 0, 1 and any other ID use the dummy arena
		// music.
		switch (arenaID) {
		case 0:
			arenaBackgroundMusic = GameConstants.DUMMY_ARENA_MUSIC;
			break;
		case 1:
			arenaBackgroundMusic = GameConstants.DUMMY_ARENA_MUSIC;
			break;
		case 2:
			arenaBackgroundMusic = GameConstants.ARENA_MUSIC;
			break;
		case 3:
			arenaBackgroundMusic = GameConstants.ARENA_MUSIC;
			break;
		case 4:
			arenaBackgroundMusic = GameConstants.ARENA_MUSIC;
			break;
		default:
			arenaBackgroundMusic = GameConstants.DUMMY_ARENA_MUSIC;
			break;
		}

        Singleton<GameAudioManager>.Instance.playBackgroundMusic(arenaBackgroundMusic);
        Singleton<GameAudioManager>.Instance.PlayAroundTheWorldAmbience ();

        teamManager.setCorrectTeams ();
		teamManager.initializeUserScriptsForAroundTheWorld (false);
		teamManager.initializeAiScriptsForAroundTheWorld (Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserStats.Level);  // initializing script based on Rival's Ball and Crew

		initializeReferences ();

		Invoke ("setGameMesaaging", 1.0f);

		int arenaIndex = Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
		positionMoveCount = 0;

		// GetComponentsInChildren returns the parent's own Transform first, followed by its
		// descendants. That first element is dropped: a parent with 5 child spots yields 6
		// transforms, and indices 1 to 5 are copied into slots 0 to 4.
		Transform[] PositionArrayIncludingParent = arrayOfShotPositionArrays [arenaIndex].arrayOfShotPositions [BManager< GameManager >.Instance.shotPositionIndex].GetComponentsInChildren<Transform> ();
		AroundTheWorldShotPositionArray = new Transform[PositionArrayIncludingParent.Length-1];

		for (int i = 0; i < PositionArrayIncludingParent.Length - 1; i++) {
			AroundTheWorldShotPositionArray [i] = PositionArrayIncludingParent [i + 1];
		}

		positionControllerPlayer1 = new AroundTheWorldPositionController ();
		positionControllerPlayer1.setGamePositionsArray (AroundTheWorldShotPositionArray);

		positionControllerPlayer2 = new AroundTheWorldPositionController ();
		positionControllerPlayer2.setGamePositionsArray (AroundTheWorldShotPositionArray);
		// Both controllers walk the same spots; only player 2's is told to return adjusted
		// positions.
		positionControllerPlayer2.setReturnAdjustedPositionsBool (true);

		BManager< ChallengeManager >.Instance.uiAvatarRuleManager.setCameraAfterFindRival ();

		teamManager.disableUserInput ();
		teamManager.disableAiInput ();

		player1InPosition = false;
		player2InPosition = false;
		// The move callbacks set the two flags that the loop below waits on, so both flags must be
		// cleared before the moves are started.
		setPlayerStartPositions ();

		while (player1InPosition == false || player2InPosition == false) {
			yield return null;
		}

		//Solving the camera jitter issue
		if (BManager< GameManager >.Instance.mode == GameMode.STREET_BALLER && BManager< GameManager >.Instance.getPlayerID() == MP_PlayerID.P1) {
			cameraController.setCameraTargetTransform(teamManager.mZone.playersTeam1[0].transform.Find ("CameraPositions").GetChild (0).GetChild (2));
		} else {
			cameraController.setCameraTargetTransform(teamManager.mZone.playersTeam2[0].transform.Find ("CameraPositions").GetChild (1).GetChild (2));
		}
		// A slow lerp is used during the intro; it is raised to 10 two seconds after play starts.
		cameraController.setLerpSpeed (1f);
		
		// Started by name so that OnGameEnd can stop it with StopCoroutine and the same string.
		StartCoroutine ("updateCameraTargetPosition");

		Singleton< UIManager >.Instance.gameUIManager.hudManager.hZone.powerMeter.rotationTick.SetActive (true);

		if (BManager< GameManager >.Instance.gameType == GameType.MULTIPLAYER) {
			BManager< GameManager >.Instance.sendReadyToPlayMessage ();
			while (playerReadyMessageReceived == false) {
				yield return null;
			}
		}

		Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.powerMeter.shotMeter.transform.GetChild (0).SetActive(false);

		// Staged against the 3 second wait below: the meter hides at 0.5 s, shows at 1.9 s and
		// input is enabled at 2.4 s, before live play begins at 3.0 s.
		Invoke ("hidePowerMeter", 0.5f);
		Invoke ("showPowerMeter", 1.9f);
		Invoke ("enableInput", 2.4f);

		yield return new WaitForSeconds (3.0f);

		if (BManager< GameManager >.Instance.gameType == GameType.MULTIPLAYER && BManager< GameManager >.Instance.isRivalOutOfGame) {
			yield break;
		}

		StartCoroutine (Singleton<UIManager>.Instance.gameUIManager.hudManager.setStartMessaging (false));

		// Shots count from here on; balls released during the intro are cleared just after.
		isGameEnded = false;

		destroyAllShotBallsNoScore ();

		Singleton<ScoreManager>.Instance.clearScores ();

		Singleton<AllListeners>.Instance.Add<IGamePlayTimerController>(Singleton<AllListeners>.Instance.gamePlayTimerListeners, this);
		Singleton<AllListeners>.Instance.Add<ScoreChangeListener>(Singleton<AllListeners>.Instance.scoreChangeListener, this);

		Singleton<AllListeners>.Instance.gameStatusListeners.ForEach(x => {
			x.OnGameStart();
		});

		Singleton<ScoreManager>.Instance.scoreRuleManager.gamePlayStartTime = Time.time;
		// Started by name with a 1 second interval, so that OnGameEnd can stop it by name.
		StartCoroutine ("checkBonusShotRuleRepeating", 1.0f);

		// The game length comes from a table indexed by the last played arena.
		BManager< ChallengeManager >.Instance.timerController.setAndStartTimer (GameConstants.ATW_GameTime [Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena]);

		Singleton<UIManager>.Instance.coachMsgsManager.sendGameStartMetrics ();

		AudioClip soundClip = Resources.Load (GameConstants.READYTO_SHOOT_SOUND) as AudioClip;
		Singleton<GameAudioManager>.Instance.playDifferentGameMusic (soundClip);

		if (BManager< GameManager >.Instance.tutorialType == Tutorial.GENERIC) {
			initializeHand ();
			// The tutorial hand appears after 5 seconds, unless a shot gesture starts first and
			// reschedules it.
			Invoke ("playHandEnterAnimation", 5.0f);
		}

		if (BManager< GameManager >.Instance.getGameType() == GameType.BOT) {
			// The bot's actions are planned only once per match, guarded by the flag that was
			// cleared at the top of the coroutine.
			if (aiBotController.getActionListReceivedBool () == false) {

				aiBotController.setActionListReceivedBool (true);

				int matchesCount = Singleton< DashboardManager >.Instance.dashboardInfo.TOTAL_MATCHES();

				// The scoring plan is set only when at least one game result is stored or the user
				// has played fewer than 5 matches; the success percent below is set in every bot
				// case.
				if (Singleton<GameResultDataManager> .Instance.gameResultWrapper.gameResultInfoAll.Count >= 1 || matchesCount < 5) {


					// With the test toggle on, the bot targets the score on the HUD accuracy
					// slider instead of the expected score worked out from the rival's ball.
					if (Singleton<UIManager>.Instance.settingsManager.sZone.botTestToggle.GetComponent<TToggle>().isOn) {
						aiBotController.setTotalShots (aiBotController.getTotalShotsBasedOnGameTime (GameConstants.ATW_GameTime [Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena]));
						aiBotController.setupAiWithScore ((int)Singleton<UIManager> .Instance.gameUIManager.hudManager.hZone.accuracySlider.value);
					} else {
						float cooldown = Singleton<BallAttributeCalculator> .Instance.getShotCoolDownForBotBasedOnBotBall (Singleton<RivalData> .Instance.sbID, 
							Singleton<RivalData> .Instance.BL);

						aiBotController.setShotCoolDown (cooldown);
						aiBotController.setTotalShots (aiBotController.getTotalShotsBasedOnGameTime (GameConstants.ATW_GameTime [Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena]));

						int score = Singleton<GameResultDataManager> .Instance.getExpectedScoreForBot (GameConstants.ATW_GameTime [Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena]);
						aiBotController.setupAiWithScore (score);
					}
				}

				aiBotController.setShotSuccessPercent (aiBotController.getBotShotSuccessPercentBasedOnElo (BManager<GameManager> . Instance.sessionELO));



				aiBotController.setAiActionList ();
			}
		}

		// The AI is started for every game type, not only for bot games.
		teamManager.mZone.aiAvatar.GetComponent<PlayerBotController> ().startAi (0);

		yield return new WaitForSeconds (2.0f);

		cameraController.setLerpSpeed (10f);

		if (mode == AroundTheWorldMode.PLAY_WITH_FRNDS) {
			Singleton<FBFriendManager>.Instance.setUserBusy (false);
		}
	}

	/// <summary>
	/// The hand is parented to the main camera and placed at a fixed local pose, so it follows the
	/// view.
	/// </summary>
	void initializeHand(){
		hand = Instantiate (Singleton<UIManager>.Instance.mZone.gestureHand) as GameObject;
		hand.transform.SetParentReset (Camera.main.transform);

		hand.transform.localPosition = new Vector3 (0.333f, -0.485f, 0.792f);
		hand.transform.localRotation = Quaternion.Euler (13.4394f, 215.8918f, 11.2847f);
		hand.transform.localScale = new Vector3 (1.342426f, 1.342426f, 1.342426f);

	}

	void destroyHand(){
		if (hand != null) {
			Destroy (hand);
		}
	}

	/// <summary>
	/// Triggers the gesture or the swipe variant of the animation to match the user's input mode,
	/// then starts the looping shoot animation 0.5 s later.
	/// </summary>
	void playHandEnterAnimation(){
		isHandShown = true;

		if (Singleton<DashboardManager>.Instance.dashboardInfo.isSwipeModeEnabled () == false) {
			hand.GetComponent<Animator> ().SetTrigger ("gestureEnter");
		} else {
			hand.GetComponent<Animator> ().SetTrigger ("swipeEnter");
		}

		Invoke ("playHandShootAnimation", 0.5f);
	}

	void playHandExitAnimation(){
		if (Singleton<DashboardManager>.Instance.dashboardInfo.isSwipeModeEnabled () == false) {
			hand.GetComponent<Animator> ().SetTrigger ("gestureExit");
		} else {
			hand.GetComponent<Animator> ().SetTrigger ("swipeExit");
		}
	}

	void playHandShootAnimation(){
		if (Singleton<DashboardManager>.Instance.dashboardInfo.isSwipeModeEnabled () == false) {
			hand.GetComponent<Animator> ().SetTrigger ("gestureLoop");
		} else {
			hand.GetComponent<Animator> ().SetTrigger ("swipeLoop");
		}
	}

	void enableInput(){
		teamManager.enableUserInput ();
		teamManager.enableAiInput ();
	}

	void setGameMesaaging(){
		Singleton< UIManager >.Instance.gameUIManager.hudManager.hZone.resetZoneState ();

		StartCoroutine (Singleton<UIManager>.Instance.gameUIManager.hudManager.setStartMessaging (true));
	}

	void hidePowerMeter(){
		Singleton<UIManager>.Instance.hidePowerMeter ();
	}

	void showPowerMeter(){
		BManager< GameManager >.Instance.showPowermeter ();
	}

	/// <summary>
	/// Street baller and play-with-friends matches charge the coin cost of the last played arena;
	/// march-to-glory matches use their own deduction; other modes take nothing.
	/// </summary>
	void DeductCurrencyForPlayingArena(){
		if (mode == AroundTheWorldMode.STREET_BALLER || mode == AroundTheWorldMode.PLAY_WITH_FRNDS) {
			ArenaSelection arenaData = Singleton< com.quavovel.bball.manager.UIManager>.Instance.getArenaData<ArenaSelection> (arenaDataRetType.dataInfoContainer,
				Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
			Singleton<CurrencyManager>.Instance.subtractCurrency (arenaData.coinCost.type, 
				arenaData.coinCost.count);
		} else if (mode == AroundTheWorldMode.MARCH_TO_GLORY) {
			Singleton< M2GManager >.Instance.m2gMapManager.m2GCurrencyMgr.deductCurrencyForM2GMatch ();
		}
	}

	/// <summary>
	/// Arena 0 gives 45 s, 1 gives 50 s, 2 gives 60 s, 3 gives 75 s, 4 gives 90 s, and any other
	/// arena gives 45 s. Three-pointer challenge mode always gets 60 s; for example, arena 4 in
	/// that mode still gets 60.
	/// </summary>
	void setSelectedArenaTime(){
		float time = 45.0f;

		switch (Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena) {
		case 0:
			time = 45.0f;
			break;
		case 1:
			time = 50.0f;
			break;
		case 2:
			time = 60.0f;
			break;
		case 3:
			time = 75.0f;
			break;
		case 4:
			time = 90.0f;
			break;
		default:
			time = 45.0f;
			break;
		}

		//60 sec irrespective of arena for 3PC
		BManager< ChallengeManager >.Instance.timerController.setTimer (mode == AroundTheWorldMode.THREE_POINTER_CHALLENGE ? 60 : time);
	}

	public override void onPlayersReady(){
		playerReadyMessageReceived = true;
	}

	/// <summary>
	/// Player 1 is always team 1's first player and player 2 is team 2's first player. In
	/// multiplayer, the avatar of the other side gets the AI input controller that replays the
	/// remote player's shots.
	/// </summary>
	void initializeReferences(){

		player1 = teamManager.mZone.playersTeam1[0];
		transformControllerPlayer1 = player1.GetComponent<PlayerTransformController> ();
		animatorControllerPlayer1 = player1.GetComponent<PlayerAnimatorController> ();

		player2 = teamManager.mZone.playersTeam2[0];
		player2.SetActive (true);
		transformControllerPlayer2 = player2.GetComponent<PlayerTransformController> ();
		animatorControllerPlayer2 = player2.GetComponent<PlayerAnimatorController> ();

		if (BManager< GameManager >.Instance.getGameType () == GameType.MULTIPLAYER && BManager< GameManager >.Instance.getPlayerID () == MP_PlayerID.P1) {
			playerInputControllerMultiplayerAi = player2.GetComponent<PlayerInputControllerAi> ();
		} else if (BManager< GameManager >.Instance.getGameType () == GameType.MULTIPLAYER && BManager< GameManager >.Instance.getPlayerID () == MP_PlayerID.P2) {
			playerInputControllerMultiplayerAi = player1.GetComponent<PlayerInputControllerAi> ();
		}
	}

	void setPlayerStartPositions () {




		// When the local user is P1, the user walks to player 1's first spot and the AI to player
		// 2's. Otherwise the roles swap, and each callback still sets the flag of the player slot
		// it moved.
		if (teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone> ().mpPlayerId == MP_PlayerID.P1) {

			teamManager.moveUserToPosition (positionControllerPlayer1.getCurrentPosition (), delegate() {
				setPlayer1InPosition(true);
			});
			teamManager.moveAiToPosition (positionControllerPlayer2.getCurrentPosition (), delegate() {
				setPlayer2InPosition(true);
			});

		} else {
			teamManager.moveUserToPosition (positionControllerPlayer2.getCurrentPosition (), delegate() {
				setPlayer2InPosition(true);
			});
			teamManager.moveAiToPosition (positionControllerPlayer1.getCurrentPosition (), delegate() {
				setPlayer1InPosition(true);
			});

		}

		
	}

	/// <summary>
	/// Picks the camera point each frame from the followed player's distance to the hoop: above 9
	/// uses child 2, above 4 up to 9 uses child 1, and 4 or less uses child 0. For example, a
	/// distance of 6 selects child 1. The loop runs until OnGameEnd stops it by name.
	/// </summary>
	IEnumerator updateCameraTargetPosition(){

		Transform cameraPositionsParent;
		Transform playerTransform;

		if (BManager< GameManager >.Instance.mode == GameMode.STREET_BALLER && BManager< GameManager >.Instance.getPlayerID() == MP_PlayerID.P1) {
			cameraPositionsParent = teamManager.mZone.playersTeam1 [0].transform.Find ("CameraPositions").GetChild (0);
			playerTransform = player1.transform;
		} else {
			cameraPositionsParent = teamManager.mZone.playersTeam2 [0].transform.Find ("CameraPositions").GetChild (1);
			playerTransform = player2.transform;
		}

		while (true) {
			float playerDistanceFromHoop = Vector3.Distance (playerTransform.position, GameConstants.HOOP_POSITION);

			if (playerDistanceFromHoop > 9) {
				cameraController.setCameraTargetTransform (cameraPositionsParent.GetChild (2));
			} else if (playerDistanceFromHoop > 4) {
				cameraController.setCameraTargetTransform (cameraPositionsParent.GetChild (1));
			} else {
				cameraController.setCameraTargetTransform (cameraPositionsParent.GetChild (0));
			}
			
			yield return null;
		}
	}

	void setAutoRunPlayer1 () {
		animatorControllerPlayer1.autoRunWithAvoidance (positionControllerPlayer1.getCurrentPosition ());
	}

	void setAutoRunPlayer2 () {
		animatorControllerPlayer2.autoRunWithAvoidance (positionControllerPlayer2.getCurrentPosition ());
	}

	/// <summary>
	/// Only shots by the local player move the chase camera and are recorded and sent. Every shot,
	/// local or remote, advances the shooter's own position controller.
	/// </summary>
	public override void onShootBall (GameObject shotBall, float normalizedShotForce, float normalizedShotAngle, MP_PlayerID mpPlayerId) {
		
		if (isGameEnded) {
			return;
		}

		if (mpPlayerId == BManager< GameManager >.Instance.getPlayerID ()) {

			cameraController.startChaseCamera (shotBall.transform);

			// shootInfo must already have been filled by onShootDetectionFinish; only the start
			// position is added here.
			shootInfo.startPosition = shotBall.transform.position;

			if (BManager< GameManager >.Instance.getGameType () == GameType.MULTIPLAYER) {
				BManager< GameManager >.Instance.onShoot (shootInfo);
			}


			teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone> ().playerBotController.addMultiplayerActionToList (shootInfo);
		}

		if (mpPlayerId == MP_PlayerID.P1) {
			positionControllerPlayer1.incrementShot (mode);
		} else {
			positionControllerPlayer2.incrementShot (mode);
		}

		// Checked after the shot count rises, so a shot that completes a spot makes the avatar run
		// at once.
		checkIfPlayerShouldMove ();

		Singleton< GameAudioManager >.Instance.onShootBall (shotBall.GetComponent<AudioSource> (), normalizedShotForce, normalizedShotAngle, mpPlayerId, true);
	}

	/// <summary>
	/// A bot's rating follows the user's game count until 5 games are played: 3 wins and losses
	/// give a rating of 4. From 5 games on it uses the session ELO.
	/// </summary>
	void setMatchDataParamsForBot(){
		int totalPlayCount = Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton< DashboardManager >.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;

		Singleton<RivalData> .Instance.UID = "BOT";

		if (totalPlayCount < 5) {
			Singleton<RivalData> .Instance.ER = totalPlayCount + 1;
		} else {
			Singleton<RivalData> .Instance.ER = BManager< GameManager >.Instance.sessionELO;
		}

	}

	void sendMatchStartMetrics(){
		Singleton<DashboardManager> .Instance.SyncMatchDetails_Start (delegate (string result){

		});
	}

	/// <summary>
	/// Because of the else-if, at most one player is sent running per call, and player 1 is checked
	/// first. Each flag is cleared after use so the run isn't started again.
	/// </summary>
	void checkIfPlayerShouldMove(){
		if (positionControllerPlayer1.getMoveToNextPositionBool ()) {
			setAutoRunPlayer1 ();
			positionControllerPlayer1.setMoveToNextPositionBool (false);
			positionMoveCount++;
		} else if (positionControllerPlayer2.getMoveToNextPositionBool ()) {
			setAutoRunPlayer2 ();
			positionControllerPlayer2.setMoveToNextPositionBool (false);
		}

	}

	public void destroyAllShotBalls () {

		GameObject[] shotBalls = GameObject.FindGameObjectsWithTag ("ShotBall");

		foreach (GameObject shotBall in shotBalls) {
			Destroy (shotBall);
		}
	}

	/// <summary>
	/// Turns off the shot-or-miss check on each ball before destroying it, so removed balls are not
	/// scored. destroyAllShotBalls skips this step.
	/// </summary>
	public void destroyAllShotBallsNoScore () {

		GameObject[] shotBalls = GameObject.FindGameObjectsWithTag ("ShotBall");

		for (int i = 0; i < shotBalls.Length; i++) {
			shotBalls[i].GetComponent<ShotBallController>().continueCheckShotOrMiss = false;
			Destroy (shotBalls [i]);
		}
	}

	/// <summary>
	/// In the generic tutorial, each of the user's own shots, made or missed, brings the hand back
	/// after 5 seconds.
	/// </summary>
	public void successfulBasket(PlayerType pType) {
		if (BManager< GameManager >.Instance.tutorialType == Tutorial.GENERIC && pType == PlayerType.USER) {
			Invoke ("playHandEnterAnimation", 5.0f);
		}
	}

	public void unSuccessfulBasket(PlayerType pType) {
		if (BManager< GameManager >.Instance.tutorialType == Tutorial.GENERIC && pType == PlayerType.USER) {
			Invoke ("playHandEnterAnimation", 5.0f);
		}
	}



	public void OnGameStart(){
		
	}

	public void OnGameQuit(){
		
	}

	/// <summary>
	/// The pending hand animation is cancelled and isGameEnded is set before the loops stop and the
	/// balls are destroyed, so no late shot is counted. The avatar ending differs for the
	/// three-pointer challenge.
	/// </summary>
	public void OnGameEnd (){
		CancelInvoke ("playHandEnterAnimation");

		isGameEnded = true;
		StopCoroutine ("updateCameraTargetPosition");

		StopCoroutine ("checkBonusShotRuleRepeating");

		destroyAllShotBalls ();

		teamManager.disableUserInput ();
		teamManager.disableAiInput ();

		Singleton<AllListeners>.Instance.Remove<IGamePlayTimerController>(Singleton<AllListeners>.Instance.gamePlayTimerListeners, this);
		Singleton<AllListeners>.Instance.Remove<ScoreChangeListener>(Singleton<AllListeners>.Instance.scoreChangeListener, this);

		if (BManager< GameManager >.Instance.selectedChallenge == Challenge.THREE_POINTER) {
			BManager< ChallengeManager >.Instance.uiAvatarRuleManager.setAvatarGameEndInThreePC ();
		} else {
			BManager< ChallengeManager >.Instance.uiAvatarRuleManager.setAvatarGameEndWithCelebration ();
		}

	}

	public void OnUserWin(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard){

	}

	public void OnUserLoose(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard){

	}

	public bool OnUserDraw(){
		return false;
	}


	/// <summary>
	/// The interval comes from the StartCoroutine call; the rules are checked once straight away
	/// and then once per interval.
	/// </summary>
	IEnumerator checkBonusShotRuleRepeating (float intervalTime) {

		while (true) {
			Singleton< ScoreManager >.Instance.scoreRuleManager.checkForAllShotRules ();
			yield return new WaitForSeconds (intervalTime);
		}
	}

	/// <summary>
	/// A shown hand gets its exit animation and is destroyed 0.1 s later; a hidden hand is
	/// destroyed at once.
	/// </summary>
	public void OnTimerFinished(){
		if (BManager< GameManager >.Instance.tutorialType == Tutorial.GENERIC) {
			if (isHandShown) {
				playHandExitAnimation ();
				Invoke ("destroyHand", 0.1f);
			} else {
				destroyHand ();
			}
		}

		onGameFinish ();
	}

	public void OnUpdateTimer(string timeToDisplay, bool lowTimeAlert){

	}

	/// <summary>
	/// Each new gesture cancels the pending hand entry, hides a hand that is showing and schedules
	/// it again 7 seconds later.
	/// </summary>
	public override void onShootDetectionStart(){
		if (BManager< GameManager >.Instance.tutorialType == Tutorial.GENERIC) {
			CancelInvoke ("playHandEnterAnimation");
			if (isHandShown) {
				playHandExitAnimation ();
				isHandShown = false;
			}
			Invoke ("playHandEnterAnimation", 7.0f);
		}
	}

	/// <summary>
	/// The detected shot is stored for the onShootBall call that follows, and the user's bot
	/// controller is given the action's timing.
	/// </summary>
	public override void onShootDetectionFinish( com.quavovel.bball.api.ShootInfo shootInfo ){
		this.shootInfo = shootInfo;
		teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone> ().playerBotController.addTimeOfAction ();
	}

	/// <summary>
	/// Passes the remote player's shot to the input controller of their avatar on this device.
	/// </summary>
	public override void onListeningShoot( com.quavovel.bball.api.ShootInfo shootInfo ){
		if (playerInputControllerMultiplayerAi == null) {
			return;
		}

		playerInputControllerMultiplayerAi.onShootDetectionFinish( shootInfo );
	}

	public void displayVfx() {
	}

	public void showVFX(ShotType shotType, int score, bool isBankShot) {
	}

	public void incrementScore(int score, PlayerType pType) {
	}

	public void boostStarted(ScoreBoardInfo scoreInfo, float totalIntervals, PlayerType pType, bool isBoostOn, BackBoardBonusType bonusType) {
	}

	public void shotMissed(PlayerType pType) {
	}

	public void boostEnded(PlayerType pType) {
	}

	public void showDrawVfx() {
	}

	public void bonusChange (BonusType bonusType, PlayerType playerType) {
	}

}
