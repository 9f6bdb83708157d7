/*
 * Drives one thrown basketball in Unity. It launches the ball on a ballistic arc, records which
 * court objects it touches through collisions and triggers, then turns those contacts into a
 * single scored or missed shot reported to ScoreManager. Contact flags collect in a private
 * EnvColliders instance. checkShotOrMiss reads them and clears continueCheckShotOrMiss, so unless
 * that field is set again from outside, only the first call scores or misses: from the net-bottom
 * trigger, a ground hit or OnDestroy. The ball registers as a game status listener in Awake,
 * unregisters in OnDestroy, and removes itself after a short fade started by delayed Invoke calls.
 */
using System.Collections;
using UnityEngine;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
public class ShotBallController : MonoBehaviour, IGameStatus {

    private ShotBallAudioController shotBallAudioController;
    public PlayerType playerType;
    private Rigidbody _rigidBody;
    private ShotBallZone _mZone;

    /// <summary>
    /// Looks up the ShotBallZone on this GameObject on first access and caches it, so later reads
    /// skip GetComponent.
    /// </summary>
    public ShotBallZone mZone
    {
        get
        {
            if (_mZone == null)
            {
                _mZone = GetComponent<ShotBallZone>();
            }

            return _mZone;
        }
    }
    

    private bool coroutineIsRunning,gameEnded;
    private EnvColliders envColliders = new EnvColliders();
    public bool continueCheckShotOrMiss = true;

    /// <summary>
    /// Flight time in seconds; setVelocityToTarget overwrites it with the time it was given.
    /// </summary>
    public float timeToReachHoop = 1.8f;

    void Awake()
    {
        gameObject.tag = "ShotBall";
        _rigidBody = GetComponent<Rigidbody>();
        shotBallAudioController = GetComponent<ShotBallAudioController>();

        // Paired with the Remove call in OnDestroy, so the listener list holds this ball only
        // while it exists.
        AllListeners.Instance.Add(AllListeners.Instance.gameStatusListeners, this);
    }

    void Start()
    {
        // Needs exactly one object tagged Net with a NetColliderController, which gets this ball's
        // sphere collider.
        GameObject.FindGameObjectWithTag("Net").GetComponent<NetColliderController>().setSphereColliders(GetComponent<SphereCollider>());

        setPointValue();
    }

    /// <summary>
    /// A ball 12 units from the hoop gets 3 points, or 6 with the floor bonus; at exactly 10.5
    /// units the strict comparison gives 2.
    /// </summary>
    public void setPointValue() {
        if (Vector3.Distance(transform.position, GameConstants.HOOP_POSITION) > 10.5f)
        {
            mZone.pointValue = 3;
        }
        else
        {
            mZone.pointValue = 2;
        }
        
        if(mZone.floorBonusActive)
        {
            mZone.pointValue = mZone.pointValue*2;
        }
    }

    // targetPosition : hoop position
    public void setVelocityToTarget(Vector3 targetPosition,float timeToReachTarget )
    {
        timeToReachHoop = timeToReachTarget;
        // Calculate distance to target
        Vector3 currPos = transform.position;
        // Horizontal motion has no acceleration, so each horizontal component is distance over
        // time: moving 6 units in x over 1.8 s gives about 3.33 per second.
        float xVelocity = (targetPosition.x - currPos.x) / (timeToReachTarget);
        float zVelocity = (targetPosition.z - currPos.z) / (timeToReachTarget);
        // Solves dy = v·t + ½·g·t² for v. With dy = 2, g = -9.81 and t = 1 this gives (2 + 4.905)
        // / 1 = 6.905 upward.
        float yVelocity =
            (targetPosition.y - currPos.y - 0.5f * Physics.gravity.y * timeToReachTarget * timeToReachTarget) / timeToReachTarget;
        
        {
            // Set velocity and angular velocity
            Vector3 velocity = new Vector3(xVelocity, yVelocity, zVelocity);
            _rigidBody.velocity = velocity;
            // Faces the ball toward GameConstants.HOOP_POSITION rather than targetPosition, so the
            // spin on the next line turns about an axis set by the hoop.
            transform.LookAt(GameConstants.HOOP_POSITION);
            _rigidBody.angularVelocity = transform.right * -10f;
            // Fallback removal after 4 seconds, in case the ball never reaches the ground
            // collider.
            Invoke("startFadeAndDestroyBall", 4);
        }

    }

    private void startFadeAndDestroyBall()
    {
        // Both the 4-second and the 0.5-second Invoke can arrive here, and this flag keeps a
        // second fade coroutine from starting.
        if (!coroutineIsRunning)
        {
            StartCoroutine("fadeAndDestroyBall");
        }
    }

    /// <summary>
    /// Waits about 0.3 s of game time, checked against Time.time, then destroys the ball, which
    /// triggers OnDestroy.
    /// </summary>
    private IEnumerator fadeAndDestroyBall()
    {
        coroutineIsRunning = true;
        float elapsedTime = 0.0f;
        float duration = 0.3f;
        float startTime = Time.time;
        float endTime = startTime + duration;
        while (Time.time < endTime)
        {
            yield return null;
            elapsedTime += Time.deltaTime;
        }
        coroutineIsRunning = false;
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        AllListeners.Instance.Remove(AllListeners.Instance.gameStatusListeners, this);

        // Resolves any ball that is removed before the net-bottom trigger or a ground hit; it
        // counts as a miss unless both net flags were set.
        checkShotOrMiss();
    }

