/*
 * Holds the methods that run the player's dribble and shot. Dribbling is disabled on Start and
 * re-enabled 1.2 seconds later. The public methods pass a bounce to the dribble audio controller
 * and a shot to the PlayerShotCalculator.
 */
using UnityEngine;
using com.quavovel.util;

	public class PlayerAnimationEventListener : MonoBehaviour {
    
    PlayerShotCalculator playerShotCalculator;
    
    public BallDribble ballDribble;
    public DribbleBallAudioController dribbleBallAudioController;

    PlayerAvatarZone _mZone;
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

    void Awake () {
        playerShotCalculator = GetComponent<PlayerShotCalculator>();
    }

    void Start()
    {
        DisableDribbleBall();
        // Invoke finds the method by its string name, so renaming EnableDribbleBall would silently
        // stop the dribble from ever being re-enabled.
        Invoke("EnableDribbleBall", 1.20f);
    }
	
    void EnableDribbleBall()
    {
        ballDribble.enabled = true;
    }
    void DisableDribbleBall()
    {
        ballDribble.enabled = false;
    }

    public void playBallBounce()
    {
            dribbleBallAudioController.playRandomDribbleSound();
    }

    public void instantiateBallSetVelocityToScore()
    {
        playerShotCalculator.shootBall();
    }
}
