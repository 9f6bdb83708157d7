/*
 * Moves the camera it is attached to. While following is on, LateUpdate eases it each frame toward
 * one target transform, or toward a point blended between two targets plus an offset taken from
 * the user's animated velocity. Methods that place the camera directly turn following off. Shot
 * coroutines also turn following off while they steer the camera (chase the ball, hold, then
 * return) and turn it back on when they finish. Each public entry point that starts a movement
 * first stops running coroutines, so only one sequence drives the camera at a time. Field of view
 * is written to Camera.main, taken from a FieldOfView component on the target or from the
 * GameConstants default.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.util;
using com.quavovel.bball.manager;

[RequireComponent(typeof(Camera))]
public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Primary follow target and second blend target; blendProportion 0 means all first, 1 means
    /// all second.
    /// </summary>
    private Transform cameraTargetTransform, cameraTargetTransform2;
    private Vector3 hoopPosition = com.quavovel.bball.util.GameConstants.HOOP_POSITION;

    /// <summary>
    /// Weight handed to Lerp; Unity's Vector3.Lerp and Quaternion.Lerp clamp it to 0..1.
    /// </summary>
    private float blendProportion;
    /// <summary>
    /// followTarget gates all LateUpdate movement; blendTargets picks blended mode when both
    /// targets are set.
    /// </summary>
    private bool followTarget, blendTargets;
    
    //LINEAR LERP
    private float locationSmoothSpeed = 10.0f;
    /// <summary>
    /// Per-second rates turned into a per-frame Lerp fraction by Time.deltaTime: at 10 and 60 fps
    /// each frame closes about a sixth of the remaining gap, so the approach slows as it nears the
    /// target.
    /// </summary>
    private float rotationSmoothSpeed = 10.0f;
    
    //CHASE CAM
    Vector3 previousVelocity = Vector3.zero;
    /// <summary>
    /// Length of the first phase of the no-ball chase, during which the camera damps toward the
    /// spot near the hoop.
    /// </summary>
    float timeToTargetPosition = 1.85f;
    float timeToReturnToPlayer = 0.8f;
    /// <summary>
    /// SmoothDamp smoothing time for that phase.
    /// </summary>
    float dampTime = 0.5f;
    /// <summary>
    /// Chase spot sits this far above the hoop.
    /// </summary>
    float heightOffset = 1.25f;
    /// <summary>
    /// Degrees of pitch added to the follow target's own pitch while chasing.
    /// </summary>
    float angleOffset = 30f;
    float angleSpeed = 1f;
    /// <summary>
    /// Horizontal distance from the hoop, toward the player, of the chase spot.
    /// </summary>
    float chaseCamTargetDistanceFromHoop = 2f;
    /// <summary>
    /// SmoothDamp velocity state shared by the coroutines; each resets it to zero before a damped
    /// move so speed left from an earlier sequence does not carry over.
    /// </summary>
    Vector3 unusedVelocityRef  = new Vector3();
    /// <summary>
    /// Per-second rate for trailing the ball.
    /// </summary>
    float lerppositionspeed = 5f;
    float lerpTime = 1.3f;
    /// <summary>
    /// How far behind the ball, along the camera-to-hoop direction, the trailing point sits.
    /// </summary>
    float lerpDistance = 1.5f;
    float distanceFromHoopThreshold = 1f;
    /// <summary>
    /// Extra downward pitch while trailing the ball, on top of angleOffset.
    /// </summary>
    float angleDown = 5f;

    float postAngleSpeed = 1.0f;
    float trackTime = 2f;
    

    /// <summary>
    /// Animated user whose velocity feeds getOffset; while null the offset is zero.
    /// </summary>
    private Transform userTransform;
    
    /// <summary>
    /// Set false when waitForBallThenReturnToPlayer starts and true when it ends, so other code can
    /// poll for the end of that wait.
    /// </summary>
    public bool ballReachedHoop;
   
   
    /// <summary>
    /// LateUpdate runs after every Update, so target positions already reflect this frame's
    /// movement. Blended mode needs both targets and blendTargets; otherwise single-target mode
    /// runs if the first target exists.
    /// </summary>
    void LateUpdate()
    {
        if (followTarget && cameraTargetTransform != null && cameraTargetTransform2 != null && blendTargets)
        {
            lerpToTargetPositionBlend(cameraTargetTransform, cameraTargetTransform2, blendProportion);
        }
        else if (followTarget && cameraTargetTransform != null)
        {
            lerpToTargetPosition();
        }
    }

    /// <summary>
    /// Sets the field of view at once, with the default used when the target has no FieldOfView
    /// component.
    /// </summary>
    void applyFOV(Transform t)
    {
        if (t.GetComponent<FieldOfView>() != null)
        {
            Camera.main.fieldOfView = t.GetComponent<FieldOfView>().FOV;
        }
        else
        {
            Camera.main.fieldOfView = com.quavovel.bball.util.GameConstants.defaultFOV;
        }
    }

    /// <summary>
    /// Factor Time.deltaTime * 0.01 is about 0.00017 at 60 fps, and this runs once per
    /// setCameraTargetTransform call, not every frame, so one call barely moves the field of view.
    /// </summary>
    void applyFOVSmooth(Transform t)
    {
        if (t.GetComponent<FieldOfView>() != null)
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, t.GetComponent<FieldOfView>().FOV, Time.deltaTime * 0.01f);
        }
        else
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, com.quavovel.bball.util.GameConstants.defaultFOV, Time.deltaTime * 0.01f);
        }
    }

    /// <summary>
    /// Both targets need a FieldOfView; if either lacks one the default is used instead of mixing.
    /// </summary>
    void applyBlendedFOV(Transform t1, Transform t2, float proportion)
    {
        if (t1.GetComponent<FieldOfView>() != null && t2.GetComponent<FieldOfView>() != null)
        {
            float newFOV = Mathf.Lerp(t1.GetComponent<FieldOfView>().FOV, t2.GetComponent<FieldOfView>().FOV, proportion);
            Camera.main.fieldOfView = newFOV;
        }
        else
        {
            Camera.main.fieldOfView = com.quavovel.bball.util.GameConstants.defaultFOV;
        }
    }

    /// <summary>
    /// Overridden again by the one-argument setCameraTargetPosition, which resets both rates to 10.
    /// </summary>
    public void setLerpSpeed(float value)
    {
        locationSmoothSpeed = value;
        rotationSmoothSpeed = value;
    }

    /// <summary>
    /// Single-target follow changes position and rotation only; field of view is set once when the
    /// target is assigned.
    /// </summary>
    void lerpToTargetPosition()
    {
        transform.position = Vector3.Lerp(transform.position, cameraTargetTransform.position, (locationSmoothSpeed) * Time.deltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, cameraTargetTransform.rotation, rotationSmoothSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Lerp clamps its fraction, so the factor 2 puts the position straight on the target, while
    /// rotation moves halfway.
    /// </summary>
    public void setTargetPosition()
    {
        transform.position = Vector3.Lerp(transform.position, cameraTargetTransform.position, 2f);
        transform.rotation = Quaternion.Lerp(transform.rotation, cameraTargetTransform.rotation, .5f);
    }

    /// <summary>
    /// Only stores values; blending takes effect once setBlendBool(true) and following are on. t1
    /// also becomes the target of single-target mode.
    /// </summary>
    public void setBlendVariables(Transform t1, Transform t2, float proportion)
    {
        cameraTargetTransform = t1;
        cameraTargetTransform2 = t2;
        blendProportion = proportion;
    }

    public void setBlendBool(bool value)
    {
        blendTargets = value;
    }

    /// <summary>
    /// Blend point = lerp of the two positions plus getOffset, then eased at the same rates as
    /// single mode; field of view is set outright each frame, not eased.
    /// </summary>
    void lerpToTargetPositionBlend(Transform t1, Transform t2, float proportion)
    {
        Vector3 blendedPosition = Vector3.Lerp(t1.position, t2.position, proportion) + getOffset();
        Quaternion blendedRotation = Quaternion.Lerp(t1.rotation, t2.rotation, proportion);
        transform.position = Vector3.Lerp(transform.position, blendedPosition, (locationSmoothSpeed) * Time.deltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, blendedRotation, rotationSmoothSpeed * Time.deltaTime);
        applyBlendedFOV(t1, t2, proportion);
    }
   
    /// <summary>
    /// Stopping coroutines first keeps a running chase from overwriting the camera after this call;
    /// speeds reset to 10.
    /// </summary>
    public void setCameraTargetPosition(Transform cameraTargetPositionTransform)
    {
        StopAllCoroutines();
        cameraTargetTransform = cameraTargetPositionTransform;
        applyFOV(cameraTargetPositionTransform);
        setFollowTargetBool(true);
        locationSmoothSpeed = 10.0f;
        rotationSmoothSpeed = 10.0f;
    }

    /// <summary>
    /// Same as the one-argument form but with a caller-chosen rate for both position and rotation.
    /// </summary>
    public void setCameraTargetPosition(Transform cameraTargetPositionTransform, float lerpSpeed)
    {
        StopAllCoroutines();
        applyFOV(cameraTargetPositionTransform);
        cameraTargetTransform = cameraTargetPositionTransform;
        setFollowTargetBool(true);
        locationSmoothSpeed = lerpSpeed;
        rotationSmoothSpeed = lerpSpeed;
    }

    /// <summary>
    /// Teleports and turns following off, so LateUpdate leaves the camera here; the stored target
    /// transform is kept.
    /// </summary>
    public void setCameraTargetPosition(Vector3 targetPosition)
    {
        StopAllCoroutines();
        transform.position = targetPosition;
        setFollowTargetBool(false);
    }

    /// <summary>
    /// Swaps the target without stopping coroutines or changing the follow flag.
    /// </summary>
    public void setCameraTargetTransform(Transform cameraTargetPositionTransform)
    {
        cameraTargetTransform = cameraTargetPositionTransform;
        if (followTarget)
            applyFOVSmooth(cameraTargetPositionTransform);
    }

    public void setCameraRotation(Quaternion rotation)
    {
        transform.rotation = rotation;
    }

    public void setCameraFieldOfView(float fieldOfView)
    {
        Camera.main.fieldOfView = fieldOfView;
    }

    public void setFollowTargetBool(bool value)
    { 
        
        followTarget = value;
    }

    /// <summary>
    /// Snaps position and rotation to the target; does nothing while no target is set.
    /// </summary>
    public void setInstantPosition()
    {
        if (cameraTargetTransform != null)
        {
            transform.position = cameraTargetTransform.position;
            transform.rotation = cameraTargetTransform.rotation;
        }
    }
    
    public void setUserTransform(Transform transform)
    {
        userTransform = transform;
    }

    /// <summary>
    /// Takes the user's Animator velocity in the user's local axes, blends it with last call's
    /// value, scales it, drops the vertical part and maps it out through the camera's axes.
    /// Example: local velocity (-2, 0, 4) two calls running gives x = -2 * 0.2 = -0.4 and z = 4 *
    /// 0.1 = 0.4, so the offset is (-0.4, 0, 0.4) along the camera's axes.
    /// </summary>
    private Vector3 getOffset() 
    {
        if (userTransform == null)
            return Vector3.zero;
        // Get the velocity in the user's local space
        Vector3 LocalVelocity = userTransform.InverseTransformVector(userTransform.GetComponent<Animator>().velocity);

        // Lerp to account for framerate independence
        Vector3 smoothedLocalVelocity = Vector3.Lerp(LocalVelocity, previousVelocity, Time.deltaTime);
        // Updated on every call, and getBlendedPosition also calls this method, so extra calls in
        // one frame shift this history.
        previousVelocity = LocalVelocity;

        float negativeXCoef = 0.1f;
        float zCoef = 0.1f;

        // Movement toward local negative x is scaled twice as strongly as movement the other way.
        if (LocalVelocity.x < 0)
            negativeXCoef = 0.2f;
        else
            negativeXCoef = 0.1f;

        // Scale the velocity, then convert it into world space
        smoothedLocalVelocity.z = smoothedLocalVelocity.z * zCoef;
        smoothedLocalVelocity.x = smoothedLocalVelocity.x * negativeXCoef;
        smoothedLocalVelocity.y=0;
        

        return transform.TransformVector(smoothedLocalVelocity);
    }

 
    /// <summary>
    /// Chase without a ball: fly near the hoop, then return to the target.
    /// </summary>
    public void startChaseCamera()
    {
        StopAllCoroutines();
        StartCoroutine(followBallThenReturnToPlayer());
    }

    public void startChaseCamera(Transform shotBall)
    {
        StopAllCoroutines();
        StartCoroutine(followBallThenReturnToPlayer(shotBall));
    }

    /// <summary>
    /// Waits out the ball's flight without moving the camera, then re-enables shooting.
    /// </summary>
    public void waitForBallToReachHoop(Transform shotBall)
    {
        StopAllCoroutines();
        StartCoroutine(waitForBallThenReturnToPlayer(shotBall));
    }

    /// <summary>
    /// Needs cameraTargetTransform set. Phase one damps to a spot near the hoop on the player's
    /// side; phase two returns to the target (or blend point) over 0.25 s.
    /// </summary>
    IEnumerator followBallThenReturnToPlayer()
    {
        followTarget = false;
        unusedVelocityRef = Vector3.zero;
        // Example: with the target 6 m from the hoop horizontally, the flattened unit direction
        // times 2 plus 1.25 up puts the spot 2 m from the hoop toward the player, 1.25 m above it.
        Vector3 directionFromHoopToPlayer = cameraTargetTransform.position - hoopPosition;
        directionFromHoopToPlayer.y = 0; // Flatten the vector onto the xz plane
        directionFromHoopToPlayer.Normalize();
        Vector3 targetPosition = hoopPosition + directionFromHoopToPlayer * (chaseCamTargetDistanceFromHoop) + Vector3.up * heightOffset;
        float endTime = Time.time + timeToTargetPosition;
        while (Time.time < endTime)
        {
            transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref unusedVelocityRef, dampTime, float.MaxValue, Time.deltaTime);

            //camera rotation
            Quaternion lookAtHoop = Quaternion.LookRotation(hoopPosition - transform.position);
            // Keeps only the yaw of the look-at; pitch is the target's pitch plus angleOffset and
            // roll is zero.
            lookAtHoop = Quaternion.Euler(cameraTargetTransform.rotation.eulerAngles.x + angleOffset, lookAtHoop.eulerAngles.y, 0);
            transform.rotation = Quaternion.Lerp(transform.rotation, lookAtHoop, angleSpeed * Time.deltaTime);
            yield return null;
        }
        float totalTime = 1f;
        totalTime = .25f;
        float canTakeShotTime = Singleton<TimerController>.Instance.getRemainingTime() - totalTime;
        float elapsedTime = 0;
        float startTime = Time.time;
        endTime = Time.time + totalTime;
        if (blendTargets)
        {
            float targetFieldOfView = getBlendedFieldOfView();
            while (Time.time < endTime)
            {
                elapsedTime += Time.deltaTime;
                // The fraction elapsed / 0.25 rises toward 1 over the phase, so the camera closes
                // on the moving blend point by the end.
                transform.position = Vector3.Lerp(transform.localPosition, getBlendedPosition(cameraTargetTransform, cameraTargetTransform2, blendProportion), elapsedTime/totalTime);
                transform.rotation = Quaternion.Lerp(transform.localRotation, getBlendedRotation(cameraTargetTransform, cameraTargetTransform2, blendProportion), elapsedTime / totalTime);
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, getBlendedFieldOfView(), elapsedTime / totalTime);
                yield return null;
            }
        }
        else
        {
            while (Time.time < endTime)
            {
                elapsedTime += Time.deltaTime;
                transform.position = Vector3.Lerp(transform.localPosition, cameraTargetTransform.position, elapsedTime / totalTime);
                transform.rotation = Quaternion.Lerp(transform.localRotation, cameraTargetTransform.rotation, elapsedTime / totalTime);
                yield return null;
            }
        }

        // Hands control back to LateUpdate.
        followTarget = true;
    }

    IEnumerator followBallThenReturnToPlayer(Transform shotBall)
    {
        // Without a ball this defers to the no-ball chase and ends.
        if (shotBall == null || Vector3.Distance(shotBall.position, hoopPosition) < 0)
        {
            StartCoroutine(followBallThenReturnToPlayer());
            yield break;
        }
        followTarget = false;

        // The ball must carry a ShotBallController; its flight time bounds the trailing loop.
        float ballTimeToReachHoop = shotBall.GetComponent<ShotBallController>().timeToReachHoop;
        float totalTime = Time.time + lerpTime;
        float distanceFromHoop = Vector3.Distance(shotBall.position, hoopPosition);
        float elapsedTime = 0f;
        float originalElapsedTime = .7f;
        // The distance term is multiplied by zero, so this is always -0.2: the trailing point sits
        // 0.2 below the ball.
        float lerpUpDistance = 0 * distanceFromHoop - .2f;
        Vector3 previousPosition = transform.position;
        Vector3 velocity = Vector3.zero;
        // Trails the ball on physics steps until it is destroyed, its flight time passes, or it
        // crosses z = 17.3.
        while (shotBall != null && elapsedTime < ballTimeToReachHoop && shotBall.position.z < 17.3f)
        {
            yield return new WaitForFixedUpdate();
            if(shotBall == null)
                break;
            distanceFromHoop = Vector3.Distance(shotBall.position, hoopPosition);
            Vector3 directionToHoop = (hoopPosition - transform.position).normalized;
            
           
            // Aim point is lerpDistance behind the ball on the camera-to-hoop line, eased at
            // lerppositionspeed per second.
            transform.position = Vector3.Lerp(transform.position, shotBall.position + directionToHoop * -lerpDistance + Vector3.up * lerpUpDistance, (lerppositionspeed) * Time.deltaTime);

            Quaternion lookAtHoop = Quaternion.LookRotation(hoopPosition - transform.position);
            lookAtHoop = Quaternion.Euler(cameraTargetTransform.rotation.eulerAngles.x + angleOffset + angleDown, lookAtHoop.eulerAngles.y, 0);
            transform.rotation = Quaternion.Lerp(transform.rotation, lookAtHoop, angleSpeed * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            originalElapsedTime += Time.deltaTime;

            // Camera speed per fixed step, kept for the glide that follows.
            velocity = (transform.position - previousPosition) / Time.fixedDeltaTime;
            previousPosition = transform.position;
        }

        unusedVelocityRef = Vector3.zero;

        Vector3 directionFromHoopToPlayer = cameraTargetTransform.position - hoopPosition;
        directionFromHoopToPlayer.y = 0; // Flatten the vector onto the xz plane
        directionFromHoopToPlayer.Normalize();
        Vector3 targetPosition = hoopPosition + directionFromHoopToPlayer * (chaseCamTargetDistanceFromHoop) + Vector3.up * heightOffset;
        float timeToTravelToPlayerCam = 2.3f - elapsedTime;
        float endTime = Time.time + timeToTravelToPlayerCam;

        // Hold length comes from GameManager.
        endTime = Time.time + GameManager.Instance.chaseCameraHoldTime;

        float chaseCamTime = GameManager.Instance.chaseCameraHoldTime;
        elapsedTime = 0;


        // Glide: velocity shrinks by 0.8 each frame, e.g. 5 m/s then 4 then 3.2, so the camera
        // coasts to a stop.
        while (Time.time < endTime)
        {
            transform.position = transform.position + velocity * Time.deltaTime;
            velocity *= 0.8f;
            if (shotBall != null)
            {
                float newAngleSpeed = postAngleSpeed * (1 - Mathf.Clamp01(elapsedTime / trackTime));
                Quaternion followShotBall = Quaternion.LookRotation(shotBall.position - transform.position);
            }
            elapsedTime += Time.deltaTime;
            originalElapsedTime += Time.deltaTime;
            yield return null;
        }

        // Return phase lasts 0.25 s.
        totalTime = .25f;
        elapsedTime = 0;
        float startTime = Time.time;
        endTime = Time.time + totalTime;

        Vector3 originalPositon = transform.localPosition;
        Quaternion originalRotation = transform.rotation;
        if (blendTargets)
        {
            float targetFieldOfView = getBlendedFieldOfView();
            bool isDrained = false;
            while (Time.time < endTime)
            {
                // The power meter drains once, after 0.22 s of the return.
                if (!isDrained && elapsedTime > 0.22f)
                {
                    isDrained = true;
                    UIManager.Instance.gameUIManager.hudManager.drainPowerMeter();
                }
                elapsedTime += Time.deltaTime;
                // Smoothing time 0.25 / 3 is about 0.083 s, so position settles quickly.
                transform.position = Vector3.SmoothDamp(transform.position, getBlendedPosition(cameraTargetTransform, cameraTargetTransform2, blendProportion), ref unusedVelocityRef, totalTime/3.0f, float.MaxValue, Time.deltaTime);
                // First half: rotation goes from the pose at the start of the return with fraction
                // elapsed * 12, reaching the target near 0.083 s once Lerp clamps; second half
                // eases at 8 per second.
                if ((elapsedTime / totalTime) < 0.5f)
                    transform.rotation = Quaternion.Lerp(originalRotation, getBlendedRotation(cameraTargetTransform, cameraTargetTransform2, blendProportion), (elapsedTime * 3.0f) / totalTime);
                else
                    transform.rotation = Quaternion.Lerp(transform.localRotation, getBlendedRotation(cameraTargetTransform, cameraTargetTransform2, blendProportion), 8 * Time.deltaTime);
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, getBlendedFieldOfView(), (elapsedTime) / totalTime);
                yield return null;
            }
        }
        else
        {
            bool isDrained = false;
            while (Time.time < endTime)
            {
                if (!isDrained && elapsedTime > 0.22f)
                {
                    isDrained = true;
                    UIManager.Instance.gameUIManager.hudManager.drainPowerMeter();
                }
                elapsedTime += Time.deltaTime;
                transform.position = Vector3.SmoothDamp(transform.position, cameraTargetTransform.position, ref unusedVelocityRef, totalTime/3.0f, float.MaxValue, Time.deltaTime);
                if ((elapsedTime / totalTime) < 0.5f)
                    transform.rotation = Quaternion.Lerp(originalRotation, cameraTargetTransform.rotation, (elapsedTime * 3.0f) / totalTime);
                else
                    transform.rotation = Quaternion.Lerp(transform.localRotation, cameraTargetTransform.rotation, 8 * Time.deltaTime);
                yield return null;
            }
        }
        // Shooting and following resume only after the return completes.
        UserInput.Instance.canShoot = true;
        followTarget = true;
    }


    /// <summary>
    /// Leaves the camera still; waits out the flight, then 0.25 s with the power meter drain, then
    /// sets the flags.
    /// </summary>
    IEnumerator waitForBallThenReturnToPlayer(Transform shotBall)
    {
        followTarget = false;
        ballReachedHoop = false;
        
        float ballTimeToReachHoop = shotBall.GetComponent<ShotBallController>().timeToReachHoop;

        float elapsedTime = 0f;
        // Same exit tests as the trailing loop, but with a z limit of 18.
        while (shotBall != null && elapsedTime < ballTimeToReachHoop && shotBall.position.z < 18f)
        {
            yield return new WaitForFixedUpdate();
            if (shotBall == null)
                break;
            elapsedTime += Time.deltaTime;
        }

        unusedVelocityRef = Vector3.zero;

        float timeToTravelToPlayerCam = 2.3f - elapsedTime;
        float endTime = Time.time + timeToTravelToPlayerCam;

        float chaseCamTime = GameManager.Instance.chaseCameraHoldTime;

        float totalTime = .25f;
        endTime = Time.time + totalTime;

        elapsedTime = 0;
        bool isDrained = false;

        while (Time.time < endTime)
        {
            if (!isDrained && elapsedTime > 0.22f)
            {
                isDrained = true;
                UIManager.Instance.gameUIManager.hudManager.drainPowerMeter();
            }
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        UserInput.Instance.canShoot = true;
        ballReachedHoop = true;
        followTarget = true;
    }

    /// <summary>
    /// Places the camera for UI and stops following so LateUpdate does not pull it back.
    /// </summary>
    public void setCameraUiPosition(Transform targetTransform)
    {
        StopAllCoroutines();
        setFollowTargetBool(false);
        transform.position = targetTransform.position;
        transform.rotation = targetTransform.rotation;
    }

    public void setCameraUiPosition(Vector3 targetPosition)
    {
        StopAllCoroutines();
        setFollowTargetBool(false);
        transform.position = targetPosition;
    }

    /// <summary>
    /// Stops any chase before the tutorial move.
    /// </summary>
    public void startTutorialCameraMovement()
    {
        StopAllCoroutines();
        StartCoroutine(tutorialCameraMovement1());
    }

    IEnumerator tutorialCameraMovement1()
    {
        followTarget = false;
        unusedVelocityRef = Vector3.zero;

        Vector3 targetPositionA = new Vector3(0.029f, 8.135f, -8.538f);
        Quaternion targetRotationA = Quaternion.Euler(39.429f, 0, 0);
        Vector3 targetPositionB = new Vector3(0.050f, 1.060f, 6.620f );
        Quaternion targetRotationB = Quaternion.Euler(11858f, 0, 0);

        float duration = 4;
        float dampSpeed = 2f;

        // For 4 s the camera damps toward point B with smoothing time 2, while rotation eases at
        // half angleSpeed; following resumes after.
        float endTime = Time.time + duration;
        while (Time.time < endTime)
        {
            transform.position = Vector3.SmoothDamp(transform.position, targetPositionB, ref unusedVelocityRef, dampSpeed, float.MaxValue, Time.deltaTime);

            //camera rotation
            Quaternion lookAtHoop = targetRotationB;
            transform.rotation = Quaternion.Lerp(transform.rotation, lookAtHoop, angleSpeed * .5f * Time.deltaTime);
            yield return null;
        }

        followTarget = true;
    }

    /// <summary>
    /// Calls getOffset, so each call also advances its stored previous velocity.
    /// </summary>
    public Vector3 getBlendedPosition(Transform t1, Transform t2, float proportion)
    {
        Vector3 blendedPosition = Vector3.Lerp(t1.position, t2.position, proportion) + getOffset();
        return blendedPosition;
    }

    public Quaternion getBlendedRotation(Transform t1, Transform t2, float proportion)
    {
        Quaternion blendedRotation = Quaternion.Lerp(t1.rotation, t2.rotation, proportion);
        return blendedRotation;
    }

    /// <summary>
    /// Returns 0 while either target is missing; when both are set, each needs a FieldOfView
    /// component.
    /// </summary>
    public float getBlendedFieldOfView()
    {
        if (cameraTargetTransform == null || cameraTargetTransform2 == null)
            return 0;
        return Mathf.Lerp(cameraTargetTransform.GetComponent<FieldOfView>().FOV, cameraTargetTransform2.GetComponent<FieldOfView>().FOV, blendProportion);
    }
}
