/*
 * Drives a player's Animator. Every frame it sets the distance to the hoop and, once a second, a
 * random integer. It exposes trigger setters for game-state changes: celebration, disappointment,
 * back to UI, versus and start game. These clear stale triggers and switch between the end-game
 * and gameplay lighting objects on the PlayerAvatarZone. The auto-run methods steer the character
 * with root motion: a coroutine turns the target's direction in local space into velocity
 * parameters every frame, then snaps to the target and calls back. Each auto-run entry stops every
 * coroutine on this component first, so only one movement coroutine runs at a time.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util.audio;
using System.Collections.Generic;


[RequireComponent(typeof(Animator))]
public class PlayerAnimatorController : BAnimatorController
{
    Animator animator;
    Vector3 hoopPosition;

    PlayerAvatarZone _mZone;
    /// <summary>
    /// Looked up lazily and cached. If the component is absent, every access calls GetComponent
    /// again.
    /// </summary>
    public PlayerAvatarZone mZone
    {
        get
        {
            if (_mZone == null)
            {
                _mZone = GetComponent<PlayerAvatarZone>();
            }
            return _mZone;
        }
    }

    /// <summary>
    /// Starts at 0, so the first random number is set once Time.time passes 1 second.
    /// </summary>
    float lastTimeRandomNumSet;

    /// <summary>
    /// Damping time in seconds for the velocity floats in setAnimatorMovementParameters.
    /// </summary>
    float dampTime = 0.33f;

    void Awake()
    {
        animator = GetComponent<Animator>();
        hoopPosition = GameConstants.HOOP_POSITION;
    }

    void Start()
    {

    }

    void Update()
    {
        setOffensePlayerAnimatorParameters();
    }

    public override void setShootTrigger()
    {
        animator.SetTrigger(HashId.shootTrigger);
    }

    void setOffensePlayerAnimatorParameters()
    {
        // Full 3D distance, so a height difference between player and hoop counts too.
        animator.SetFloat(HashId.distanceFromHoop, Vector3.Distance(this.transform.position, hoopPosition));
        if (Time.time - lastTimeRandomNumSet > 1)
        {
            lastTimeRandomNumSet = Time.time;
            // The integer overload of Random.Range excludes the upper bound, so the value is 0 to
            // 99.
            animator.SetInteger(HashId.randomNumber, Random.Range(0, 100));
        }
    }

    /// <summary>
    /// Called when every movement coroutine finishes and by stopAutoRun. It leaves the animator
    /// idle with auto-run off.
    /// </summary>
    public void resetVelocityParameters()
    {
        animator.SetBool(HashId.autoRunBool, false);
        animator.SetFloat(HashId.velocityXFloat, 0);
        animator.SetFloat(HashId.velocityZFloat, 0);
        animator.SetFloat(HashId.joystickTargetXFloat, 0.0f);
        animator.SetFloat(HashId.joystickTargetYFloat, 0.0f);
    }

    public void setPlayerNumberAnimatorParameter(int value)
    {
        animator.SetInteger(HashId.playerNumber, value);
    }
    public void setInUiBool(bool value)
    {
        animator.SetBool(HashId.inUiBool, value);
    }
    public void setInUiBoolForCelebration(bool value)
    {
        animator.SetBool(HashId.inUiBool, value);
    }

    /// <summary>
    /// Clears pending celebration, disappointment and back-to-UI triggers, so one set earlier
    /// cannot fire during a later state. If end lighting exists, gamePlayLighting is switched on
    /// with it.
    /// </summary>
    public void resetCelebrationTriggers()
    {
        if (mZone.gameEndLighting != null)
        {
            mZone.gameEndLighting.SetActive(false);
            mZone.gamePlayLighting.SetActive(true);
        }
        animator.ResetTrigger(HashId.celebrationTrigger);
        animator.ResetTrigger(HashId.disappointmentTrigger);
        animator.ResetTrigger(HashId.backToUITrigger);
    }

    public void resetStartGameTrigger()
    {
        animator.ResetTrigger(HashId.startGameTrigger);
    }

    public void setCelebrationTrigger()
    {
        // The reset must come first because it switches the lighting back to gameplay. Swapping
        // the order would leave gameplay lighting on during the celebration.
        resetCelebrationTriggers();
        if (mZone.gameEndLighting != null)
        {
            mZone.gameEndLighting.SetActive(true);
            mZone.gamePlayLighting.SetActive(false);
        }
        animator.SetTrigger(HashId.celebrationTrigger);
    }

    public void setCelebrationTutorialTrigger()
    {
        animator.SetTrigger(HashId.celebrationTutorialTrigger);
    }
    public void setDisappointmentTrigger()
    {
        resetCelebrationTriggers();
        animator.SetTrigger(HashId.disappointmentTrigger);
    }

    public void setBackToUITrigger()
    {
        resetCelebrationTriggers();
        // Clears a pending start so it cannot fire right after returning to the UI.
        resetStartGameTrigger();
        animator.SetTrigger(HashId.backToUITrigger);
    }

    public void setVersusTrigger()
    {
        resetCelebrationTriggers();
        resetStartGameTrigger();
        animator.SetTrigger(HashId.versusModeTrigger);
    }

    public void setStartGameTrigger()
    {
        if (mZone.gameEndLighting != null)
        {
            mZone.gameEndLighting.SetActive(false);
            mZone.gamePlayLighting.SetActive(true);
        }
        // Clears a pending versus trigger so the start transition is not overridden.
        animator.ResetTrigger(HashId.versusModeTrigger);
        animator.SetTrigger(HashId.startGameTrigger);
    }

    public void setStashAnimationTrigger()
    {

    }

    public override void setAnimatorMovementParameters(float x, float y)
    {
        // Clamped to ±6, the same top speed the auto-run coroutines use. Example: input (9, -2)
        // becomes (6, -2).
        x = Mathf.Clamp(x, -6, 6);
        y = Mathf.Clamp(y, -6, 6);
        // The velocity floats ease toward the value over dampTime, while the joystick targets
        // below get the clamped value at once.
        animator.SetFloat(HashId.velocityXFloat, x, dampTime, Time.deltaTime);
        animator.SetFloat(HashId.velocityZFloat, y, dampTime, Time.deltaTime);

        animator.SetFloat(HashId.joystickTargetXFloat, x);
        animator.SetFloat(HashId.joystickTargetYFloat, y);
    }

    /// <summary>
    /// A call with two arguments resolves to this overload and not the one below, because C#
    /// prefers the candidate that needs no default filled in.
    /// </summary>
    public void autoRun(Vector3 targetPosition, UnityAction onComplete)
    {
        animator.applyRootMotion = true;
        animator.SetFloat(HashId.joystickTargetXFloat, 0.0f);
        animator.SetFloat(HashId.joystickTargetYFloat, 0.0f);
        StopAllCoroutines();
        StartCoroutine(moveToPosition(targetPosition, onComplete));
    }

    public void autoRun(Vector3 targetPosition, UnityAction onComplete, bool setTargetPosition = true)
    {
        animator.applyRootMotion = true;
        animator.SetFloat(HashId.joystickTargetXFloat, 0.0f);
        animator.SetFloat(HashId.joystickTargetYFloat, 0.0f);
        StopAllCoroutines();
        // With setTargetPosition false, the character stays wherever root motion stopped it and is
        // not snapped.
        StartCoroutine(moveToPosition(targetPosition, onComplete, setTargetPosition));
    }

    /// <summary>
    /// Stopping the coroutines means the pending onComplete of an auto-run never runs.
    /// </summary>
    public void stopAutoRun()
    {
        animator.applyRootMotion = true;
        StopAllCoroutines();
        resetVelocityParameters();
    }

    /// <summary>
    /// The target is moved into local space, so x is sideways and z is forward, and the unit
    /// direction is scaled by 6. Speed is 6 in every branch, so there is no slowdown before the
    /// 0.17 stop distance. Example: a target 2 units straight ahead gives local (0, 0, 2),
    /// normalised to (0, 0, 1), so velocityZ is 6.
    /// </summary>
    IEnumerator moveToPosition(Vector3 targetPosition, UnityAction onComplete)
    {
        animator.applyRootMotion = true;
        float maxVelocityOfAnimation = 6;
        float slowDistance = 0.5f;
        float stopDistance = 0.17f;
        float speedFactorX = 0;
        float speedFactorZ = 0;
        float velocityX = 0f;
        float velocityZ = 0f;
        bool distanceIsGreaterThanStopDistance = true;
        animator.SetBool(HashId.autoRunBool, true);
        while (distanceIsGreaterThanStopDistance)
        {
            Vector3 directionToTargetPosition = targetPosition - transform.position;
            directionToTargetPosition = this.transform.InverseTransformDirection(directionToTargetPosition);
            float distance = directionToTargetPosition.magnitude;
            directionToTargetPosition.Normalize();

            if (distance < slowDistance)
            {
                speedFactorX = maxVelocityOfAnimation;
                speedFactorZ = maxVelocityOfAnimation;
                if (distance < stopDistance)
                {
                    distanceIsGreaterThanStopDistance = false;
                }
            }
            else if (distance < stopDistance)
            {
                distanceIsGreaterThanStopDistance = false;
            }
            else //continue at max velocity until within slowDistance
            {
                speedFactorX = maxVelocityOfAnimation;
                speedFactorZ = maxVelocityOfAnimation;
                if (distance < stopDistance)
                {
                    distanceIsGreaterThanStopDistance = false;
                }
            }

            velocityX = (directionToTargetPosition.x * speedFactorX);
            velocityZ = (directionToTargetPosition.z * speedFactorZ);

            animator.SetFloat(HashId.velocityXFloat, velocityX);
            animator.SetFloat(HashId.velocityZFloat, velocityZ);
            // On the frame the stop distance is reached, the velocities are still written once
            // before the loop exits.
            yield return null;
        }

        resetVelocityParameters();
        // Snaps to the exact target, removing whatever gap root motion left inside the stop
        // distance.
        this.transform.position = targetPosition;
        PlayerBotController botController = this.GetComponent<PlayerBotController>();
        // Bot actions, and for the local player input and power-meter drain, are re-enabled only
        // while the timer runs. These are the flags that moveToPositionWithAvoidance turns off.
        if (botController && Singleton<TimerController>.Instance.timerIsRunning)
        {
            botController.setActionAllowedBool(true);
        }
        if (mZone.mpPlayerId == (GameManager.Instance.getPlayerID()) && Singleton<TimerController>.Instance.timerIsRunning)
        {
            Singleton<UserInput>.Instance.setAllowUserInput(true);
            Singleton<UIManager>.Instance.gameUIManager.hudManager.setAllowPowerMeterDrain(true);
        }

        if (onComplete != null)
        {
            onComplete();
        }
    }

    /// <summary>
    /// Power-meter drain is switched off here for the local player. It comes back only through
    /// moveToPosition's arrival step, and only while the timer runs.
    /// </summary>
    public void autoRunWithAvoidance(Vector3 targetPosition)
    {
        animator.applyRootMotion = true;

        if (mZone.mpPlayerId == (GameManager.Instance.getPlayerID()))
        {
            Singleton<UIManager>.Instance.gameUIManager.hudManager.setAllowPowerMeterDrain(false);
        }

        StopAllCoroutines();
        StartCoroutine(moveToPositionWithAvoidance(targetPosition));
    }

    /// <summary>
    /// Locks bot actions and user input, then moves straight forward or backward for 0.3 s before
    /// handing off to autoRun. A negative dot product means the target lies behind, so the velocity
    /// is -6.
    /// </summary>
    IEnumerator moveToPositionWithAvoidance(Vector3 targetPosition)
    {
        animator.applyRootMotion = true;

        PlayerBotController botController = this.GetComponent<PlayerBotController>();
        if (botController)
        {
            botController.setActionAllowedBool(false);
        }
        if (mZone.mpPlayerId == (GameManager.Instance.getPlayerID()))
        {
            Singleton<UserInput>.Instance.setAllowUserInput(false);
        }

        Vector3 realForward = this.transform.TransformDirection(Vector3.forward);
        Vector3 toTarget = targetPosition - this.transform.position;
        float velocity = 0;
        if (Vector3.Dot(realForward, toTarget) < 0)
        {
            velocity = -6f;
        }
        else
        {
            velocity = 6f;
        }

        float endTime = Time.time + 0.3f;
        while (Time.time < endTime)
        {
            animator.SetFloat(HashId.velocityZFloat, velocity);
            yield return null;
        }
        // Resolves to the two-argument autoRun. Its StopAllCoroutines also ends this coroutine,
        // which is safe because this is the last statement.
        autoRun(targetPosition, null);
    }

    /// <summary>
    /// Inside 1 unit, speed scales with distance: 6 × distance / 1, so 0.5 units gives 3. Each
    /// frame the velocity moves 10 × deltaTime of the way toward that value, about 17% at 60 fps,
    /// and the loop stops under 0.05 units.
    /// </summary>
    IEnumerator moveToPosition(Vector3 targetPosition, UnityAction onComplete, bool setTargetPosition)
    {
        animator.applyRootMotion = true;

        float maxVelocityOfAnimation = 6;
        float slowDistance = 1f;
        float stopDistance = 0.05f;
        float speedFactorX = 0;
        float speedFactorZ = 0;
        float velocityX = 0f;
        float velocityZ = 0f;
        bool distanceIsGreaterThanStopDistance = true;
        animator.SetBool(HashId.autoRunBool, true);
        while (distanceIsGreaterThanStopDistance)
        {
            Vector3 directionToTargetPosition = targetPosition - transform.position;
            directionToTargetPosition = this.transform.InverseTransformDirection(directionToTargetPosition);
            float distance = directionToTargetPosition.magnitude;
            directionToTargetPosition.Normalize();
            if (distance < slowDistance)
            {
                speedFactorX = maxVelocityOfAnimation * distance / slowDistance;
                speedFactorZ = maxVelocityOfAnimation * distance / slowDistance;
                if (distance < stopDistance)
                {
                    distanceIsGreaterThanStopDistance = false;
                }
            }
            else
            {
                speedFactorX = maxVelocityOfAnimation;
                speedFactorZ = maxVelocityOfAnimation;
            }

            velocityX = Mathf.Lerp(velocityX, directionToTargetPosition.x * speedFactorX, 10 * Time.deltaTime);
            velocityZ = Mathf.Lerp(velocityZ, directionToTargetPosition.z * speedFactorZ, 10 * Time.deltaTime);

            animator.SetFloat(HashId.velocityXFloat, velocityX);
            animator.SetFloat(HashId.velocityZFloat, velocityZ);

            yield return null;
        }

        resetVelocityParameters();
        if (setTargetPosition)
        {
            this.transform.position = targetPosition;
        }

        // onComplete is called directly here, so callers of this overload must pass a non-null
        // one.
        onComplete();
    }

    /// <summary>
    /// Starts moveToPositionSuperSmooth, not moveToPositionSmooth.
    /// </summary>
    public void autoRunSmooth(Vector3 targetPosition, UnityAction onComplete)
    {
        animator.applyRootMotion = true;
        StopAllCoroutines();
        StartCoroutine(moveToPositionSuperSmooth(targetPosition, onComplete));
    }

    /// <summary>
    /// The same ramp as the three-argument moveToPosition, but with a tighter 0.005 stop distance
    /// and an unconditional snap.
    /// </summary>
    IEnumerator moveToPositionSmooth(Vector3 targetPosition, UnityAction onComplete)
    {
        animator.applyRootMotion = true;

        float maxVelocityOfAnimation = 6;
        float slowDistance = 1f;
        float stopDistance = 0.005f;
        float speedFactorX = 0;
        float speedFactorZ = 0;
        float velocityX = 0f;
        float velocityZ = 0f;
        bool distanceIsGreaterThanStopDistance = true;
        animator.SetBool(HashId.autoRunBool, true);
        while (distanceIsGreaterThanStopDistance)
        {
            Vector3 directionToTargetPosition = targetPosition - transform.position;
            directionToTargetPosition = this.transform.InverseTransformDirection(directionToTargetPosition);
            float distance = directionToTargetPosition.magnitude;
            directionToTargetPosition.Normalize();
            if (distance < slowDistance)
            {
                speedFactorX = maxVelocityOfAnimation * distance / slowDistance;
                speedFactorZ = maxVelocityOfAnimation * distance / slowDistance;
                if (distance < stopDistance)
                {
                    distanceIsGreaterThanStopDistance = false;
                }
            }
            else
            {
                speedFactorX = maxVelocityOfAnimation;
                speedFactorZ = maxVelocityOfAnimation;
            }

            velocityX = Mathf.Lerp(velocityX, directionToTargetPosition.x * speedFactorX, 10 * Time.deltaTime);
            velocityZ = Mathf.Lerp(velocityZ, directionToTargetPosition.z * speedFactorZ, 10 * Time.deltaTime);

            animator.SetFloat(HashId.velocityXFloat, velocityX);
            animator.SetFloat(HashId.velocityZFloat, velocityZ);

            yield return null;
        }

        resetVelocityParameters();
        this.transform.position = targetPosition;

        onComplete();
    }

    IEnumerator moveToPositionSuperSmooth(Vector3 targetPosition, UnityAction onComplete)
    {
        animator.applyRootMotion = true;

        float maxVelocityOfAnimation = 6;
        float slowDistance = 1f;
        float stopDistance = 0.15f;
        // P2 stops further out at 0.25 units, against 0.15 for others.
        if (mZone.mpPlayerId == MP_PlayerID.P2)
        {
            stopDistance = 0.25f;
        }
        float speedFactorX = 0;
        float speedFactorZ = 0;
        float velocityX = 0f;
        float velocityZ = 0f;
        bool distanceIsGreaterThanStopDistance = true;
        animator.SetBool(HashId.autoRunBool, true);
        while (distanceIsGreaterThanStopDistance)
        {
            Vector3 directionToTargetPosition = targetPosition - transform.position;
            directionToTargetPosition = this.transform.InverseTransformDirection(directionToTargetPosition);
            float distance = directionToTargetPosition.magnitude;
            directionToTargetPosition.Normalize();
            if (distance < slowDistance)
            {
                speedFactorX = maxVelocityOfAnimation * distance / slowDistance * 1f;
                speedFactorZ = maxVelocityOfAnimation * distance / slowDistance * 1f;
                if (distance < stopDistance)
                {
                    distanceIsGreaterThanStopDistance = false;
                }
            }
            else
            {
                speedFactorX = maxVelocityOfAnimation;
                speedFactorZ = maxVelocityOfAnimation;
            }

            velocityX = Mathf.Lerp(velocityX, directionToTargetPosition.x * speedFactorX, 10 * Time.deltaTime);
            velocityZ = Mathf.Lerp(velocityZ, directionToTargetPosition.z * speedFactorZ, 10 * Time.deltaTime);

            // The animator gets the unsmoothed target velocity, so this phase reacts at once to
            // the changing direction.
            animator.SetFloat(HashId.velocityXFloat, directionToTargetPosition.x * speedFactorX);
            animator.SetFloat(HashId.velocityZFloat, directionToTargetPosition.z * speedFactorZ);

            yield return null;
        }

        // Second phase: root motion is turned off, the velocity floats ease to 0 over 0.1 s, and
        // the position is lerped 5 × deltaTime of the gap per frame. Example: at 60 fps that is
        // about 8% per frame, so closing a 0.15 gap to under 0.001 takes about 58 frames, roughly
        // one second.
        distanceIsGreaterThanStopDistance = true;
        while (distanceIsGreaterThanStopDistance)
        {
            animator.applyRootMotion = false;
            animator.SetFloat(HashId.velocityXFloat, 0, 0.1f, Time.deltaTime);
            animator.SetFloat(HashId.velocityZFloat, 0, 0.1f, Time.deltaTime);
            Vector3 directionToTargetPosition = targetPosition - transform.position;
            float distance = directionToTargetPosition.magnitude;
            if (distance < 0.001f)
            {
                distanceIsGreaterThanStopDistance = false;
            }
            transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * 5f);
            yield return null;
        }

        resetVelocityParameters();
        this.transform.position = targetPosition;
        // Root motion is restored only after the final snap, so the snap is not fought by
        // animation movement.
        animator.applyRootMotion = true;
        onComplete();
    }
}
