/*
 * Runs the scripted tutorial intro and hands control to gameplay in two public steps.
 * startChallenge registers this object for result and status callbacks, resets scores and shot
 * balls, sets TUTORIAL mode, prepares teams with user input off, frames a fixed camera shot and
 * restarts the intro coroutine. That coroutine waits, moves the camera to player 1, walks the user
 * to the start spot, ramps camera smoothing and then opens the control selection pop-up.
 * startPlayerFirstShotSequence, called separately, registers the timer listener and marks gameplay
 * as started; timer expiry ends the game.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.play;
using com.quavovel.bball.physic;
using com.quavovel.bball.manager;
using com.quavovel.bball.api.manager;
using com.quavovel.bball.api.model;
using com.quavovel.bball.listener;
using com.quavovel.bball.scripts;
using com.quavovel.bball.controller;
using com.quavovel.bball.error;
using System.Collections.Generic;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;

public class TutorialRuleManager : BRuleManager, IGamePlayTimerController, IGameResultStatus, IGameStatus
{
    public enum VfxType
    {
        BANK_SHOT_OPEN,
        STREK
    };

    private TeamManager teamManager;

    private GameObject player1;
    private AroundTheWorldPositionController positionControllerPlayer1;
    private PlayerTransformController transformControllerPlayer1;
    private PlayerAnimatorController animatorControllerPlayer1;

    private GameObject player2;

    /// <summary>
    /// Makes the camera sound play at most once per instance; nothing shown resets it.
    /// </summary>
    private bool cameraSoundPlay = false;

    private CameraController cameraController;

    /// <summary>
    /// Set true by the moveUserToPosition callback once the user reaches the start spot.
    /// </summary>
    private bool player1InPosition = false;
    private bool player2InPosition = false;

    private int botLevel = 7;

	void Awake () 
    {
		
	}

    void Start()
    {
        // startChallenge relies on this and teamManager, so Start must have run before it.
        cameraController = Camera.main.GetComponent<CameraController>();

        teamManager = com.quavovel.bball.play.manager.BManager<ChallengeManager>.Instance.teamManager;
    }

    /// <summary>
    /// Called by name through Invoke 2.5 seconds after startChallenge, so renaming it breaks the
    /// delay.
    /// </summary>
    public void playBgMusicAfterSomeTime()
    {
        com.quavovel.util.Singleton<GameAudioManager>.Instance.playBackgroundMusic(GameConstants.FTUEARENA_BG_MUSIC);
        com.quavovel.util.Singleton<GameAudioManager>.Instance.mZone.ambienceBackgroundAudioSource2.volume = 0.54f;
        com.quavovel.util.Singleton<GameAudioManager>.Instance.crossFadeBackgroundMusic2(GameConstants.FTUE_AMBIENCE_CLIP);
    }

	public override void startChallenge () 
    {
        // The timer listener is added later, in startPlayerFirstShotSequence, so OnTimerFinished
        // is not wired up during the intro.
        com.quavovel.util.Singleton<AllListeners>.Instance.Add<IGameResultStatus>(com.quavovel.util.Singleton<AllListeners>.Instance.gameResultListeners, this);
        com.quavovel.util.Singleton<AllListeners>.Instance.Add<IGameStatus>(com.quavovel.util.Singleton<AllListeners>.Instance.gameStatusListeners, this);

        com.quavovel.util.Singleton<ScoreManager>.Instance.clearScores();
        destroyAllShotBalls();

        BManager<GameManager>.Instance.mode = GameMode.TUTORIAL;
        com.quavovel.util.Singleton<UIManager>.Instance.gameUIManager.hudManager.PlayHUDAnim("HUD");
        Invoke("playBgMusicAfterSomeTime", 2.5f);

        com.quavovel.util.Singleton<GameAudioManager>.Instance.PlayAroundTheWorldAmbience();

        // User input stays off through the scripted intro, and the AI scripts are set up with the
        // user's profile level.
        teamManager.setCorrectTeams();
        teamManager.initializeUserScriptsForTutorial();
        teamManager.initializeAiScriptsForAroundTheWorld(com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level);
        teamManager.disableUserInput();

        initializeReferences();
        cameraController.setCameraTargetPosition(new Vector3(0.029f, 8.135f, -8.538f));
        cameraController.setCameraRotation(Quaternion.Euler(39.429f, 0, 0));
        cameraController.setCameraFieldOfView(65);

        // Stops any earlier intro so two coroutines never drive the camera at once.
        StopAllCoroutines();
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

    private void playCameraSoundAfterSomeTime()
    {
        if (!cameraSoundPlay)
        {
            cameraSoundPlay = true;
            com.quavovel.util.Singleton<GameAudioManager>.Instance.playInGameVfxSound(Resources.Load(GameConstants.M2G_MOVE_2_NEXT_NODE) as AudioClip, 1f);
        }
    }

    IEnumerator startGameOncePlayersAreInPosition()
    {
        // Holds the fixed overview shot for three seconds before the camera moves.
        yield return new WaitForSeconds(3);

        // Needs player 1 to have a CameraPositions child whose first child has at least two
        // children, or Find or GetChild fails.
        cameraController.setCameraTargetPosition(teamManager.mZone.playersTeam1[0].transform.Find("CameraPositions").GetChild(0).GetChild(1), 0.5f);
        Invoke("playCameraSoundAfterSomeTime", 0.2f);

        player1InPosition = false;
        setPlayerStartPositions();

        teamManager.disableAiInput();

        yield return null;

        float totalTime = 2.0f;
        // Ramps the lerp speed from 0 toward 4.5 over two seconds; at elapsedTime 1.0 it is 1.0 *
        // 4.5 / 2 = 2.25.
        for (float endTime = Time.time + totalTime, elapsedTime = 0.0f; Time.time < endTime; elapsedTime += Time.deltaTime)
        {
            cameraController.setLerpSpeed(elapsedTime * 4.5f / totalTime);
            yield return null;
        }

        // Gameplay waits here until startPlayerFirstShotSequence is called.
        com.quavovel.util.Singleton<UIManager>.Instance.coachMsgsManager.mZone.controlSelectionPopUp.mObj.SetActive(true);
        com.quavovel.util.Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_PICK_SHOOTING_TECHNIQUE, false);

    }

    public void startPlayerFirstShotSequence()
    {
        // From now on, OnTimerFinished can end the game through onGameFinish.
        com.quavovel.util.Singleton<AllListeners>.Instance.Add<IGamePlayTimerController>(com.quavovel.util.Singleton<AllListeners>.Instance.gamePlayTimerListeners, this);

        // Every status listener gets OnGameStart, including this object, whose handler is empty.
        com.quavovel.util.Singleton<AllListeners>.Instance.gameStatusListeners.ForEach(x => x.OnGameStart());

        com.quavovel.util.Singleton<AppStatusManager>.Instance.CurrentAppStatus = AppStatusManager.AppStatus.GamePlayStart;
        // Score timing starts at this call, not at startChallenge.
        com.quavovel.util.Singleton<ScoreManager>.Instance.scoreRuleManager.gamePlayStartTime = Time.time;
    }

    private void initializeReferences()
    {
        player1 = teamManager.mZone.playersTeam1[0];
        transformControllerPlayer1 = player1.GetComponent<PlayerTransformController>();
        animatorControllerPlayer1 = player1.GetComponent<PlayerAnimatorController>();

        player2 = teamManager.mZone.playersTeam2[0];
    }

    private void setPlayerStartPositions()
    {
        // Only a player-1 avatar is moved to (0, 0, 4); otherwise player1InPosition stays false.
        if (teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().mpPlayerId == MP_PlayerID.PLAYER_1)
        {
            teamManager.moveUserToPosition(Vector3.zero + (Vector3.forward * 4), () => { setPlayer1InPosition(true); });
        }
    }

    private void setAutoRunPlayer1()
    {
        animatorControllerPlayer1.autoRunWithAvoidance(positionControllerPlayer1.getCurrentPosition());
    }

    public override void onShootBall(GameObject shotBall, float normalizedShotForce, float normalizedShotAngle, MP_PlayerID mpPlayerId)
    {
        // Only the local player's shots get the chase camera, but every shot gets its sound.
        if (mpPlayerId == com.quavovel.bball.play.manager.BManager<GameManager>.Instance.getPlayerID())
        {
            cameraController.startChaseCamera(shotBall.transform);
        }

        com.quavovel.util.Singleton<GameAudioManager>.Instance.onShootBall(shotBall.GetComponent<AudioSource>(), normalizedShotForce, normalizedShotAngle, mpPlayerId, true);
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
        // Only objects tagged ShotBall are found, and Destroy removes them at the end of the
        // frame.
        foreach (GameObject shootball in GameObject.FindGameObjectsWithTag("ShotBall"))
        {
            Object.Destroy(shootball);
        }
    }

    #region IGameResultStatus Region

    public void OnGameStart() { }

    public void OnGameQuit() { }

    /// <summary>
    /// Clears leftover shot balls when a game ends, as startChallenge does at setup.
    /// </summary>
    public void OnGameEnd()
    {
        destroyAllShotBalls();
    }
    #endregion

    #region IGameStatus Region
    public void OnUserWin(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
    {
    }

    public void OnUserLoose(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
    {

    }

    /// <summary>
    /// Reports no draw in every case.
    /// </summary>
    public bool OnUserDraw()
    {
        return false;
    }
    #endregion

    #region IGamePlayTimerController Region

    /// <summary>
    /// Timer expiry ends the game through the base class's onGameFinish.
    /// </summary>
    public void OnTimerFinished()
    {
        onGameFinish();
    }

    public void OnUpdateTimer(string timeToDisplay, bool lowTimeAlert)
    {
    }

    #endregion

    public void displayVfx()
    {
    }

}
