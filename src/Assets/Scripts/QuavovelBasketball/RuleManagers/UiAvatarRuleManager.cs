/*
 * Stages the user avatar, the second (AI) avatar and the main camera for each menu screen: main
 * menu, avatar selection, stash, shop, locker mini-game, arena selection, find-rival and game end.
 * Zone changes come in through setAvatarAndCameraAttributes, which picks a per-screen setter from
 * the zone's runtime type name. Most setters call teamManager.initializeScriptsForUi first, then
 * move the avatars and give cameraController a target Transform with a lerp speed. The find-rival
 * sequence is a coroutine that waits on flags set from outside: newArenaLoaded, set by the
 * arena-change callback, and the public rivalFound and allowCameraDepthChange. Start caches the
 * camera controller and team manager that every setter uses.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.model;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.play.rule_managers;
using com.quavovel.bball.Shop;
using com.quavovel.bball.UI.HealthBar;
using com.quavovel.bball.util;
using com.quavovel.bball.zone;
using com.quavovel.util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Acts as a rule manager that ignores shots, since onListeningShoot is empty. As an IArena it gets
/// arena navigation callbacks, but only load completion does anything.
/// </summary>
public class UiAvatarRuleManager : BRuleManager, IArena
{
    /// <summary>
    /// Main-menu camera pose; the user avatar is also turned to face this point.
    /// </summary>
    public Transform cameraPositionTransform;
    public Transform uiAvatarPositionTransform;
    /// <summary>
    /// Parking spot for the second avatar on the main menu, avatar selection, stash, locker and
    /// shop screens.
    /// </summary>
    public Transform player2PositionTransformMainMenu;
    public Transform cameraPositionStash;
    public Transform avatarPositionStash;

    /// <summary>
    /// Camera poses for the stash: the jersey, shoe, short and ball poses are chosen by
    /// setCameraAsStashItems, the bag pose by setStashBag and the ball-detail pose by
    /// setStashBallDetails.
    /// </summary>
    public Transform cameraPositionStashJersey, cameraPositionStashShoe, cameraPositionStashShort, cameraPositionStashBall, cameraPositionStashBag, cameraPositionBallDetail;
    public Transform cameraPosition_GearsOutOfBags;
    public Transform cameraPositionShop;
    public Transform avatarPositionShop;

    public Transform cameraPositionLockerMiniGame;
    public Transform avatarPositionLockerMiniGame;

    public Transform cameraPositionFindRival;
    public Transform avatarPositionP1FindRival;
    public Transform avatarPositionP2FindRival;
    public Transform avatarPositionP2FindRivalReady;

    /// <summary>
    /// Indexed by the last played arena in setCameraAfterFindRival, with element 0 used as the
    /// fallback, so the array needs at least one entry.
    /// </summary>
    public Transform[] cameraPositionsFoundRival;

    public Transform cameraPositionGameEndLimbo;
    public Transform cameraPositionGameEnd;
    public Transform avatarPositionP1GameEnd;
    public Transform avatarPositionP2GameEnd;

    public Transform avatarPositionThreePCGameEnd;
    public Transform CameraPosAvatarSelectionScreen;
    public Transform AvatarPosAvatarSelectionScreen;
    TeamManager teamManager;
    GameObject uiAvatar;
    PlayerTransformController transformControllerUiAvatar;
    PlayerAnimatorController animatorControllerUiAvatar;
    PlayerTransformController transformControllerPlayer2;
    PlayerAnimatorController animatorControllerPlayer2;
    public CameraController cameraController;
    /// <summary>
    /// Base camera lerp speed that callers scale: stash 2x gives 6, find-rival 0.25x gives 0.75,
    /// after-rival 0.35x gives 1.05 and the game-end animation 0.5x gives 1.5.
    /// </summary>
    float cameraLerpSpeed = 3.0f;
    /// <summary>
    /// Cleared at the start of setAvatarFindRival and set only by onChangedArenaLoadingCompleted;
    /// the coroutine waits frame by frame until it turns true.
    /// </summary>
    bool newArenaLoaded = false;
    /// <summary>
    /// True only while setAvatarFindRival waits between the arena finishing loading and the rival
    /// being found.
    /// </summary>
    public bool hide3d = false;
	// Use this for initialization
	void Start ()
	{
	    // Camera.main must carry a CameraController; every positioning method below goes through
	    // this reference.
	    cameraController = Camera.main.GetComponent<CameraController>();
	    teamManager = BManager<ChallengeManager>.Instance.teamManager;
	    // The find-rival coroutine relies on this registration, because newArenaLoaded is set only
	    // from the onChangedArenaLoadingCompleted callback.
	    Singleton<AllListeners>.Instance.arenaChangeListener.Add(this);
	}

    public override void startChallenge()
    {
        setAvatarMainMenu();
    }

   public override void onListeningShoot(ShootInfo shootInfo)
    {
    }

    public void setUiAvatarPosition(Transform targetPositionTransform)
    {
        // Unlike most setters here, this one moves the user with moveUserToPosition rather than
        // moveUserToPositionUi.
        teamManager.initializeScriptsForUi();
        teamManager.moveUserToPosition(targetPositionTransform.position);
    }

    public void setUiAvatar(Transform avatarPosition, Transform cameraPosition)
    {
        setUiAvatarPosition(avatarPosition);
        cameraController.setCameraTargetPosition(cameraPosition);
    }

    public void setAvatarAndCameraAttributes(BZone obj)
    {
        // Zones are matched by exact type name, so a subclass of a listed zone matches none of the
        // branches and leaves everything unchanged, as does any unlisted zone. Stash3DZone and
        // StashZone share the stash setup, and ShopZone does nothing here.
        String currentZone = obj.GetType().Name;
        if (currentZone.Equals(typeof(Stash3DZone).Name) || currentZone.Equals(typeof(StashZone).Name))
        {
            setAvatarStash();
        }
        else if (currentZone.Equals(typeof(ShopZone).Name))
        {

        }
        else if (currentZone.Equals(typeof(FindTheRivalZone).Name))
        {
            // The new iterator overwrites the public SetAvatarFindRival field. StartCoroutine does
            // not stop an earlier run, so a run that is still waiting keeps going alongside the
            // new one.
            SetAvatarFindRival = setAvatarFindRival();
            StartCoroutine(SetAvatarFindRival);
        }
        else if (currentZone.Equals(typeof(GameEndZone).Name))
        {
            setAvatarGameEnd();
        }
        else if (currentZone.Equals(typeof(LockerMiniGameZone).Name))
        {
            setAvatarLockerMiniGame();
        }
        else if (currentZone.Equals(typeof(ArenaZone).Name))
        {

            // Returning to the arena zone restores the main-menu poses and then plays the home UI
            // animation.
            setAvatarMainMenu();
            UIManager.Instance.gameUIManager.setHomeAnim();
        }
    }

    public void playBgMusicAfterSomeTime()
    {
    }

    public void setAvatarMainMenu()
    {
        teamManager.initializeScriptsForUi();
        // The move request is followed by a direct write to the transform, so the avatar is at the
        // target at once.
        teamManager.moveUserToPositionUi(uiAvatarPositionTransform.position);
        teamManager.mZone.userAvatar.transform.position = uiAvatarPositionTransform.position;
        // Resetting the velocity parameters and turning off root motion stops animation from
        // moving the avatar away from the position just set.
        teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.resetVelocityParameters();
        teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().animator.applyRootMotion = false;
        teamManager.mZone.aiAvatar.transform.position = player2PositionTransformMainMenu.position;
        // LookAt may tilt the avatar toward a camera placed above or below it; the next line keeps
        // only the Y angle so the avatar faces the camera while standing upright.
        teamManager.mZone.userAvatar.transform.LookAt(cameraPositionTransform);
        teamManager.mZone.userAvatar.transform.rotation = Quaternion.Euler(0, teamManager.mZone.userAvatar.transform.rotation.eulerAngles.y, 0);
        // The controller gets its target, and the camera is then snapped to the same pose, so the
        // main menu appears without a visible camera glide.
        cameraController.setCameraTargetPosition(cameraPositionTransform, cameraLerpSpeed);
        Camera.main.transform.position = cameraPositionTransform.position;
        Camera.main.transform.rotation = cameraPositionTransform.rotation;
    }

    public void setAvatarReturnToArena()
    {
        // Both avatars get the back-to-UI trigger; no positions are changed here.
        teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setBackToUITrigger();
        teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setBackToUITrigger();
    }

    /// <summary>
    /// Follows the main-menu pattern but does not turn the avatar to face the camera, and places
    /// the AI through moveAiToPositionUi instead of writing its transform.
    /// </summary>
    public void setAvatarSelectionScreenPositions()
    {
        teamManager.initializeScriptsForUi();
        teamManager.moveUserToPositionUi(AvatarPosAvatarSelectionScreen.position);
        teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.resetVelocityParameters();
        teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().animator.applyRootMotion = false;
        teamManager.mZone.userAvatar.transform.position = AvatarPosAvatarSelectionScreen.position;
        teamManager.moveAiToPositionUi(player2PositionTransformMainMenu.position);
        cameraController.setCameraTargetPosition(CameraPosAvatarSelectionScreen, cameraLerpSpeed);
        Camera.main.transform.position = CameraPosAvatarSelectionScreen.position;
        Camera.main.transform.rotation = CameraPosAvatarSelectionScreen.rotation;
    }

    public void setAvatarStash()
    {
        teamManager.initializeScriptsForUi();
        teamManager.moveUserToPositionUi(avatarPositionStash.position);
        teamManager.moveAiToPositionUi(player2PositionTransformMainMenu.position);
        // Double the base speed, 6, so the stash camera arrives faster than on the other screens.
        cameraController.setCameraTargetPosition(cameraPositionStash, cameraLerpSpeed * 2f);
		Singleton<GameAudioManager>.Instance.playMainMenuMusic ();
    }
    public void setCameraTargetBag()
    {
        cameraController.setCameraTargetPosition(cameraPosition_GearsOutOfBags, cameraLerpSpeed);
    }
    
    public void setStashBag()
    {
        cameraController.setCameraTargetPosition(cameraPositionStashBag, cameraLerpSpeed);
    }
    public void setStashBallDetails()
    {
        cameraController.setCameraTargetPosition(cameraPositionBallDetail, cameraLerpSpeed);
    }
    public void setCameraAsStashItems(GearItemType item)
    {
        // Any GearItemType other than these four leaves the camera target unchanged.
        switch (item)
        {
		case GearItemType.BALLS:
			{
				cameraController.setCameraTargetPosition (cameraPositionStashBall, cameraLerpSpeed);
			}break;
		case GearItemType.JERSEY:
			{
				cameraController.setCameraTargetPosition (cameraPositionStashJersey, cameraLerpSpeed);
			}break;
		case GearItemType.SHOES:
			{
				cameraController.setCameraTargetPosition (cameraPositionStashShoe, cameraLerpSpeed);
			}break;
		case GearItemType.SHORTS:
			{
				cameraController.setCameraTargetPosition (cameraPositionStashShort, cameraLerpSpeed);
			}break;
        }

    }

    public void setAvatarLockerMiniGame()
    {
        teamManager.initializeScriptsForUi();
        teamManager.moveUserToPositionUi(avatarPositionLockerMiniGame.position);
        teamManager.moveAiToPositionUi(player2PositionTransformMainMenu.position);
        cameraController.setCameraTargetPosition(cameraPositionLockerMiniGame, cameraLerpSpeed);
		Singleton<GameAudioManager>.Instance.playMainMenuMusic ();
    }

    public void setAvatarShop()
    {
        teamManager.initializeScriptsForUi();
        // The user is snapped first and then given a non-UI move. The camera gets position and
        // rotation separately, with no lerp speed passed.
        teamManager.mZone.userAvatar.transform.position = avatarPositionShop.position;
        teamManager.moveUserToPosition(avatarPositionShop.position);
        teamManager.moveAiToPositionUi(player2PositionTransformMainMenu.position);
		Singleton<UIManager>.Instance.gameUIManager.setShopAnim ();
        cameraController.setCameraTargetPosition(cameraPositionShop.position);
        cameraController.setCameraRotation(cameraPositionShop.rotation);
		Singleton<GameAudioManager>.Instance.playMainMenuMusic ();
    }

    public void setAvatarArenaSelection()
    {
        // Repeats the setup at the start of setAvatarFindRival but does not wait for arena loading
        // or a rival. The slow 0.25x speed, 0.75, makes the camera drift to the find-rival pose.
        BManager<ChallengeManager>.Instance.setRuleManager(Challenge.UI);
        teamManager.initializeScriptsForUi();
        teamManager.initializeUserScriptsFindRival();
        teamManager.moveUserToPositionUi(avatarPositionP1FindRival.position);
        teamManager.moveAiToPositionUi(avatarPositionP2FindRival.position);
        // The stash is hidden by an animator trigger rather than by deactivating its object.
        Singleton<EnvironmentManager>.Instance.mZone.stash3D.sZone.stashAnimator.SetTrigger(HashId.hideTrigger);
        cameraController.setCameraTargetPosition(cameraPositionFindRival, cameraLerpSpeed*.25f);
		Singleton<GameAudioManager>.Instance.playMainMenuMusic ();
    }

    private void playFTRSearchSound()
    {
		// Called by name through Invoke in setAvatarFindRival, so renaming this method silently
		// stops the search sound.
		Singleton<GameAudioManager> .Instance.playFindRivalSFX(Resources.Load(GameConstants.FTRSEARCHING_Sound) as AudioClip);
    }

    private void TakeMainCameraFront(bool takeInFront)
    {
        // Any exception, such as a missing object in the long reference chains, is swallowed and
        // skips the rest of the branch.
        try
        {
            // The true branch raises the main camera to depth 2.5 and hides the hoop, the arena
            // scroll list, its button and the current environment. The coroutine lowers the depth
            // to 2 again at its end.
            if (takeInFront)
            {
                Camera.main.depth = 2.5f;
                Singleton<EnvironmentManager>.Instance.mZone.sharedHoopGameObject.SetActive(false);
                Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent<ArenaManager>().mZone.scrollRect.SetActive(false);
                Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent<ArenaManager>().mZone.Button.SetActive(false);
                Singleton<EnvironmentManager>.Instance.currentEnvObj.SetActive(false);
            }
            else
            {
                // The false branch shows the find-rival curtain and hides the hoop again.
                Singleton<EnvironmentManager>.Instance.mZone.sharedHoopGameObject.SetActive(false);
                Singleton<UIManager>.Instance.gameUIManager.findRivalManager.showCurtain();
                // The cancel button is turned on only for challenges other than practice and
                // tutorial.
                if (GameManager.Instance.selectedChallenge != Challenge.PRACTICE && GameManager.Instance.selectedChallenge != Challenge.TUTORIAL)
                {
                    Singleton<UIManager>.Instance.gameUIManager.findRivalManager.mzone.cancelButton.SetActive(true);
                    Singleton<UIManager>.Instance.gameUIManager.findRivalManager.mzone.cancelButton.GetComponentInChildren<UnityEngine.UI.Button>().enabled = true;
                }
            }
        }
        catch (Exception)
        {

        }
    }

    public IEnumerator SetAvatarFindRival;
    /// <summary>
    /// Gates the last step of setAvatarFindRival; it is reset to false at the start and must be set
    /// true by other code.
    /// </summary>
    public bool allowCameraDepthChange = false;

    public bool curtainIsReadyToRaise = false;
    public bool gameIsReadyToStart = false;
    /// <summary>
    /// Set by other code when a rival is found; setAvatarFindRival resets it to false and then
    /// waits on it.
    /// </summary>
    public bool rivalFound = false;

    /// <summary>
    /// Seconds the coroutine pauses after moving the rival to its ready pose, before it starts
    /// waiting for allowCameraDepthChange.
    /// </summary>
    public float waitTime;
    /// <summary>
    /// Runs in phases. It first sets up the versus poses and hides the environment behind the
    /// raised camera. It then waits for arena loading, shows the curtain, and waits for rivalFound.
    /// After moving the rival into its ready pose and pausing for waitTime, it waits for
    /// allowCameraDepthChange and finally restores the UI and HUD.
    /// </summary>
    public IEnumerator setAvatarFindRival(bool isTutorial = false)
    {
        // Flags are cleared first, so values left by an earlier run cannot let this run skip its
        // waits.
        allowCameraDepthChange = false;
        rivalFound = false;
        BManager<ChallengeManager>.Instance.setRuleManager(Challenge.UI);
        newArenaLoaded = false;
        teamManager.initializeScriptsForUi();
        teamManager.initializeUserScriptsFindRival();
        teamManager.moveUserToPositionUi(avatarPositionP1FindRival.position);
        teamManager.moveAiToPositionUi(avatarPositionP2FindRival.position);
        Singleton<EnvironmentManager>.Instance.mZone.stash3D.sZone.stashAnimator.SetTrigger(HashId.hideTrigger);
		Singleton<GameAudioManager>.Instance.playMainMenuMusic ();
        // Menu music has just been started; outside MARCH_TO_GLORY mode background music is
        // stopped again, leaving only the search sound queued half a second later.
        if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.MARCH_TO_GLORY)
        {
            Singleton<GameAudioManager>.Instance.stopBackgroundMusic();
        }
        Invoke("playFTRSearchSound",0.5f);
        //set hud Invisible

        Singleton<UIManager>.Instance.gameUIManager.hudManager.HUDVisibility(false);
        // Each Animator receives playerNumber 1 or 2 before its versus trigger is set; the rival's
        // pair is set again once the rival is found.
        BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent<Animator>().SetInteger("playerNumber", 1);
        BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setVersusTrigger();
        BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent<Animator>().SetInteger("playerNumber", 2);
        BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setVersusTrigger();
        Tutorial tut = BManager<GameManager>.Instance.tutorialType;
        Singleton<EnvironmentManager>.Instance.currentEnvObj.SetActive(false);
        // Puts the camera in front and hides the arena UI and the environment while the new arena
        // loads.
        TakeMainCameraFront(true);
       
        
            GameObject img = null;
            int lastSelectedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
            // Polls once per frame end; if onChangedArenaLoadingCompleted never fires, the
            // coroutine never gets past this point.
            while (!newArenaLoaded)
            {
                yield return new WaitForEndOfFrame();
            }
        
        // After loading, the curtain goes up and the camera heads to the find-rival pose at base
        // speed.
        TakeMainCameraFront(false);
        cameraController.setCameraTargetPosition(cameraPositionFindRival, cameraLerpSpeed * 1f);

        Singleton<EnvironmentManager>.Instance.currentEnvObj.SetActive(false);
        hide3d = true;

        // Same per-frame polling, now on rivalFound set from outside.
        while (!rivalFound)
        {
            yield return new WaitForEndOfFrame();
        }

        hide3d = false;
        if (img != null)
        {
            Resources.UnloadAsset(img.GetComponent<UnityEngine.UI.Image>().sprite);
            Destroy(img);
        }

        BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent<Animator>().SetInteger("playerNumber", 2);
        BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setVersusTrigger();
        // The rival steps from its waiting spot to the ready spot next to the user.
        teamManager.moveAiToPositionUi(avatarPositionP2FindRivalReady.position);
		yield return new WaitForSeconds(waitTime);

            // Yielding null checks the flag once per frame.
            while (!allowCameraDepthChange)
            {
                yield return null;
            }
            // Depth 2 undoes the 2.5 set by TakeMainCameraFront. The main UI, the hoop, overlay
            // canvas mode and the HUD with its "HUD" animation come back, and arena selection is
            // hidden.
            Camera.main.depth = 2f;
            Singleton<UIManager>.Instance.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.SetActive(false);
            Singleton<EnvironmentManager>.Instance.mZone.sharedHoopGameObject.SetActive(true);
            Singleton<UIManager>.Instance.MakeUICanvasOverlayMode(true);
            Singleton<UIManager>.Instance.gameUIManager.hudManager.HUDVisibility(true);
            Singleton<UIManager>.Instance.gameUIManager.hudManager.PlayHUDAnim("HUD");
    }

    public void setCameraAfterFindRival()
    {
        // Example: with three entries, LastPlayedArena 2 picks entry 2, while LastPlayedArena 5
        // keeps entry 0.
        Transform cameraPositionToSet = cameraPositionsFoundRival[0];

        int i_Current_Arena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        if (i_Current_Arena < cameraPositionsFoundRival.Length)
        {
            cameraPositionToSet = cameraPositionsFoundRival[i_Current_Arena];
        }
        cameraController.setCameraTargetPosition(cameraPositionToSet, cameraLerpSpeed * 0.35f);
    }

    public void setCameraGameEndLimbo()
    {

        // StopCoroutine with a string only stops coroutines that were started by the same string
        // name on the current rule manager; setCameraDrawResume restarts it the same way.
        BManager<ChallengeManager>.Instance.getRuleManager().StopCoroutine("updateCameraTargetPosition");
        cameraController.setCameraTargetPosition(cameraPositionGameEndLimbo, cameraLerpSpeed * 0.35f);
    }

    public void setCameraDrawResume()
    {
        BManager<ChallengeManager>.Instance.getRuleManager().StartCoroutine("updateCameraTargetPosition");
        // The camera follows a child in the player's hierarchy: "CameraPositions", then child 0
        // for a single-mode player 1 or child 1 otherwise, then that child's third child. Changing
        // those prefabs changes which pose is used.
        if (BManager<GameManager>.Instance.mode == GameMode.SINGLE && BManager<GameManager>.Instance.getPlayerID() == GameConstants.PLAYER_1_ID)
        {
            cameraController.setCameraTargetTransform(teamManager.mZone.playersTeam1[0].transform.Find("CameraPositions").GetChild(0).GetChild(2));
        }
        else
        {
            cameraController.setCameraTargetTransform(teamManager.mZone.playersTeam2[0].transform.Find("CameraPositions").GetChild(1).GetChild(2));
        }
        // Fixed speed of 10, independent of cameraLerpSpeed, so the draw-resume camera catches up
        // quickly.
        cameraController.setLerpSpeed(10);
    }
    public void setAvatarGameEnd()
    {
        teamManager.initializeScriptsForUi();
        teamManager.moveUserToPositionUi(avatarPositionP1GameEnd.position);
        teamManager.moveAiToPositionUi(avatarPositionP2GameEnd.position);
        cameraController.setCameraTargetPosition(cameraPositionGameEnd, cameraLerpSpeed);
		Singleton<GameAudioManager>.Instance.playMainMenuMusic ();
    }

    public void setAvatarGameEndWithCelebration()
    {
        bool userWon = false;
        bool isDraw = false;
        // Example: 12 to 9 sets userWon; 9 to 12 leaves it false; 10 to 10 only sets isDraw, so
        // userWon stays false and the user plays the disappointment animation.
        if (Singleton<ScoreManager>.Instance.scoreInfoUser.score > Singleton<ScoreManager>.Instance.scoreInfoRival.score)
        {
            userWon = true;
        }
        else if (Singleton<ScoreManager>.Instance.scoreInfoUser.score < Singleton<ScoreManager>.Instance.scoreInfoRival.score)
        {
            userWon = false;
        }
        else
        {
            isDraw = true;
        }

        // A recorded loss overrides a higher user score.
        if(Singleton<ScoreManager>.Instance.hasUserLost)
        {
            userWon = false;
        }

        StartCoroutine(startAvatarGameEndAnim(userWon));
    }

    public void setAvatarGameEndInThreePC()
    {
        StartCoroutine(startAvatarGameEndAnimInThreePC());
    }

    IEnumerator startAvatarGameEndAnim(bool userWon)
    {
        // Animator controllers are read before initializeScriptsForUi and used after one frame's
        // wait, so the celebration state is set once the UI scripts are in place.
        PlayerAnimatorController userAnimatorController = teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController;
        PlayerAnimatorController rivalAnimatorController = teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController;
        teamManager.initializeScriptsForUi();
        yield return new WaitForEndOfFrame();
        userAnimatorController.setInUiBoolForCelebration(true);
        rivalAnimatorController.setInUiBoolForCelebration(true);
        // Exactly one side celebrates and the other shows disappointment, chosen by userWon alone.
        if (userWon)
        {
            userAnimatorController.setCelebrationTrigger();
            rivalAnimatorController.setDisappointmentTrigger();
        }
        else
        {
            userAnimatorController.setDisappointmentTrigger();
            rivalAnimatorController.setCelebrationTrigger();
        }
        // Empty delegates satisfy the completion-callback overloads; the transforms are then
        // written directly and the camera is snapped with setInstantPosition, so the end pose
        // shows at once despite the 0.5x lerp speed.
        teamManager.moveUserToPositionUi(avatarPositionP1GameEnd.position, delegate () { });
        teamManager.moveAiToPositionUi(avatarPositionP2GameEnd.position, delegate () { });
        cameraController.setCameraTargetPosition(cameraPositionGameEnd, cameraLerpSpeed * 0.5f);
        Singleton<GameAudioManager>.Instance.playMainMenuMusic();
        teamManager.mZone.userAvatar.transform.position = avatarPositionP1GameEnd.position;
        teamManager.mZone.aiAvatar.transform.position = avatarPositionP2GameEnd.position;
        cameraController.setInstantPosition();
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Only the user animates here; the AI is still placed at its two-player game-end spot.
    /// </summary>
    IEnumerator startAvatarGameEndAnimInThreePC()
    {
        PlayerAnimatorController userAnimatorController = teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController;
        teamManager.initializeScriptsForUi();
        yield return new WaitForEndOfFrame();
        userAnimatorController.setInUiBoolForCelebration(true);
        userAnimatorController.setCelebrationTrigger();

        teamManager.moveUserToPositionUi(avatarPositionThreePCGameEnd.position, delegate () { });
        cameraController.setCameraTargetPosition(cameraPositionGameEnd, cameraLerpSpeed * 0.5f);
        Singleton<GameAudioManager>.Instance.playMainMenuMusic();
        teamManager.mZone.userAvatar.transform.position = avatarPositionThreePCGameEnd.position;
        teamManager.mZone.aiAvatar.transform.position = avatarPositionP2GameEnd.position;
        cameraController.setInstantPosition();
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Arena navigation callbacks required by IArena; these three have no effect here.
    /// </summary>
    public void onMoveLeft(int index)
    {
    }

    public void onMoveRight(int index)
    {
    }

    public void onArenaSelected(int index)
    {
    }

    public void onArenaChangedStarted()
    {
    }

    public void onChangedArenaLoadingCompleted()
    {
        // The only writer of newArenaLoaded, releasing the first wait in setAvatarFindRival.
        newArenaLoaded = true;
    }
}
