/*
 * Feeds the local player's gesture and key input into movement and shooting. OnEnable adds the
 * component to the GestureController and KeyController listener lists, and OnDisable removes it.
 * Each shot callback returns early unless setCurrentPlayer(true) was called. A shot starts by
 * notifying the rule manager and firing the animator's shoot trigger. On finish,
 * PlayerShotCalculator builds a ShootInfo, which is stored in the calculator for a later
 * parameterless shootBall() and handed to the rule manager.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.play.controller;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;
using com.quavovel.bball.listener;
using com.quavovel.util;

public class PlayerInputController : BAvatarInputController {

    /// <summary>
    /// Joystick pixels are divided by Screen.dpi to get inches and then scaled by this; for example
    /// 160 px at 320 dpi gives 0.5 * 14 = 7.
    /// </summary>
    private float pixelToInchFactor = 14f;
    private BAnimatorController playerAnimatorController;
    private PlayerShotCalculator playerShotCalculator;

    private bool isActivePlayer = false;
    private float nextAllowedShotTime = 0f;

    private PlayerAvatarZone _mZone;
    /// <summary>
    /// Looks up the PlayerAvatarZone on first access and caches it.
    /// </summary>
    public PlayerAvatarZone mZone {
        get {
            if (_mZone == null) {
                _mZone = GetComponent<PlayerAvatarZone>();
            }
            return _mZone;
        }
    }

    private bool enableMovement = true;

    void Awake() {
    }

    // Use this for initialization
    void Start() {
        // Both references come from the zone and stay null until Start runs, so shot or joystick
        // callbacks arriving earlier would fail.
        playerAnimatorController = mZone.playerAnimatorController;
        playerShotCalculator = mZone.playerShotCalculator;
    }

    public override void setCurrentPlayer(bool value) {
        isActivePlayer = value;
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Calls shotStarted on each shot listener, waits two seconds of scaled time, then calls
    /// shotEnded on each listener in the list at that moment.
    /// </summary>
    IEnumerator sendShotDetectionEvents(float peakRotation, float angle) {
        foreach (ShotListener eachObject in Singleton<AllListeners>.Instance.shotListener) {
            eachObject.shotStarted(peakRotation, angle);
        }

        yield return new WaitForSeconds(2f);

        foreach (ShotListener eachObject in Singleton<AllListeners>.Instance.shotListener) {
            eachObject.shotEnded();
        }
    }

    void OnEnable() {
        GestureController.Instance.inputListeners.Add(this);
        KeyController.Instance.inputListeners.Add(this);
    }

    void OnDisable() {
        GestureController.Instance.inputListeners.Remove(this);
        KeyController.Instance.inputListeners.Remove(this);
    }

    public override void onShootDetection(float force) {
    }

    public override void onShootDetectionStart() {
        if (isActivePlayer == false) {
            return;
        }

        ChallengeManager.Instance.getRuleManager().onShootDetectionStart();

        playerAnimatorController.setShootTrigger();
    }

    public override void onShootDetectionFinish(float force, float angle) {
        if (isActivePlayer == false) {
            return;
        }

        // Resets any forced outcome left by a scripted or tutorial shot, so createShootInfo
        // derives accuracy from the measured force and angle.
        playerShotCalculator.setShotOutcome(ShotOutcome.NORMAL);

        ShootInfo shootInfo = playerShotCalculator.createShootInfo(force, angle);
        playerShotCalculator.setShootInfo(shootInfo);

        ChallengeManager.Instance.getRuleManager().onShootDetectionFinish(shootInfo);
    }

    public void onShootDetectionFinish(float force, float angle, ShotOutcome shotOutcome) {
        if (isActivePlayer == false) {
            return;
        }

        ChallengeManager.Instance.getRuleManager().onShootDetectionFinish(force, angle);
        // Scripted shot: the raw values go into the peak fields and the forced outcome decides
        // accuracy; no ShootInfo is built here.
        playerShotCalculator.setPeakRotationalVelocity(force);
        playerShotCalculator.setPeakAcceleration(angle);
        playerShotCalculator.setShotOutcome(shotOutcome);
    }

    public override void performShootAction(float positionX, float positionY, float force, float angle, ShotOutcome shotOutcome) {
        onShootDetectionStart();
        onShootDetectionFinish(force, angle, shotOutcome);
    }

    /// <summary>
    /// The normalized force and angle that onShootBall later reads are recomputed from -8 and 0
    /// here. With the calculator's range of 6, the force is (expected + 8) / 6 before scaling.
    /// </summary>
    public override void performShootAction(ShootInfo shootInfo) {
        onShootDetectionStart();

        playerShotCalculator.setShotOutcome(ShotOutcome.NORMAL);
        playerShotCalculator.calculateNormalizedShotAccuracy(-8f, 0f);
        playerShotCalculator.setShootInfo(shootInfo);
    }

    public override void joystickPosition(float x, float y) {
        if (enableMovement && Singleton<UserInput>.Instance.getEnableSwipeGestureBool() == false) {
            // Movement is dropped while disabled or while swipe gestures are on.
            playerAnimatorController.setAnimatorMovementParameters(x / Screen.dpi * pixelToInchFactor, y / Screen.dpi * pixelToInchFactor);
        }
    }

    public void setEnableMovement(bool value) {
        enableMovement = value;
    }
}
