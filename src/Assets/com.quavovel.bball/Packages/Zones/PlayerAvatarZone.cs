/*
 * Collects a player avatar's controller components, animator, renderers, lighting objects and
 * movement flags, and runs an eye-blink loop. Start arms the loop; Update plays the eye animation
 * and schedules setBlink, which re-arms it.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.controller;
using com.quavovel.bball.play.controller;
using com.quavovel.bball.util;
using System;

public class PlayerAvatarZone : BZone 
{
	public PlayerTransformController	playerTransformController;
	public BAvatarInputController 		avatarInputController;
	public PlayerAnimatorController 	playerAnimatorController;
	public PlayerAnimationEventListener playerAnimationEventListener;
	public PlayerShotCalculator 		playerShotCalculator;
	public BallDribble  				ballDribble;
	public DribbleBallAudioController 	dribbleBallAudioController;
	public PlayerBotController 			playerBotController;

	public Animator 	animator;
	public MP_PlayerID 	mpPlayerId;

	public bool stayInBounds = true; 
	public bool faceTarget;
	public bool allowTouchRotation;

	public SkinnedMeshRenderer myRenderer;
	public SkinnedMeshRenderer myEyes,myEyesBottomForFemale;
	public GameObject stashShadow;
	public Animation myEyesAnimator;
	/// <summary>
	/// Seconds until the next blink may start; a new value is drawn for each blink.
	/// </summary>
	float waitingTime=0;
	bool blink=false;

	public GameObject homeScreenLight,gamePlayLighting,gameEndLighting;

	public override void resetZoneState ()
	{

	}

	// Use this for initialization
	void Start () 
	{
		// Without an eye animation blink stays false, so Update never touches the null
		// myEyesAnimator.
		if(myEyesAnimator!=null)
		{
			blink=true;
		}

		if (myRenderer) {
			var mat = myRenderer.materials; 

			for (int i = 0; i < mat.Length; i++) {
				myRenderer.materials[i] = Instantiate(mat[i]);
			}

		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(blink)
		{
			// Clearing the flag first stops Update from restarting the blink every frame while the
			// Invoke is pending, so each blink starts 0.8 to 2 seconds after the last.
			blink=false;
			waitingTime=UnityEngine.Random.Range(0.8f,2f);
			myEyesAnimator.enabled=true;
			myEyesAnimator.Play();
			// Invoke finds the method by name, so renaming setBlink breaks the loop.
			Invoke("setBlink",waitingTime);
		}
	}

	public void switchPlayerLight( bool turnOn )
	{
	}

	void setBlink()
	{
		blink=true;
	}
}
