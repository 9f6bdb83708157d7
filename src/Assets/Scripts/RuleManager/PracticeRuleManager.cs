/*
 * Runs practice mode. startChallenge registers for result and status events, clears leftover shot
 * balls, sets up music and teams, caches player references, then starts a camera-follow coroutine
 * and a coroutine that waits for the user's player to reach its start spot. When the move callback
 * reports arrival, scores are cleared, joystick input is enabled, timer listening begins,
 * game-start listeners fire, and shot rules are checked once per second. OnGameEnd, also called by
 * OnGameQuit, stops those coroutines, removes effects and balls, reactivates the rival,
 * unregisters from all three listener lists and returns to the UI challenge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.bball.api;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PracticeRuleManager : BRuleManager, IGamePlayTimerController, IGameResultStatus, IGameStatus
{
    public enum VfxType
    {
        BANK_SHOT_OPEN,
        STREK
    }
    private TeamManager teamManager;
    private GameObject player1;
    private AroundTheWorldPositionController positionControllerPlayer1;
    private PlayerTransformController transformControllerPlayer1;
    
    private PlayerAnimatorController animatorControllerPlayer1;
    private GameObject player2;
    
    private CameraController cameraController;
	
	Vector3 playerPosInitial;
    
    private bool player1InPosition;
    private bool player2InPosition;
    private int botLevel = 7;

    private void Awake()
    {
    }

    /// <summary>
    /// startChallenge relies on teamManager and cameraController cached here, so it must run after
    /// Start.
    /// </summary>
    void Start()
    {
        cameraController = Camera.main.GetComponent<CameraController>();
        teamManager = ChallengeManager.Instance.teamManager;
    }

    public override void startChallenge()
    {
        Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.gameResultListeners, this);
        Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.gameStatusListeners, this);
        destroyAllShotBalls();

        GameManager.Instance.mode = GameMode.PRACTICE;

        Singleton<UIManager>.Instance.gameUIManager.hudManager.PlayHUDAnim("HUD");
        Singleton<GameAudioManager>.Instance.crossFadeBackgroundMusic(GameConstants.TRYOUT_COURT_MUSIC);
        Singleton<GameAudioManager>.Instance.PlayAroundTheWorldAmbience();

        teamManager.setCorrectTeams();

        teamManager.initializeUserScriptsForPractice();
        teamManager.initializeAiScriptsForAroundTheWorld(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level);
        
        // References must be set before the camera coroutine starts, because its first pass reads
        // player1.
        initializeReferences();
        // Stopping everything first clears coroutines left from a previous run. Camera and bonus
        // coroutines are started by name so OnGameEnd can stop them by name.
        StopAllCoroutines();
        StartCoroutine("updateCameraTargetPosition");
        StartCoroutine(startGameOncePlayersAreInPosition());
		
    }

    public void setPlayer1InPosition(bool value)
    {
        player1InPosition = value;
    }

    public void setPlayer2InPosition(bool value)
    {
        player2InPosition = value;
    }


    IEnumerator startGameOncePlayersAreInPosition()
    {
        // The flag is reset before the move is requested, so a true left from a previous run
        // cannot skip the wait.
        player1InPosition = false;
		
        // The user is moved only when the avatar is PLAYER1, and the wait below ends only when
        // setPlayer1InPosition(true) is called.
        setPlayerStartPositions();
        teamManager.disableAiInput();
		
        while (!player1InPosition)
            yield return null;

        StartCoroutine("updateCameraTargetPosition");
		
        ScoreManager.Instance.clearScores();
        teamManager.enableUserInputWithJoystick();
        Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.gamePlayTimerListeners, this);
        Singleton<AllListeners>.Instance.gameStatusListeners.ForEach(x => x.OnGameStart());
        Singleton<AppStatusManager>.Instance.CurrentAppStatus = AppStatusManager.AppStatus.GamePlayStart;

        //Initializes the Game's start time. This game start time is used to check if the shot attempt occured with in the slot time.
        Singleton<ScoreManager>.Instance.scoreRuleManager.gamePlayStartTime = Time.time;
        
        // Starting by name with an argument is what lets StopCoroutine(nameof(...)) in OnGameEnd
        // stop it.
        StartCoroutine("checkBonusShotRuleRepeating", 1f);
        Singleton<UIManager>.Instance.gameUIManager.mZone.pMPanel.pauseMenu.SetActive(true);
    }

    private IEnumerator checkBonusShotRuleRepeating(float intervalTime)
    {
        while (true)
        {
            ScoreManager.Instance.scoreRuleManager.checkForAllShotRules();
            yield return new WaitForSeconds(intervalTime);
        }
    }

    private void initializeReferences()
    {
        player1 = teamManager.mZone.playersTeam1[0];
        transformControllerPlayer1 = player1.GetComponent<PlayerTransformController>();
        animatorControllerPlayer1 = player1.GetComponent<PlayerAnimatorController>();
        
        // OnGameQuit moves player1 back to this position.
        playerPosInitial = player1.transform.position;  //Just to Store Initial Position
		
        player2 = teamManager.mZone.playersTeam2[0];  //Setting rival inactive will help in removing uneccessary processing overhead. 
        // OnGameEnd reactivates the rival.
        player2.SetActive(false);
    }

    private void setPlayerStartPositions()
    {
        if (teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().mpPlayerId == MP_PlayerID.PLAYER1)
        {
            teamManager.moveUserToPosition(Vector3.zero + Vector3.forward * 10.5f,
                () => { setPlayer1InPosition(true); });
        }
    }


    private IEnumerator updateCameraTargetPosition()
    {
        Transform playerTransform;
        if (GameManager.Instance.getPlayerID() == MP_PlayerID.PLAYER1)
            playerTransform = player1.transform;
        else
            playerTransform = player2.transform;

        // Find returns null when there is no "CameraPositions" child, and GetChild throws on a
        // missing index, so the hierarchy must provide these children.
        Transform cameraPositionsParent = teamManager.mZone.playersTeam1[0].transform.Find("CameraPositions").GetChild(2); //user side adjustment
        cameraController.setUserTransform(playerTransform);
        cameraController.setLerpSpeed(10);
        while (true)
        {
            float playerDistanceFromHoop =
                Vector3.Distance(playerTransform.position, GameConstants.HOOP_POSITION);
            // Blend weight is distance/12 - 0.25, clamped to 0..1: 3 units from the hoop gives 0,
            // 9 gives 0.5, and 15 or more gives 1.
            float proportion = playerDistanceFromHoop * (1 / 12f) - 0.25f;
            proportion = Mathf.Clamp01(proportion);
            cameraController.setBlendVariables(cameraPositionsParent.GetChild(0), cameraPositionsParent.GetChild(2), proportion);
            cameraController.setBlendBool(true);
            yield return null;
        }
    }

    private void setAutoRunPlayer1()
    {
        animatorControllerPlayer1.autoRunWithAvoidance(positionControllerPlayer1.getCurrentPosition());
    }

    public override void onShootBall(GameObject shotBall, float normalizedShotForce, float normalizedShotAngle,
        MP_PlayerID mpPlayerId)
    {
        // Only the local player's own shots switch to the chase camera; audio below plays for
        // every shot.
        if (mpPlayerId == GameManager.Instance.getPlayerID())
            cameraController.startChaseCamera(shotBall.transform);

        if (mpPlayerId == MP_PlayerID.PLAYER1)
        {
        }

        Singleton<GameAudioManager>.Instance.onShootBall(shotBall.GetComponent<AudioSource>(), normalizedShotForce,
            normalizedShotAngle, mpPlayerId, true);
    }
 
    private void checkIfPlayerShouldMove()
    {
        if (positionControllerPlayer1.getMoveToNextPositionBool())
        {
            setAutoRunPlayer1();
            positionControllerPlayer1.setMoveToNextPositionBool(false);
        }
    }

    public void destroyAllShotBalls()
    {
        // Destroy takes effect at the end of the frame, so these objects still exist for the rest
        // of this one.
        var vClone = GameObject.FindGameObjectsWithTag("ShotBall");
        foreach (var go in vClone)
            Destroy(go);
    }
    
    public void OnGameStart()
    {
        
    }
    
    public void OnGameQuit()
    {
        OnGameEnd();
        // Position is restored after the teardown in OnGameEnd, and only if references were ever
        // set.
        if (player1 != null)
            player1.transform.position = playerPosInitial;
    }

    public void OnGameEnd()
    {
        
        // Name-based stops match the name-based starts in startChallenge and the start coroutine.
        StopCoroutine(nameof(checkBonusShotRuleRepeating));
        Singleton<EnvironmentManager>.Instance.vfxManager.mZone.backBoardVFXManager.destroyBackboardVFX();
        if(ScoreManager.Instance.scoreRuleManager != null)
        {
            ScoreManager.Instance.scoreRuleManager.resetTimerAfterPracticeMode();
        }
        destroyAllShotBalls();    
        StopCoroutine("updateCameraTargetPosition");
        cameraController.setBlendBool(false);
        player2.SetActive(true);

        Singleton<AllListeners>.Instance.Remove(Singleton<AllListeners>.Instance.gamePlayTimerListeners, this);
        Singleton<AllListeners>.Instance.Remove(Singleton<AllListeners>.Instance.gameStatusListeners, this);
        Singleton<AllListeners>.Instance.Remove(Singleton<AllListeners>.Instance.gameResultListeners, this);

        ChallengeManager.Instance.uiAvatarRuleManager.setAvatarMainMenu();

        GameManager.Instance.selectedChallenge = Challenge.UI;
        Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.practicePlayerInfo.hideStreakVfx();
    }

    public void OnUserWin(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
    {
    }

    public void OnUserLoose(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
    {
    }

    public bool OnUserDraw()
    {
        return false;
    }

    /// <summary>
    /// Timer expiry is passed to the base class's onGameFinish.
    /// </summary>
    public void OnTimerFinished()
    {
        onGameFinish();
    }

    public void OnUpdateTimer(string timeToDisplay, bool lowTimeAlert)
    {
    }
    
    public void displayVfx()
    {
        
    }
}
