/*
 * Runs a timed three-point shooting round. startChallenge resets balls and shot count, sets mode
 * and music, subscribes to game-status events, prepares teams, references and shooting spots, then
 * starts an intro coroutine that blocks shots for 3 s before registering timer and score
 * listeners, broadcasting OnGameStart and starting a 60 s timer. After each shot reaches the hoop
 * the player may be run to the next spot. Made and missed shots are counted; when the count
 * reaches the ball rack size, callGameEnd broadcasts OnGameEnd, which tears down the round, syncs
 * results and opens the end screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.data;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.api;


public class ThreePCRuleManager : BRuleManager, IGamePlayTimerController,IGameStatus, ScoreChangeListener
{
	#region Private Variables

	/// <summary>
	/// Counts automatic runs to the next shooting spot; reset whenever the spots are rebuilt.
	/// </summary>
	private int positionMoveCount = 0;
	/// <summary>
	/// Gates onShootBall: true during the intro countdown and after game end, so shots in those
	/// periods are ignored.
	/// </summary>
	private bool isGameEnded = false;
	private bool player1InPosition = false;
	private Vector3 playerPosInitial;
	private GameObject player1, player2;
	private TeamManager teamManager;
	private CameraController cameraController;
	private PlayerTransformController transformControllerPlayer1;
	private PlayerAnimatorController animatorControllerPlayer1;
	private AroundTheWorldPositionController positionControllerPlayer1;

	#endregion

	#region Public Variables

	public Transform[] AroundTheWorldShotPositionArray;
	public Transform[] arrayOfThreePointerShotPositions;

	/// <summary>
	/// Set while round results upload at game end and cleared when the sync call answers.
	/// </summary>
	public bool dataSyncIsPending;
	#endregion

	/// <summary>
	/// Resolved shots, made or missed, in this round; it also indexes the ball rack when checking
	/// for golden balls.
	/// </summary>
	private int currentShotNumber;

	/// <summary>
	/// The team manager and camera controller cached here are needed by startChallenge and
	/// initializeReferences.
	/// </summary>
	void Start(){
		teamManager = BManager<ChallengeManager>.Instance.teamManager;
		cameraController = Camera.main.GetComponent<CameraController> ();
	}

	/// <summary>
	/// Uses the first player of each team; the opponent is hidden because the HUD is set up for a
	/// single player.
	/// </summary>
	private void initializeReferences(){
		player1 = teamManager.mZone.playersTeam1 [0];
		transformControllerPlayer1 = player1.GetComponent<PlayerTransformController> ();
		animatorControllerPlayer1 = player1.GetComponent<PlayerAnimatorController> ();
		playerPosInitial = player1.transform.position;
		player2 = teamManager.mZone.playersTeam2 [0];
		player2.SetActive (false);
	}


	public override void startChallenge()
	{
		// Leftover balls from an earlier round are removed without scoring, and the shot count
		// that decides the end is reset.
		destroyAllShotBallsNoScore ();
		currentShotNumber = 0;
		if (BManager<GameManager>.Instance.getPlayerID () == MP_PlayerID.Player1) {
			sendMatchStartMetrics ();
		}

		BManager<GameManager>.Instance.mode = GameMode.BUCKET_CHLNG;
		playBackgroundMusic();
		AllListeners.Instance.Add<IGameStatus>(AllListeners.Instance.gameStatusListeners, this);

		teamManager.setCorrectTeams ();
		teamManager.initializeUserScriptsForPractice ();
		teamManager.initializeAiScriptsForAroundTheWorld (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.Level);
		initializeReferences ();
		Invoke ("setGameMesaaging",1f);
		// This creates the position controller, so it has to run before the next line places the
		// player at its current spot.
		setPlayerShotPositions ();
		animatorControllerPlayer1.transform.position = positionControllerPlayer1.getCurrentPosition ();
		if (BManager<GameManager>.Instance.getPlayerID () == MP_PlayerID.Player1) {
			cameraController.setCameraTargetTransform (teamManager.mZone.playersTeam1 [0].transform.Find ("CameraPositions").GetChild (0).GetChild (2));	
		}
	
		// Stops coroutines left from an earlier round, such as the camera blend loop or a pending
		// move check.
		StopAllCoroutines ();
		cameraController.setTargetPosition ();
		StartCoroutine (startGameOncePlayersAreInPosition());

	}

	IEnumerator startGameOncePlayersAreInPosition()
	{ 
		isGameEnded = true;
		showCrowd ();
		BManager<GameManager>.Instance.hudManager.showPlayersInfo (GameType.SINGLE_PLAYER);
		player1InPosition = false;
		teamManager.disableUserInput ();
		teamManager.disableAiInput ();
		BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setCameraAfterFindRival ();
		if (BManager<GameManager>.Instance.getPlayerID () == MP_PlayerID.Player1) {
			cameraController.setCameraTargetTransform (teamManager.mZone.playersTeam1 [0].transform.Find ("CameraPositions").GetChild (0).GetChild (2));	
		}
		
		// Started by name so OnGameEnd can stop it by the same name.
		StartCoroutine ("updateCameraTargetPosition");
		ScoreManager.Instance.clearScores ();
		teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone> ().playerAnimatorController.setStartGameTrigger ();
	
		// Input opens at 2.4 s, shortly before the 3 s wait ends and the round really starts.
		Invoke ("enableInput",2.4f);
		yield return new WaitForSeconds (3.0f);
		StartCoroutine (UIManager.Instance.gameUIManager.hudManager.setStartMessaging (false));
		// Balls thrown during the countdown are removed, and score and timer listeners are
		// registered only after that, so nothing from the intro counts.
		destroyAllShotBallsNoScore ();
		showPowerMeter ();
	
		AllListeners.Instance.Add<IGamePlayTimerController>(AllListeners.Instance.gamePlayTimerListeners, this);
		AllListeners.Instance.Add<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
		
		AllListeners.Instance.gameStatusListeners.ForEach((x)=>{
			x.OnGameStart();
		});
        AppStatusManager.Instance.CurrentAppStatus = AppStatusManager.AppStatus.GamePlayStart;
		ScoreManager.Instance.scoreRuleManager.gamePlayStartTime = Time.time;
		BManager<ChallengeManager>.Instance.timerController.setAndStartTimer (60f);
		AudioClip	clip = Resources.Load (GameConstants.READYTO_SHOOT_SOUND) as AudioClip;
		GameAudioManager.Instance.playDifferentGameMusic(clip);
	
		isGameEnded = false;
		cameraController.setLerpSpeed (10);

	}

	void setPlayerStartPositions()
	{
		if (teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().mpPlayerId == MP_PlayerID.Player1) {
			teamManager.moveUserToPosition (positionControllerPlayer1.getCurrentPosition(), () => {
				setPlayer1InPosition(true);
			});
		}
	}

	private void setPlayer1InPosition(bool value)
	{
		player1InPosition = value;
	}

	/// <summary>
	/// Builds the spots for the configured court. GetComponentsInChildren returns the parent's own
	/// Transform first, so index 0 is skipped: a parent with five child spots yields six transforms
	/// and a five-entry array.
	/// </summary>
	private void setPlayerShotPositions()
	{
		int threePCCourtIndex = ItemsDataManager.Instance.threePCParamsClass.getCourtIndex();
		positionMoveCount = 0;
		Transform[] allBuffers = arrayOfThreePointerShotPositions[threePCCourtIndex].GetComponentsInChildren<Transform> ();
		AroundTheWorldShotPositionArray = new Transform[allBuffers.Length - 1];
		for(int i=0;i<allBuffers.Length - 1; i++){
			AroundTheWorldShotPositionArray[i] = allBuffers [i + 1];
		}
		positionControllerPlayer1 = new AroundTheWorldPositionController ();
		positionControllerPlayer1.setGamePositionsArray (AroundTheWorldShotPositionArray);
	}

	private void setAutoRunPlayer1()
	{
		// Runs the player to the controller's current spot and shows the bottom ball rack once the
		// run completes.
		animatorControllerPlayer1.autoRun (positionControllerPlayer1.getCurrentPosition (), () => {
			UIManager.Instance.threePCMgr.mZone.ThreePCScoreHud.showBottomBallRack (true);
		});
	}

	public override void onShootBall(GameObject shotBall, float normalizedShotForce, float normalizedShotAngle, MP_PlayerID mpPlayerId)
	{
		if (isGameEnded) {
			return;
		}

		// Only the local player's ball is followed by the camera, and only Player1's shots advance
		// the position controller.
		if (mpPlayerId == BManager<GameManager>.Instance.getPlayerID()) {
			cameraController.waitForBallToReachHoop (shotBall.transform);
		}

		if (mpPlayerId == MP_PlayerID.Player1) {
			positionControllerPlayer1.incrementShot(AroundTheWorldMode.THREE_POINTER_CHALLENGE);
		}
		StartCoroutine (checkIfPlayerShouldMove ());

		GameAudioManager.Instance.onShootBall (shotBall.GetComponent<AudioSource>(), normalizedShotForce, normalizedShotAngle, mpPlayerId, true);
	}

	/// <summary>
	/// Polls each frame until the camera reports the ball at the hoop; then, if the controller
	/// wants a move, input is locked and, below 24 resolved shots, the player runs to the next spot
	/// and the move request is cleared.
	/// </summary>
	IEnumerator checkIfPlayerShouldMove()
	{
		while (!cameraController.ballReachedHoop) {
			yield return null;
		}

		if (positionControllerPlayer1.getMoveToNextPositionBool ()) {
			UserInput.Instance.setAllowUserInput(false);
			if (currentShotNumber < 24) {
				setAutoRunPlayer1 ();
				positionControllerPlayer1.setMoveToNextPositionBool (false);
				positionMoveCount++;
			}
		}

	}

	/// <summary>
	/// onGameFinish has an empty body here, so the round is ended by callGameEnd once every rack
	/// ball is used.
	/// </summary>
	public override void onTimerFinished()
	{
		onGameFinish ();
	}

	public override void onGameFinish()
	{
	}

	public override void updateTimerDisplay(string time)
	{
	}

	public override void onPlayersReady()
    {
    }



	/// <summary>
	/// Each frame blends the camera between two presets by distance to the hoop: proportion is
	/// distance/12 minus 0.25, clamped to 0..1. At 3 units it is 0, at 9 it is 0.5, at 15 or more
	/// it is 1. Runs until stopped by name or by StopAllCoroutines.
	/// </summary>
	IEnumerator updateCameraTargetPosition()
	{
		Transform playerTransform = BManager<GameManager>.Instance.getPlayerID() == MP_PlayerID.Player1 ? player1.transform : player2.transform;
		Transform cameraPositionsParent = teamManager.mZone.playersTeam1 [0].transform.Find ("CameraPositions").GetChild (2);
		cameraController.setUserTransform (playerTransform);
		while (true) {
			float playerDistanceFromHoop = Vector3.Distance (playerTransform.position, GameConstants.HOOP_POSITION);
			float proportion = playerDistanceFromHoop * 0.0833333f - 0.25f;
			proportion = Mathf.Clamp01 (proportion);
			cameraController.setBlendVariables (cameraPositionsParent.GetChild (0), cameraPositionsParent.GetChild (2), proportion);
			cameraController.setBlendBool (true);
			yield return null;
		}
	}

	/// <summary>
	/// Applies the same blend once, fixed at the far preset with proportion 1.
	/// </summary>
	private void setCameraInitialPosition()
	{
		Transform playerTransform = BManager<GameManager>.Instance.getPlayerID() == MP_PlayerID.Player1 ? player1.transform : player2.transform;
		Transform cameraPositionsParent = teamManager.mZone.playersTeam1 [0].transform.Find ("CameraPositions").GetChild (2);
		cameraController.setUserTransform (playerTransform);
		cameraController.setBlendVariables (cameraPositionsParent.GetChild (0), cameraPositionsParent.GetChild (2), 1.0f);
		cameraController.setBlendBool (true);
	}

	 /// <summary>
	 /// Destroys balls without clearing their shot-or-miss check; OnGameEnd uses this variant.
	 /// </summary>
	 void destroyAllShotBalls()
	{

		foreach (GameObject tempShotBall in GameObject.FindGameObjectsWithTag("ShotBall"))
		{
				
			Destroy(tempShotBall);
		}
	}

	/// <summary>
	/// Each ball's shot-or-miss check is switched off before it is destroyed; every ShotBall-tagged
	/// object needs a ShotBallController.
	/// </summary>
	public void destroyAllShotBallsNoScore()
	{
		GameObject[] shotBalls = GameObject.FindGameObjectsWithTag("ShotBall");
		for(int i =0;i<shotBalls.Length;i++){
			shotBalls [i].GetComponent<ShotBallController> ().continueCheckShotOrMiss = false;
			Destroy (shotBalls [i]);
		}
	}

	/// <summary>
	/// Runs every shot rule check, waits the interval and repeats until stopped.
	/// </summary>
	IEnumerator checkBonusShotRuleRepeating(float intervalTime)
	{
		while (true)
		{
			ScoreManager.Instance.scoreRuleManager.checkForAllShotRules();
			yield return new WaitForSeconds(intervalTime);
		}
	}
	/// <summary>
	/// Arenas 2 to 4 get the arena track; 0, 1 and any other index get the dummy track, with
	/// ambience played as well.
	/// </summary>
	private void playBackgroundMusic()
	{
		int arenaIndex = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
		string bgMusic = GameConstants.STREET_COURT_MUSIC;
		switch (arenaIndex) {
		case 0:
			bgMusic = GameConstants.DUMMY_ARENA_MUSIC;		
			break;
		case 1:
			bgMusic = GameConstants.DUMMY_ARENA_MUSIC;
			break;
		case 2:
			bgMusic = GameConstants.ARENA_MUSIC;
			break;
		case 3:
			bgMusic = GameConstants.ARENA_MUSIC;
			break;
		case 4:
			bgMusic = GameConstants.ARENA_MUSIC;
			break;
		default:
			bgMusic = GameConstants.DUMMY_ARENA_MUSIC;
			break;
		}
		GameAudioManager.Instance.playBackgroundMusic (bgMusic);
		GameAudioManager.Instance.PlayAroundTheWorldAmbience ();


	}

	/// <summary>
	/// Exceptions are caught and ignored, so a crowd lookup failure does not abort the intro
	/// coroutine.
	/// </summary>
	private void showCrowd()
	{
			try
			{
				GameObject crowd = EnvironmentManager.Instance.crowd;
				if (crowd != null)
				{
					crowd.SetActive(true);
				}
			}
			catch (Exception)
			{
			}
			
	}

	private void setGameMesaaging()
	{
		UIManager.Instance.gameUIManager.hudManager.hZone.resetZoneState ();
		StartCoroutine (UIManager.Instance.gameUIManager.hudManager.setStartMessaging (true));
	}

	private void enableInput(){
		teamManager.enableUserInput ();
		teamManager.enableAiInput();
	}

	private void sendMatchStartMetrics()
	{
	}

	private void hidePowerMeter(){
			UIManager.Instance.hidePowerMeter ();
	}
	private void showPowerMeter(){
		UIManager.Instance.showPowerMeter ();
		UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.mObj.SetActive (false);
	}

	public void OnUpdateTimer(string timeToDisplay, bool lowTimeAlert)
	{
	}

	public void OnTimerFinished()
	{
	}
	
	public void OnGameStart()
	{
	}

	public void OnGameEnd()
	{
		// Every game-status listener receives this broadcast, so it acts only when the
		// around-the-world rule manager is in three-pointer mode.
		if(BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.THREE_POINTER_CHALLENGE) return; 
		isGameEnded = true;
		StopCoroutine ("updateCameraTargetPosition");
		StopCoroutine ("checkBonusShotRuleRepeating");
		cameraController.setBlendBool (false);
		// Teardown stops the camera loop and blend, removes balls, locks input, hides the power
		// meter and unregisters timer and score listeners; this object stays in the game-status
		// list.
		destroyAllShotBalls ();
		teamManager.disableUserInput();
		hidePowerMeter ();
		AllListeners.Instance.Remove<IGamePlayTimerController>(AllListeners.Instance.gamePlayTimerListeners, this);
		AllListeners.Instance.Remove<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);

		BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarMainMenu();
		ThreePCSyncInfo threePCSyncInfo = UIManager.Instance.threePCMgr.getThreePCSyncInfo (true);
		// dataSyncIsPending is cleared as soon as the sync answers, without waiting for the
		// follow-up refresh, and the leaderboard is then fetched.
		dataSyncIsPending = true;
		DashboardManager.Instance.syncThreePCData (threePCSyncInfo, (string result) => {
			Debug.LogError("...........syncThreePCData result: " + result);
			DashboardManager.Instance.GetOnFocusAPI(
				(string result_) =>{        
					if( BManager<GameManager>.Instance.checkIfDownloadSuccesful(result_) )
					{

						// On a successful refresh the dashboard is overwritten from the JSON; with
						// a match count of 1 the round id is saved as the last played round, which
						// the promo popup clears.
						JsonUtility.FromJsonOverwrite (result_, DashboardManager.Instance.dashboardInfo);
						if(DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.MatchCount == 1)
						{
							PlayerPrefs.SetString(PrefsConsts.THREEPC_LAST_ROUND_PLAYED, DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.WeekNo_eventID_roundNo);
						}
						BManager<GameManager>.Instance.liveEventTimeCtrlr.setDashboardSyncTime();
						Debug.LogError("...........OnFocusAPI result: " + result_);
					}

				});
			dataSyncIsPending = false;
			UIManager.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.fetchThreePcLeaderboard();
		});
		// The end screen opens immediately, before either request returns.
		UIManager.Instance.threePCMgr.mZone.ThreePCGameEndManager.enableGameEndScreen();
	}

	public void OnGameQuit()
	{
	}

	public void showVFX(ShotType shotType, int score, bool isBankShot)
	{
	}

	/// <summary>
	/// Made and missed shots both advance the count, so a rack of 10 balls ends the round on the
	/// 10th result.
	/// </summary>
	public void incrementScore(int score, PlayerType pType)
	{
		currentShotNumber++;
		checkForGoldenBall ();
	}

	public void boostStarted(ScoreBoardInfo scoreInfo, float totalIntervals, PlayerType pType, bool isBoostOn, BackBoardBonusType bonusType)
	{
	}

	public void boostEnded(PlayerType pType)
	{
	}

	public void shotMissed(PlayerType pType)
	{
		currentShotNumber++;
		checkForGoldenBall ();
	}

	public void showDrawVfx()
	{
	}

	public void bonusChange(BonusType bonusType, PlayerType playerType)
	{
	}

	/// <summary>
	/// Clears the golden flag, then schedules the end when the count reaches the rack size, or sets
	/// the flag again if the next ball is golden. With 10 balls and 4 shots taken, index 4, the
	/// fifth ball, is checked; at 10 shots callGameEnd runs 0.5 s later.
	/// </summary>
	private void checkForGoldenBall(){
	

		ScoreManager.Instance.scoreRuleManager.isGoldenBallOpenThreePC = false;

		if(currentShotNumber>= UIManager.Instance.threePCMgr.mZone.ThreePCScoreHud.mZone.totalBalls.Length){
			//game over
			Invoke("callGameEnd", 0.5f);
		}else if(currentShotNumber < UIManager.Instance.threePCMgr.mZone.ThreePCScoreHud.mZone.totalBalls.Length && UIManager.Instance.threePCMgr.mZone.ThreePCScoreHud.mZone.totalBalls[currentShotNumber].isGoldenBall){
			ScoreManager.Instance.scoreRuleManager.isGoldenBallOpenThreePC = true;
			}
		
	}

	/// <summary>
	/// Stops the timer and sends OnGameEnd to all game-status listeners, this object included.
	/// </summary>
	private void callGameEnd(){
		TimerController.Instance.timerIsRunning = false;
		AllListeners.Instance.gameStatusListeners.ForEach((x) => {
			x.OnGameEnd();
		});
	}
}
