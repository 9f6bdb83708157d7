/*
 * Drives a bot or rival avatar through the same shot callbacks as the local player controller,
 * gated by setCurrentPlayer. Awake gathers the animator, shot calculator and transform controller
 * from the same GameObject. Shot start fires the shoot trigger and clears the rival's game-end
 * status. A finished shot is not computed here: its force and angle, or a received ShootInfo, are
 * queued on PlayerBotController.
 */
using UnityEngine;
using com.quavovel.bball.play.controller;
using com.quavovel.bball.util;
using com.quavovel.bball.api;

public class PlayerInputControllerAi : BAvatarInputController {

    private float pixelToInchFactor = 14f;
    private BAnimatorController playerAnimatorController;
    private PlayerShotCalculator playerShotCalculator;
    private PlayerTransformController playerTransformController;

    private bool isActivePlayer = false;


    void Awake() {
        // Fetched in Awake rather than Start, so the references exist before any other component's
        // Start can call in.
        playerAnimatorController = GetComponent<BAnimatorController>();
        playerShotCalculator = GetComponent<PlayerShotCalculator>();
        playerTransformController = GetComponent<PlayerTransformController>();
    }

    // Use this for initialization
    void Start() {
    }

    public override void setCurrentPlayer(bool value) {
        isActivePlayer = value;
    }

    // Update is called once per frame
    void Update() {
    }

    void OnEnable() {
    }

    void OnDisable() {
    }

    public override void onShootDetection(float force) {
    }

    public override void onShootDetectionStart() {
        if (isActivePlayer == false) {
            return;
        }
        playerAnimatorController.setShootTrigger();
        // Runs on every active shot start, after the animator trigger.
        GameEndWaitTimeManager.Instance.setGameEndStatusForPlayer(PlayerType.RIVAL, false);
    }

    public override void onShootDetectionFinish(float force, float angle) {
        if (isActivePlayer == false) {
            return;
        }

        // PlayerBotController is looked up on each call and must sit on this GameObject.
        GetComponent<PlayerBotController>().addActionToList(force, angle);
    }

    public void onShootDetectionFinish(float force, float angle, ShotOutcome shotOutcome) {
        if (isActivePlayer == false) {
            return;
        }

        playerShotCalculator.setPeakRotationalVelocity(force);
        playerShotCalculator.setPeakAcceleration(angle);
        playerShotCalculator.setShotOutcome(shotOutcome);
    }

    public override void onShootDetectionFinish(ShootInfo shootInfo)
    {
        if (isActivePlayer == false)
        {
            return;
        }

        GetComponent<PlayerBotController>().addMultiplayerActionToList(shootInfo);
        // The ShootInfo is queued first, then the action time is recorded.
        GetComponent<PlayerBotController>().addTimeOfAction();
    }


    public void joystickPosition(float x, float y) {
        // Unlike the player controller, no movement flag or swipe check gates this.
        playerAnimatorController.setAnimatorMovementParameters(x / Screen.dpi * pixelToInchFactor, y / Screen.dpi * pixelToInchFactor);
    }


    public void performShootAction(float positionX, float positionY, float force, float angle) {
        onShootDetectionStart();
        // Goes through the two-argument finish, so the shot is queued on the bot controller rather
        // than stored as peak values.
        onShootDetectionFinish(force, angle);
    }

    public override void performShootAction(float positionX, float positionY, float force, float angle, ShotOutcome shotOutcome) {
        onShootDetectionStart();
        onShootDetectionFinish(force, angle, shotOutcome);
    }

    public override void performShootAction(ShootInfo shootInfo) {
        onShootDetectionStart();
        playerShotCalculator.setShotOutcome(ShotOutcome.NORMAL);
        playerShotCalculator.calculateNormalizedShotAccuracy(-8f, 0f);
        playerShotCalculator.setShootInfo(shootInfo);
    }
}
