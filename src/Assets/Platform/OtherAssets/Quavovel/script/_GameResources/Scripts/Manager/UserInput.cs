/*
 * Reads player input each frame while active and turns it into shot, movement and menu events.
 * Mouse or touch presses run a small state machine that classifies one swipe per press and
 * forwards it to UIController, while arrow keys and the drag offset feed KeyController. Shots come
 * from one of two paths, chosen by enableSwipeGesture: a gyroscope flick past a rotation threshold
 * that is then sampled for a quarter second, or a swipe whose length and sideways offset are
 * scaled by screen DPI. Both paths fill the shared peakRotationRate and accelerometerX fields,
 * clear canShoot, then notify GestureController and every registered shot listener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.bball.data;
using com.quavovel.bball.play.controller;
using com.quavovel.bball;
using com.quavovel.bball.play.manager;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.listener;

public class UserInput : Singleton<UserInput> {
    private bool isActive = false;

    private float rotationRateX;
    private float peakRotationRate;
    private float accelerometerX;
    private float peakAccelerationX;

    private float fSensitivity = 15f;
    /// <summary>
    /// A flick only starts a shot when the unbiased X rotation rate drops below this value, so only
    /// a negative rotation counts.
    /// </summary>
    private float rotationRateThreshold = -3.5f;
    private float accelerometerLerpSpeed = 6f;

    public enum SwipeDirection
    {
        Null = 0, Right, Left, Up, Down
    };

    public bool canShoot = true;

    /// <summary>
    /// Holds the last three horizontal touch positions, oldest first, so a swipe shot takes its
    /// angle from where the finger was a few frames before the shot fired.
    /// </summary>
    private Queue<float>touchHistory = new Queue<float>();

    private SwipeTrailController swipeTrailController = null;

    private SwipeDirection sSwipeDirection;
    private float fInitialX, fInitialY, fFinalX, fFinalY;
    private int iTouchStateFlag = 0; // 0: Begin, 1: Touched, 2: Swiped

    private float swipeDelayTime = 0.35f;
    private float pixelToInchFactor = 1.0f;
    private float lengthFactor = 5.25f;
    /// <summary>
    /// This is copied from lengthFactor at each press, so a setLengthFactor call takes effect on
    /// the next touch rather than partway through a drag.
    /// </summary>
    private float randomLengthFactor = 5.25f;
    private float angleFactor = 1.5f;
    private float inputX, inputY, slope;
    private float fDistance;
    private Vector2 touchStartPosition;
    bool isTouchStartPositionAvailable;

    private bool swipeGestureStarted = false;

    private bool allowUserInput = true;

    private bool enableSwipeGesture = true;

    public bool getEnableSwipeGestureBool()
    {
        return enableSwipeGesture;
    }

    /// <summary>
    /// The gyro is switched off in swipe mode and on otherwise, because only the non-swipe path in
    /// Update reads it.
    /// </summary>
    public void setEnableSwipeGestureBool(bool isEnabled)
    {
        enableSwipeGesture = isEnabled;
        if (isEnabled)
        {
            Input.gyro.enabled=false;
        }
        else {
            Input.gyro.enabled = true;
        }
    }

    /// <summary>
    /// Setting this to true turns the gyro on only when user input is allowed, and setting it to
    /// false always turns the gyro off.
    /// </summary>
    public bool IsActive { get { return this.isActive; } 
        set {
            if (value && allowUserInput) {
                Input.gyro.enabled = true;
            } else
            {
                Input.gyro.enabled = false;
            }
            this.isActive = value;
        } }

    public float getAccelerometerX()
    {
        return this.accelerometerX;
    }

    public float getPeakAccelerationX()
    {
        return this.peakAccelerationX;
    }

    public float getCurrentRotationX()
    {
        return this.rotationRateX;
    }

    public float getPeakRotationX()
    {
        return this.peakRotationRate;
    }

    public void setAllowUserInput(bool value)
    {
        allowUserInput = value;
    }

    public bool getAllowUserInput()
    {
        return allowUserInput;
    }

    void Start()
    {
        // The trail controller comes from the HUD zone at startup, and readJoystickTouch uses it
        // on every press and drag.
        swipeTrailController = com.quavovel.bball.manager.UIManager.Instance.gameUIManager.hudManager.hZone.swipeTrailController;
        fInitialX = 0f;
        fInitialY = 0f;
        fFinalX = 0f;
        fFinalY = 0f;
        inputX = 0f;
        inputY = 0f;
        iTouchStateFlag = 0;
        sSwipeDirection = SwipeDirection.Null;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            // inputs for shooting

            if (allowUserInput)
            {
                // Motion sensors feed shots only when swipe gestures are off. The accelerometer is
                // read after the threshold check, so a sampling coroutine started this frame first
                // sees the previous frame's smoothed value.
                if (!getEnableSwipeGestureBool())
                {
                    readGyroscopeInput();
                    checkRotationRateThreshold();
                    readAccelerometerInput();
                }

                // inputs for movement
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    KeyController.Instance.onShootDetection(10f);
                }
                else if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    KeyController.Instance.onLeftDetection();
                }
                else if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    KeyController.Instance.onRightDetection();
                }
            }

            // Going from state 0 to 1 makes the press position the swipe origin and clears any
            // earlier direction.
            if (iTouchStateFlag == 0 && Input.GetMouseButtonDown(0))
            {
                fInitialX = Input.mousePosition.x;
                fInitialY = Input.mousePosition.y;
                sSwipeDirection = SwipeDirection.Null;
                iTouchStateFlag = 1;
            }

            // In state 1 the direction is measured again every frame against the origin until the
            // drag leaves the dead zone.
            if (iTouchStateFlag == 1)
            {
                fFinalX = Input.mousePosition.x;
                fFinalY = Input.mousePosition.y;

                swipeDirection();

                switch (sSwipeDirection)
                {
                    case SwipeDirection.Left:
                        UIController.Instance.onLeftDetection();
                        break;
                    case SwipeDirection.Right:
                        UIController.Instance.onRightDetection();
                        break;
                    case SwipeDirection.Up:
                        UIController.Instance.onUpDetection();
                        break;
                    case SwipeDirection.Down:
                        UIController.Instance.onDownDetection();
                        break;
                }

                // State 2 makes the check below drop straight back to 0, and state 0 needs a fresh
                // press, so each press yields at most one swipe.
                if (sSwipeDirection != SwipeDirection.Null)
                { iTouchStateFlag = 2; }
            }

            if (iTouchStateFlag == 2 || Input.GetMouseButtonUp(0))
                iTouchStateFlag = 0;

            readJoystickTouch();
        }
    }

    private void readGyroscopeInput()
    {
        rotationRateX = Input.gyro.rotationRateUnbiased.x;
    }

    private void checkRotationRateThreshold()
    {
        // canShoot both gates this check and is cleared here, so one flick starts only one
        // sampling window.
        if (rotationRateX < rotationRateThreshold && this.canShoot)
        {
            this.canShoot = false;
            GestureController.Instance.onShootDetectionStart();
            // Stopping by name first ends any sampling run still in progress before a new one
            // begins.
            StopCoroutine("checkForPeakRotation");
            StartCoroutine("checkForPeakRotation");
        }
    }

    /// <summary>
    /// Samples for 0.25 seconds, keeping the most negative rotation rate and the accelerometer
    /// value with the largest magnitude, with its sign kept. For example, readings of 0.2, -0.4 and
    /// 0.3 leave peakAccelerationX at -0.4. Both peaks then go to the listeners and to
    /// GestureController.
    /// </summary>
    IEnumerator checkForPeakRotation()
    {
        peakRotationRate = 0;
        peakAccelerationX = 0;
        float totalCheckTime = 0.25f;
        float stopTime = Time.time + totalCheckTime;
        while (Time.time < stopTime)
        {
            if (rotationRateX < peakRotationRate)
            {
                peakRotationRate = rotationRateX;
            }
            if (Mathf.Abs(accelerometerX) > Mathf.Abs(peakAccelerationX))
            {
                peakAccelerationX = accelerometerX;
            }
            yield return null;
        }
        StopCoroutine(sendShotDetectionEvents(peakRotationRate, peakAccelerationX));
        StartCoroutine(sendShotDetectionEvents(peakRotationRate, peakAccelerationX));

        GestureController.Instance.onShootDetectionFinish(peakRotationRate, peakAccelerationX);
    }

    /// <summary>
    /// Tells each shot listener that the shot started, and after 1 second clears peakRotationRate,
    /// which also resets the value that readJoystickTouch compares to -1.25. It reports shotEnded
    /// 0.5 seconds after that.
    /// </summary>
    IEnumerator sendShotDetectionEvents(float peakRotation, float angle)
    {
        foreach (var listener in Singleton<AllListeners>.Instance.shotListener)
        {
            listener.shotStarted(peakRotation, angle);
        }
        yield return new WaitForSeconds(1.0f);
        peakRotationRate = 0f;
        yield return new WaitForSeconds(0.5f);


        foreach (var listener in Singleton<AllListeners>.Instance.shotListener)
        {
            listener.shotEnded();
        }
    }

    private void readAccelerometerInput()
    {
        // This is exponential smoothing. At 60 fps, t is 6 x 1/60 = 0.1, so a raw 0.5 starting
        // from a smoothed 0 gives 0.05, then 0.095 on the next frame.
        accelerometerX = Mathf.Lerp(accelerometerX, Input.acceleration.x, accelerometerLerpSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Sorts the drag into four cones split at slopes 1 and -1. Drags no longer than Screen.width /
    /// fSensitivity count as Null, e.g. 1080 / 15 = 72 pixels. A purely vertical drag divides by
    /// zero, and the infinite slope lands in Up or Down. An exact 45-degree diagonal matches no
    /// branch, so sSwipeDirection stays Null and measuring continues next frame.
    /// </summary>
    private void swipeDirection()
    {
            inputX = fFinalX - fInitialX;
            inputY = fFinalY - fInitialY;
            slope = inputY / inputX;
            fDistance = Mathf.Sqrt(Mathf.Pow(fFinalY - fInitialY, 2) + Mathf.Pow(fFinalX - fInitialX, 2));

            if (fDistance <= Screen.width / fSensitivity)
            {
                // This branch only reports Null and does not store it, since sSwipeDirection is
                // already Null from the press.
                SwipeController.Instance.onSwipeDetection(SwipeDirection.Null);
            }
            else if (inputX > 0 && inputY >= 0 && slope < 1 && slope >= 0)
            {
                SwipeController.Instance.onSwipeDetection(sSwipeDirection = SwipeDirection.Right);
            }
            else if (inputX > 0 && inputY <= 0 && slope > -1 && slope <= 0)
            {
                SwipeController.Instance.onSwipeDetection(sSwipeDirection = SwipeDirection.Right);
            }
            else if (inputX < 0 && inputY >= 0 && slope > -1 && slope <= 0)
            {
                SwipeController.Instance.onSwipeDetection(sSwipeDirection = SwipeDirection.Left);
            }
            else if (inputX < 0 && inputY <= 0 && slope >= 0 && slope < 1)
            {
                SwipeController.Instance.onSwipeDetection(sSwipeDirection = SwipeDirection.Left);
            }
            else if (inputX >= 0 && inputY > 0 && slope > 1)
            {
                SwipeController.Instance.onSwipeDetection(sSwipeDirection = SwipeDirection.Up);
            }
            else if (inputX <= 0 && inputY > 0 && slope < -1)
            {
                SwipeController.Instance.onSwipeDetection(sSwipeDirection = SwipeDirection.Up);
            }
            else if (inputX >= 0 && inputY < 0 && slope < -1)
            {
                SwipeController.Instance.onSwipeDetection(sSwipeDirection = SwipeDirection.Down);
            }
            else if (inputX <= 0 && inputY < 0 && slope > 1)
            {
                SwipeController.Instance.onSwipeDetection(sSwipeDirection = SwipeDirection.Down);
            }
    }

    public void setSwipeDelayTime(float value)
    {
        swipeDelayTime = value;
    }

    /// <summary>
    /// Tracks the drag from a stored start point. The offset drives the joystick in both modes, and
    /// in swipe mode it also builds the shot. GetMouseButton is also true on the press frame, so
    /// the held branch runs right after the press branch. The final else runs only when there is no
    /// button activity, and it clears the start point and centres the joystick.
    /// </summary>
    private void readJoystickTouch()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The start point is captured once per press and not while a shot is in progress. The
            // held branch below captures it later if canShoot turns true during the drag.
            if (!isTouchStartPositionAvailable && canShoot)
            {
                touchStartPosition = Input.mousePosition;
                isTouchStartPositionAvailable = true;
            }
            // clean swipes path whether is a swipe or a touch
            swipeTrailController.clearSwipeTrail();
            touchHistory.Clear();
            randomLengthFactor = lengthFactor;
        }

        if (Input.GetMouseButton(0))
        {
            // read X and Y position for touch positioning
            if (!getEnableSwipeGestureBool())
            {
                KeyController.Instance.joystickPosition(Input.mousePosition.x - touchStartPosition.x, Input.mousePosition.y - touchStartPosition.y);
            }
            else
            {
                KeyController.Instance.joystickPosition(Input.mousePosition.x - touchStartPosition.x, Input.mousePosition.y - touchStartPosition.y);
                if (canShoot && allowUserInput)
                {
                    if (!isTouchStartPositionAvailable)
                    {
                        touchStartPosition = Input.mousePosition;
                        isTouchStartPositionAvailable = true;
                    }
                    // peakRotationRate here holds the drag length from earlier frames. Once it
                    // reaches -1.25, the shot is forced after swipeDelayTime (0.35 seconds by
                    // default), unless a release or a pullback fires it first.
                    if (!swipeGestureStarted && peakRotationRate <= -1.25f)
                    {
                        swipeGestureStarted = true;
                        Invoke("handleSwipeGestureLength", swipeDelayTime);
                    }
                    getCurrentTouchForceAndAngle();
                    swipeTrailController.drawSwipeTrail();
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releasing fires the shot from the final position, and handleSwipeGestureLength drops
            // it if it is too short.
            if (getEnableSwipeGestureBool())
            {
                if (canShoot && allowUserInput)
                {
                    handleSwipeGestureLength();
                }
            }
        }
        else
        {
            isTouchStartPositionAvailable = false;
            KeyController.Instance.joystickPosition(0, 0);
        }
    }

    /// <summary>
    /// Converts the drag into a shot angle and length. At 400 dpi, a 200 pixel sideways offset is
    /// 0.5 inch x 1.5 = 0.75, clamped to [-1, 1]. A 400 pixel upward offset is 1 inch x 5.25 =
    /// 5.25, and downward drags give 0.
    /// </summary>
    private void getCurrentTouchForceAndAngle()
    {
        float angle = Input.mousePosition.x - touchStartPosition.x;
        float distance = Input.mousePosition.y - touchStartPosition.y;
        angle= (((angle / Screen.dpi) * pixelToInchFactor) * angleFactor);
        angle = Mathf.Clamp(angle, -1.0f, 1.0f);
        float length= ((distance / Screen.dpi) * randomLengthFactor);
        length = Mathf.Max(0.0f, length);

        touchHistory.Enqueue(Input.mousePosition.x);
        if (touchHistory.Count > 3)
        {
            touchHistory.Dequeue();
        }

        // peakRotationRate holds the negated longest length so far. A shorter length than that
        // means the finger moved back down, and that fires the shot at once.
        if (-length > peakRotationRate && canShoot && allowUserInput)
        {
            handleSwipeGestureLength();
        }

        if (-length < peakRotationRate)
        {
            peakRotationRate = -length;
        }

        // The angle goes into both fields, so the swipe path hands GestureController the same
        // values the gyro path would.
        peakAccelerationX = angle;
        accelerometerX = angle;
    }

    public void setLengthFactor(float value)
    {
        lengthFactor = value;
    }

    public void setAngleFactor(float value)
    {
        angleFactor = value;
    }

    /// <summary>
    /// Builds the final shot and cancels any pending delayed call, so the shot fires once. The
    /// length maps to a rotation clamped to [-15.1, -1.25], so 5.25 becomes -5.25 and 20 becomes
    /// -15.1. A length under 1.25 before the gesture started zeroes the values and ends with no
    /// shot. Otherwise it clears the gesture flag and canShoot, then notifies the listeners and
    /// GestureController.
    /// </summary>
    private void handleSwipeGestureLength()
    {
        CancelInvoke("handleSwipeGestureLength");
        // Uses the oldest of up to three recorded x positions, and falls back to the current one
        // when the history is empty.
        float angle = (touchHistory.Count > 0 ? touchHistory.Dequeue() : Input.mousePosition.x) - touchStartPosition.x;
        float distance = Input.mousePosition.y - touchStartPosition.y;
        angle = (((angle / Screen.dpi) * pixelToInchFactor) * angleFactor);
        angle = Mathf.Clamp(angle, -1.0f, 1.0f);
        float length = ((distance / Screen.dpi) * randomLengthFactor);
        length = Mathf.Max(0.0f, length);

        peakRotationRate = (Mathf.Clamp(-length, -15.1f, -1.25f));
        peakAccelerationX = (angle);
        accelerometerX = angle;

        if (length < 1.25f&&!swipeGestureStarted) {
            peakRotationRate = 0.0f;
            peakAccelerationX = 0.0f;
            accelerometerX = 0.0f;
            return;
        }

        swipeGestureStarted = false;
        GestureController.Instance.onShootDetectionStart();
        canShoot = false;
        StopCoroutine(sendShotDetectionEvents(peakRotationRate, accelerometerX));
        StartCoroutine(sendShotDetectionEvents(peakRotationRate, accelerometerX));

        GestureController.Instance.onShootDetectionFinish(peakRotationRate, accelerometerX);
    }
}
