/*
 * Turns a shot gesture into a target point and flight time, then launches the ball.
 * createShootInfo runs calculateNormalizedShotAccuracy, setCurrentTarget,
 * modifyTargetPositionBasedOnAccuracy and getTimeToReachTarget in that order, each reading fields
 * the previous one wrote; the result is stored with setShootInfo and fired by shootBall().
 * shootBall spawns the user or rival prefab, depending on whether the avatar's mpPlayerId is the
 * local player's. It then applies ball texture and fire effects, sets the ball's velocity and
 * reports to the rule manager. Update recomputes the expected rotational velocity every frame, the
 * reference that NORMAL shots are scored against.
 */
using UnityEngine;
using System;
using com.quavovel.bball.ui;
using com.quavovel.bball.api;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.common;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.listener;
using com.quavovel.bball.debug;

public class PlayerShotCalculator : MonoBehaviour {

    private GameObject shotBallGameObject;
    public GameObject shotBallPrefab;
    public GameObject aiShotBallPrefab;
    public Transform startPositionTransform;
    public bool isGoldenBall = false;
    private ShootInfo mShootInfo;

    private Transform currentTarget;
    public Transform bankShotTarget;
    public Transform hoopShotTarget;
    /// <summary>
    /// Lateral multiplier for bank shots, written by setCurrentTarget: 0.5 or 0 on side bank shots
    /// depending on swipe input, 1 on central forceful ones; it is left unchanged when the hoop
    /// target is picked, where it is not read.
    /// </summary>
    private float bankShotAngleFactor;

    private float peakRotationalVelocity = 0f;
    private float peakAcceleration = 0f;

    /// <summary>
    /// Scaled and clamped value that drives the target offset and flight time; positive means long,
    /// negative short.
    /// </summary>
    private float normalizedShotForce;
    /// <summary>
    /// Value before difficulty scaling, read by setCurrentTarget; only NORMAL outcomes update it.
    /// </summary>
    private float originalShotForce;
    private float normalizedShotAngle;
    private float originalShotAngle;

    /// <summary>
    /// Any value other than NORMAL makes calculateNormalizedShotAccuracy ignore the input and use
    /// fixed offsets.
    /// </summary>
    private ShotOutcome shotOutcome = ShotOutcome.NORMAL;

    private float maximumShortDistance = -1f;
    private float maximumLongDistance = 1f;

    private float midpoint;
    private float range;

    public float difficultyModifierForce = 0.75f;
    public float difficultyModifierAngle = 0.5f;

    /// <summary>
    /// Kept nonpositive by setExpectedRotationalVelocity and rewritten every frame by Update.
    /// </summary>
    private float expectedRotationalVelocity = -8f;
    private float perfectForceFactor = 0.43f;
    /// <summary>
    /// These give midpoint -9 and range -9 - (-15) = 6 in the NORMAL formula.
    /// </summary>
    private float min = -3f;
    private float max = -15f;

    private float perfectTimeToReachHoop = 1.25f;
    /// <summary>
    /// Seconds of flight per unit of distance, before ballFlightTimeAdder is added.
    /// </summary>
    public float factor = 0.045f;
    public float ballFlightTimeAdder = 0.7f;

    private bool playerIsOnActiveFloorBonus = false;
	
	/// <summary>
	/// Copied onto the user's ball as floorBonusActive in shootBall(ShootInfo).
	/// </summary>
	public void setPlayerIsOnActiveFloorBonus(bool value) {
		playerIsOnActiveFloorBonus = value;
	}

    private PlayerAvatarZone _mZone;
    public PlayerAvatarZone mZone {
        get {
            if (_mZone == null) {
                _mZone = GetComponent<PlayerAvatarZone>();
            }
            return _mZone;
        }
    }