    void OnCollisionEnter(Collision colission)
    {
        // The first contact of any kind raises drag, so the ball loses speed after touching the
        // court objects.
        _rigidBody.drag = 0.3f;
        handleCollisions(colission);
    }

    void OnTriggerEnter(Collider other)
    {

        handleTriggers(other);
    }

    private void handleCollisions(Collision collision)
    {
        switch (collision.gameObject.tag)
        {
            case "Collider-Backboard": // backboard hit
                envColliders.backboardHit = true;
                
                mZone.shotBallVfxManager.playBackboardImpact(collision);

                if (ScoreManager.Instance.scoreRuleManager.isBankShotOpen && playerType == PlayerType.RIVAL)
                {
                    EnvironmentManager.Instance.vfxManager.mZone.backBoardVFXManager.playShotBackboardEffect();
                    GameAudioManager.Instance.playGenericSoundQuiet(mZone.shotBallAudioController.shotMissSound);
                }
                else if (ScoreManager.Instance.scoreRuleManager.isBankShotOpen && playerType == PlayerType.PLAYER)
                {
                    GameAudioManager.Instance.playGenericPlayerSoundQuiet(mZone.shotBallAudioController.shotMissSound);
                    EnvironmentManager.Instance.vfxManager.mZone.backBoardVFXManager.playShotBackboardEffect();
                    // The contact point is cut to x and y, and z is taken from the effect's
                    // current position, so the backboard effect moves only across its own plane.
                    Vector2 contactPoint = collision.contacts[0].point;
                    Vector3 impactPosition = new Vector3(contactPoint.x, contactPoint.y,
                        EnvironmentManager.Instance.vfxManager.mZone.backBoardVFXManager.mZone.ballCollideWithBackBoardVFX.position.z);
                    EnvironmentManager.Instance.vfxManager.mZone.backBoardVFXManager.mZone.ballCollideWithBackBoardVFX.position = impactPosition;
                }
                else 
                {
                    mZone.shotBallAudioController.playBackboardImpact(collision);
                }

                break;
            case "Collider-Rim": // rim hit
                envColliders.rimHit = true;
                mZone.shotBallAudioController.playRimImpact(collision);
                mZone.shotBallVfxManager.playRimImpact(collision);

                break;
            case "Collider-Ground": // ground hit
                envColliders.groundHit = true;

                if (playerType == PlayerType.PLAYER)
                {
                    mZone.shotBallAudioController.playGroundImpact(collision);
                    mZone.shotBallVfxManager.playGroundImpact(collision);
                }
                // When the ball has already passed the net bottom, the check ran there and this
                // call does nothing.
                checkShotOrMiss();
                Invoke("startFadeAndDestroyBall", 0.5f);
                break;
        }
    }

    private void handleTriggers(Collider other)
    {
        switch (other.gameObject.tag)
        {
            case "Collider-NetTop": // net top assigning true
                envColliders.netTopHit = true;
                break;
            case "Collider-NetBottom": // net bottom assigning true
                envColliders.netBottomHit = true;

                mZone.shotBallAudioController.playNetImpact(other);
                mZone.shotBallVfxManager.playNetImpact(other);

                checkShotOrMiss();
                break;
            case "Collider-NetSlower":
                // Cuts the ball's speed to 5% so it drops slowly through the net.
                _rigidBody.velocity = _rigidBody.velocity * 0.05f;
                break;
        }
    }

    private void checkShotOrMiss()
    {
        if (continueCheckShotOrMiss)
        {
            continueCheckShotOrMiss = false;
            // The ball must enter both net triggers; one that enters the top and bounces out
            // counts as a miss.
            if (envColliders.netTopHit && envColliders.netBottomHit)
            {
                handleSuccessfulBasket();
            }
            else
            {
                handleUnSuccessfulBasket();
            }
        }
    }

    private void handleSuccessfulBasket()
    {
        // check shot type
        ShotType shotType = ShotType.none;
        {
            // The checks run in order backboard, then rim, then neither. A ball that touched both
            // rim and backboard counts as a bank shot.
            if (envColliders.backboardHit)
            {
                shotType = ShotType.BankShot;

                ScoreManager.Instance.onBankShot(playerType, mZone.pointValue, scoreBoardInfo => { });
            }
            else if (envColliders.rimHit)
            {
                shotType = ShotType.RimShot;

                ScoreManager.Instance.onRimShot(playerType, mZone.pointValue, scoreBoardInfo => { });
            }
            else
            {
                shotType = ShotType.FlawlessShot;

                ScoreManager.Instance.onFlawlessShot(playerType, mZone.pointValue, scoreBoardInfo => { });
                // The swish net animation plays only for shots that touched neither rim nor
                // backboard.
                GameObject.FindGameObjectWithTag("Net").GetComponent<NetColliderController>().throwNetUpSwish();
            }
        }
    }

    private void handleUnSuccessfulBasket()
    {
        // missed shot
        ScoreManager.Instance.onMissShot(playerType, scoreBoardInfo => { });
    }

    public void OnGameStart()
    {

    }

    public void OnGameQuit()
    {

    }

    public void OnGameEnd()
    {
        gameEnded = true;
    }

    private bool checkIfGameStarted()
    {
        return AppStatusManager.Instance.CurrentAppStatus == AppStatusManager.AppStatus.GamePlayStart;
    }

    

    /// <summary>
    /// Contact flags for one ball. They all start false and are only ever set to true.
    /// </summary>
    private class EnvColliders
    {
        public bool backboardHit, rimHit, netTopHit, netBottomHit, groundHit;
        public EnvColliders()
        {

        }
    }


}
