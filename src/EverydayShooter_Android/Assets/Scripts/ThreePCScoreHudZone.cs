/*
 * Holds the 3PC score HUD's texts, ball sprites, rack and per-shot icons. Resetting marks every
 * fifth icon golden for the first 20 shots and all of the last five.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using com.quavovel.util;

public class ThreePCScoreHudZone : BZone {

	public GameObject mObj;
	public Sprite normalBall;
	public Sprite normalBallGlow;
	public Sprite goldenBall;
	public Sprite goldenBallGlow;
	public Texture goldenBallTexture;
	public Text playerName;
	public Text timer;
	public Text score;
	public Text bestScore;
	public ThreePCBallInfoInHud[] totalBalls;
	public BallRack ballRack;

	public override void resetZoneState ()
	{	
		timer.text = string.Empty;
		score.text = "0";

		// toggle runs 0 to 5 and wraps, so the golden icons are at indices 4, 9, 14 and 19;
		// indices 20 to 24 are golden too, so totalBalls needs 25 entries.
		int toggle = 0;
		for(int i=0; i < 20; i++)
		{
			totalBalls[i].resetBallInfo(toggle == 4 ? true : false);

			if(toggle == 5)
				toggle = 0;

			toggle++;
		}

		for(int i = 20; i<25; i ++)
		{
			totalBalls[i].resetBallInfo(true);
		}

		bestScore.text = string.Empty;
		playerName.text = string.Empty;
		ballRack.mObj.SetActive(false);
	}

	[Serializable]
	public struct BallRack
	{
		public GameObject mObj;
		public Image ball1;
		public Image ball2;
		public Sprite currentBallTexture;
		public Sprite goldenBallTexture;
	}
}