    void Start() {
        // Targets come from ChallengeManager at Start, replacing whatever the inspector held;
        // objects whose name contains "Ai" do not register with the HUD.
        hoopShotTarget = ChallengeManager.Instance.hoopShotTarget;
        bankShotTarget = ChallengeManager.Instance.bankShotTarget;
        if (gameObject.name.Contains("Ai") == false) {
            UIManager.Instance.gameUIManager.hudManager.playershotcal = this;
        }
    }

    void Update() {
        // Runs each frame so the expected velocity follows the avatar's distance to the hoop.
        calculateExpectedRotationalVelocity();
    }

    public void setPeakRotationalVelocity(float peakRotationalVelocity) {
        this.peakRotationalVelocity = peakRotationalVelocity;
    }

    public void setPeakAcceleration(float peakAcceleration) {
        this.peakAcceleration = peakAcceleration;
    }

    public void shootBall() {
        // Fires the ShootInfo stored by setShootInfo, so that must be called first.
        shootBall(mShootInfo);
    }

    /// <summary>
    /// Computes everything inline and spawns at startPositionTransform; unlike
    /// shootBall(ShootInfo), it does not hide the dribble ball or set the floor bonus.
    /// </summary>
    public void shootBall(float peakRotationalVelocity, float peakAcceleration) {
        calculateNormalizedShotAccuracy(peakRotationalVelocity, peakAcceleration);
        setCurrentTarget();
        Vector3 targetPosition = modifyTargetPositionBasedOnAccuracy(currentTarget.position);
        float timeToTarget = getTimeToReachTarget();

        shotBallGameObject = null;
        PlayerType playerType;
        // If the avatar's multiplayer id equals the local player's id the ball is the user's;
        // otherwise the rival prefab is used.
        if (mZone.mpPlayerId == GameManager.Instance.getPlayerID()) {
            playerType = PlayerType.USER;
            shotBallGameObject = (GameObject)Instantiate(shotBallPrefab, startPositionTransform.position, Quaternion.identity);
            shotBallGameObject.transform.SetParent(this.transform.parent);


            if (isGoldenBall)
                shotBallGameObject.GetComponent<MeshRenderer>().material.mainTexture = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.goldenBalltexture;
            else
                shotBallGameObject.GetComponent<MeshRenderer>().material.mainTexture = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.ballTexture;

            #region Express Express
            if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.THREE_POINTER_CHALLENGE)
            {
                shotBallGameObject.GetComponent<ShotBallZone>().shotBallVfxManager.setGoldenBallOnFire(isGoldenBall);
            }
            #endregion Express Express

            #region health Health
            // Fire effect applies when boost is on and the user's boost points reach the flame
            // threshold for the selected ball.
            if (ScoreManager.Instance.scoreInfoUser.boostPoint >= ScoreManager.Instance.getTotalPointsToFlame(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId, playerType) && ScoreManager.Instance.isBoostOn)
            {
                shotBallGameObject.GetComponent<ShotBallZone>().shotBallVfxManager.setBallOnFire();
            }
            #endregion health Health
        } else {
            playerType = PlayerType.RIVAL;
            shotBallGameObject = (GameObject)Instantiate(aiShotBallPrefab, startPositionTransform.position, Quaternion.identity);
            shotBallGameObject.transform.SetParent(this.transform.parent);

            #region Health Boosts
            if (ScoreManager.Instance.scoreInfoRival.boostPoint >= ScoreManager.Instance.getTotalPointsToFlame(RivalData.Instance.sbID, playerType) && ScoreManager.Instance.isRivalBoostOn)
            {
                shotBallGameObject.GetComponent<ShotBallZone>().shotBallVfxManager.setBallOnFire();
            }
            #endregion Health Boosts
        }


        if (shotBallGameObject) {
            shotBallGameObject.GetComponent<ShotBallController>().playerType = playerType;
            // The owner is set before launch, the ball gets a velocity that reaches targetPosition
            // in timeToTarget seconds, and the rule manager receives the normalized force and
            // angle.
            shotBallGameObject.GetComponent<ShotBallController>().setVelocityToTarget(targetPosition, timeToTarget);
            ChallengeManager.Instance.getRuleManager().onShootBall(shotBallGameObject, normalizedShotForce, normalizedShotAngle, mZone.mpPlayerId);
        }
    }



    public void shootBall(ShootInfo shootInfo) {

        float timeToTarget = shootInfo.timeToTarget;

        // A negative timeToTarget means none was supplied, so it is derived from distance; for
        // example 10 units gives 10 * 0.045 + 0.7 = 1.15 s with the default factor and adder.
        if (shootInfo.timeToTarget < 0)
        {
            timeToTarget = getPerfectTimeToReachTarget(shootInfo.targetPosition);
        }

        Vector3 targetPosition = shootInfo.targetPosition;
        Vector3 startPosition;
        // A zero start means unspecified. A supplied start more than 0.5 units from this avatar's
        // start transform is replaced by the local one, while one 0.3 units away is kept.
        if (shootInfo.startPosition == Vector3.zero)
        {
            startPosition = startPositionTransform.position;
        } else {
            if (Vector3.Distance(startPositionTransform.position, shootInfo.startPosition) > 0.5f)
            {
                startPosition = startPositionTransform.position;
            } else
            {
                startPosition = shootInfo.startPosition;
            }

        }

        GameObject shotBallGameObject = null;
        shotBallGameObject = null;
        PlayerType playerType;
        if (mZone.mpPlayerId == GameManager.Instance.getPlayerID())
        {
            playerType = PlayerType.USER;
            shotBallGameObject = (GameObject)Instantiate(shotBallPrefab, startPosition, Quaternion.identity);
            shotBallGameObject.transform.SetParent(this.transform.parent);

            ShotBallZone shotBallZone = shotBallGameObject.GetComponent<ShotBallZone>();

            // Each link of the profile chain is checked; the texture and the three-pointer golden
            // fire are applied only when the whole chain and the plain ball texture exist.
            DashboardInfo _DashboardInfo = DashboardManager.Instance.dashboardInfo;
            if (_DashboardInfo != null)
            {
                ProfileData _ProfileData = _DashboardInfo.UserProfileData;

                if (_ProfileData != null)
                {
                    userStatsData _userStatsData = _ProfileData.UserStats;
                    if (_userStatsData != null)
                    {
                        BallInfo _BallInfo = _userStatsData.UserBall;
                        if (_BallInfo != null)
                        {
                            Texture _ballTexture = _BallInfo.ballTexture;

                            if (_ballTexture != null)
                            {

                                if (isGoldenBall)
                                    shotBallGameObject.GetComponent<MeshRenderer>().material.mainTexture = _BallInfo.goldenBalltexture;
                                else
                                    shotBallGameObject.GetComponent<MeshRenderer>().material.mainTexture = _ballTexture;

                                 #region Express Express
                                if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.THREE_POINTER_CHALLENGE)
                                {
                                    shotBallGameObject.GetComponent<ShotBallZone>().shotBallVfxManager.setGoldenBallOnFire(isGoldenBall);
                                }
                                 #endregion Express Express
                            }
                        }
                    }
                }
            }

            #region health Health
            if (ScoreManager.Instance.scoreInfoUser.boostPoint >= ScoreManager.Instance.getTotalPointsToFlame(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId, playerType) && ScoreManager.Instance.isBoostOn)
            {
                shotBallZone.shotBallVfxManager.setBallOnFire();
            }
            #endregion health Health

            // Second fire trigger: the user's shotCount is exactly 2, the FTUE_MAKE_3_BASKETS pref
            // is 1, and the HUD streak meter's filled object is active.
            if (ScoreManager.Instance.scoreInfoUser.shotCount == 2 && PlayerPrefs.GetInt(PrefsConsts.FTUE_MAKE_3_BASKETS) == 1 && UIManager.Instance.gameUIManager.hudManager.hZone.playerInfo.streakMeterVFX.streakMeterFilled.gameObject.activeSelf)
            {
                shotBallZone.shotBallVfxManager.setBallOnFire();
            }
			// Set explicitly both ways so each new ball reflects the current floor bonus state.
			if (playerIsOnActiveFloorBonus) { 
				shotBallZone.floorBonusActive = true;
			} else {
				shotBallZone.floorBonusActive = false;
			}

        }
        else
        {
            playerType = PlayerType.RIVAL;
            shotBallGameObject = (GameObject)Instantiate(aiShotBallPrefab, startPosition, Quaternion.identity);
            shotBallGameObject.transform.SetParent(this.transform.parent);

            #region Health Boosts
            if (ScoreManager.Instance.scoreInfoRival.boostPoint >= ScoreManager.Instance.getTotalPointsToFlame(RivalData.Instance.sbID, playerType) && ScoreManager.Instance.isRivalBoostOn)
            {
                shotBallGameObject.GetComponent<ShotBallZone>().shotBallVfxManager.setBallOnFire();
            }
            #endregion Health Boosts
        }


        if (shotBallGameObject) {
            shotBallGameObject.GetComponent<ShotBallController>().playerType = playerType;
            shotBallGameObject.GetComponent<ShotBallController>().setVelocityToTarget(targetPosition, timeToTarget);
            // Force and angle here are whatever the last calculateNormalizedShotAccuracy call
            // left, not values taken from shootInfo.
            ChallengeManager.Instance.getRuleManager().onShootBall(shotBallGameObject, normalizedShotForce, normalizedShotAngle, mZone.mpPlayerId);

            PlayerAvatarZone playerAvatarZone = GetComponent<PlayerAvatarZone>();


            if(playerAvatarZone)  //if we were able to get our avatar zone, use it's DribbleBall object to hide the dribble ball
            {
                // Flight time plus the time the chase camera holds
                playerAvatarZone.ballDribble.hideDribbleBall(timeToTarget + GameManager.Instance.chaseCameraHoldTime);
            }
        }
    }

    public void setShootInfo(ShootInfo shootInfo) {
        mShootInfo = shootInfo;
    }

    public ShootInfo createShootInfo(float force, float angle) {
        // Order matters here. The first call sets originalShotForce and originalShotAngle, which
        // target selection reads. Target selection then sets currentTarget and
        // bankShotAngleFactor, which the offset and flight time use.
        calculateNormalizedShotAccuracy(force, angle);
        setCurrentTarget();
        Vector3 targetPosition = modifyTargetPositionBasedOnAccuracy(currentTarget.position);
        float timeToTarget = getTimeToReachTarget();

        return new ShootInfo(targetPosition, timeToTarget);
    }

    public Vector3 setCurrentTarget() {
        // The bank target is chosen on a side of the court when the angle points the same way,
        // e.g. x 0.6 with angle 0.3. It is also chosen within 0.5 of centre when force exceeds
        // 0.225, e.g. x 0.2 with force 0.3, with factor 1. Otherwise the hoop target is used.
        if ((transform.position.x > 0.4f && originalShotAngle > 0.2f) || (transform.position.x < -0.4f && originalShotAngle < -0.2f)) {
            currentTarget = bankShotTarget;
            if (Singleton<UserInput>.Instance.getEnableSwipeGestureBool()) {
                bankShotAngleFactor = 0.5f;
            } else {
                bankShotAngleFactor = 0f;
            }
        } else {
            if (Mathf.Abs(transform.position.x) <= 0.5f && originalShotForce > 0.225f) {
                currentTarget = bankShotTarget;
                bankShotAngleFactor = 1f;
            } else {
                currentTarget = hoopShotTarget;
            }
        }

        return currentTarget.position;
    }

    /// <summary>
    /// Depends on currentTarget, so setCurrentTarget must have run first.
    /// </summary>
    private float getTimeToReachTarget() {
        float maximumTimeAdder = 0.2f;
        float minimumTimeSubtractor = -0.1f;
        float timeAdder = 0f;
        float absoluteForce = Mathf.Abs(normalizedShotForce);

        // Calculate the estimated time to reach the front of the hoop
        calculatePerfectTimeToReachHoop();

        // Long shots (positive force) arrive up to 0.1 s sooner and short shots up to 0.2 s later:
        // force 0.5 gives -0.05 and -0.5 gives +0.1. NORMAL's ±0.75 clamp keeps the adder within
        // -0.075 to +0.15, so this clamp binds only for forced outcomes of ±1.
        if (normalizedShotForce > 0f) {
            timeAdder = absoluteForce * minimumTimeSubtractor;
        } else {
            timeAdder = absoluteForce * maximumTimeAdder;
        }
        timeAdder = Mathf.Clamp(timeAdder, minimumTimeSubtractor, maximumTimeAdder);

        // Return the final time to reach the target based on an estimated time adjustment from the player's shot accuracy
        return perfectTimeToReachHoop + timeAdder;
    }

    // Calculate the estimated time for the ball to reach the front of the hoop
    private void calculatePerfectTimeToReachHoop() {
        // Scaled by GameManager's shotTimeMultiplier; for example distance 10, factor 0.045 and
        // multiplier 1 give 1.15 s.
        perfectTimeToReachHoop = Vector3.Distance(startPositionTransform.position, currentTarget.position) * factor * GameManager.Instance.shotTimeMultiplier+ ballFlightTimeAdder;
    }

    private float getPerfectTimeToReachTarget(Vector3 targetPosition) {
        // Same formula without shotTimeMultiplier, measured to the given point instead of
        // currentTarget.
        return Vector3.Distance(startPositionTransform.position, targetPosition) * factor + ballFlightTimeAdder;
    }

    private Vector3 modifyTargetPositionBasedOnAccuracy(Vector3 targetPosition) {
        // Offsets use the avatar's forward and right axes. Bank shots move force * 4 forward and
        // angle * bankShotAngleFactor sideways. Hoop shots scale both by 1.5, so force 0.75 and
        // angle -0.4 shift the target 1.125 forward and 0.6 left.
        if (currentTarget == bankShotTarget) {
            float forceModifierFactor = ((normalizedShotForce * 1) * 4);    //check rotational velocity factor for controlling how far you can move the ball forward/back
            targetPosition += transform.forward * forceModifierFactor;      //moves positive forward from calculated target -> we should get min dist when we make a shot with highest velocity
            targetPosition += transform.right * normalizedShotAngle * bankShotAngleFactor;  //moves position left/right based on angle shooting. We should get min/max dist when we enter greater velocity
        } else {
            float forceModifierFactor = ((normalizedShotForce * 1) * 1.5f);   //factor for front back motion -> for back we get max dist, forward we get min
            targetPosition += transform.forward * forceModifierFactor;          // moves ball position forawrd or backward '
            targetPosition += transform.right * normalizedShotAngle * 1.5f;     //moves left/right based on angle
        }

        return targetPosition;
    }

    
    
    public void calculateNormalizedShotAccuracy(float peakRotationalVelocity, float peakAcceleration) {
        switch (shotOutcome) {
            // Forced outcomes leave originalShotForce and originalShotAngle untouched, so target
            // selection reuses the previous values; setShotOutcomeTutorial zeroes them first.
            case ShotOutcome.SUCCESS:
                normalizedShotForce = 0;
                normalizedShotAngle = 0;
                break;
            case ShotOutcome.MISS_LEFT:
                normalizedShotForce = 0;
                normalizedShotAngle = -1;
                break;
            case ShotOutcome.MISS_RIGHT:
                normalizedShotForce = 0;
                normalizedShotAngle = 1;
                break;
            case ShotOutcome.MISS_LONG:
                normalizedShotForce = 1;
                normalizedShotAngle = 0;
                break;
            case ShotOutcome.MISS_SHORT:
                normalizedShotForce = -1;
                normalizedShotAngle = 0;
                break;
            case ShotOutcome.NORMAL:
            default:
                midpoint = (max + min) / 2;
                range = midpoint - max;
                
                // Faster spin (a more negative peak) reads as long. For example, expected -9.4 and
                // peak -12.4 give 3 / 6 = 0.5; times 0.75 this is 0.375, and times 1.25 with swipe
                // it is 0.469.
                normalizedShotForce = (expectedRotationalVelocity - peakRotationalVelocity) / range;
                originalShotForce = normalizedShotForce;
                // The angle input is used as-is, then halved by the default angle modifier.
                normalizedShotAngle = peakAcceleration;
                originalShotAngle = peakAcceleration;
                
                normalizedShotForce *= difficultyModifierForce;
                normalizedShotAngle *= difficultyModifierAngle;
                
                // Swipe input boosts force by 1.25 and the angle by a tiered factor.
                if (Singleton<UserInput>.Instance.getEnableSwipeGestureBool()) {
                    normalizedShotForce *= 1.25f;
                    
                    if (difficultyModifierAngle > 0.7f) {
                        normalizedShotAngle *= 1.75f;
                    } else if (normalizedShotAngle > 0.65f) {
                        normalizedShotAngle *= 1.50f;
                    } else if (normalizedShotAngle > 0.6f) {
                        normalizedShotAngle *= 1.25f;
                    } else {
                        normalizedShotAngle *= 1f;
                    }
                }

                // These clamps bound the target offset; for example, force 0.75 on a bank shot
                // moves the target 3 units.
                normalizedShotForce = Mathf.Clamp(normalizedShotForce, -0.75f, 0.75f);
                normalizedShotAngle = Mathf.Clamp(normalizedShotAngle, -0.4f, 0.4f);
                break;
        }
    }

    public void calculateExpectedRotationalVelocity() {
        // Calculate distance
        float distanceFromHoop = Vector3.Distance(transform.position, hoopShotTarget.position);
        
        // Calculate perfect rotational velocity
        float newExpectedRotationalVelocity = (perfectForceFactor * distanceFromHoop) + 4.5f;
        // The expected magnitude is 0.43 * distance + 4.5, cut by 0.9 without swipe, then stored
        // as negative; distance 10 gives -8.8 with swipe and -7.92 without.
        if (Singleton<UserInput>.Instance.getEnableSwipeGestureBool() == false) {
            newExpectedRotationalVelocity *= 0.9f;
        }
        setExpectedRotationalVelocity(newExpectedRotationalVelocity);

        // Only the local player's calculator notifies shot listeners, and it does so every frame.
        if (mZone.mpPlayerId == GameManager.Instance.getPlayerID()) {
            foreach (ShotListener eachObject in Singleton<AllListeners>.Instance.shotListener) {
                eachObject.expectedRotationalVelocityCalculated(expectedRotationalVelocity);
            }
        }
    }

    private void setExpectedRotationalVelocity(float expectedRotationalVelocity) {
        // Negated to match the sign of the measured peak velocity.
        if (expectedRotationalVelocity > 0) {
            expectedRotationalVelocity *= -1;
        }
        this.expectedRotationalVelocity = expectedRotationalVelocity;
    }

    public float getExpectedRotationalVelocity() {
        return expectedRotationalVelocity;
    }

    public void setShotOutcome(ShotOutcome shotOutcome) {
        this.shotOutcome = shotOutcome;
    }

    public void setShotOutcomeTutorial(ShotOutcome shotOutcome) {
        // Zeroed originals make setCurrentTarget pick the hoop target, since a zero angle fails
        // the side test and zero force fails the 0.225 test.
        this.shotOutcome = shotOutcome;
        this.originalShotForce = 0;
        this.originalShotAngle = 0;
        // NOTE: When doing single player FTUE's, we use the default peak velocity. But in multiplayer we need to create the shootInfo.
        ShootInfo shootInfo = this.createShootInfo(-8,0);
        // The ShootInfo is built immediately with -8 and 0; for forced outcomes those inputs are
        // ignored.
        this.setShootInfo(shootInfo);
    }
}
