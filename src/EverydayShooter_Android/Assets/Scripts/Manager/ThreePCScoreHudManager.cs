/*
 * Keeps the 3PC in-game HUD in step with play. While enabled, it listens for timer, score and shot
 * events. Each scored or missed shot marks that shot's icon in the zone's totalBalls, advances
 * currentShotNumber and reruns updateBallRackTextures. That method uses the two counters to decide
 * which rack balls show, which sprites they use and whether the user's next ball is golden. A
 * round is set up by calling resetScoreHud and then showUserInfo; the score handler reads the
 * best-score text that showUserInfo fills, so that order matters.
 */
namespace com.quavovel.bball.manager
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using com.quavovel.util;
	using com.quavovel.bball.ui;
	using com.quavovel.bball.play.manager;
	using com.quavovel.bball.listener;
	using com.quavovel.bball.util;
	using com.quavovel.bball.api;
	

	[RequireComponent(typeof(ThreePCScoreHudZone))]
	public class ThreePCScoreHudManager: BManager,IGamePlayTimerController,ScoreChangeListener,ShotListener
	{
		/// <summary>
		/// Filled through GetOrAddComponent on the first read of mZone and reused afterwards.
		/// </summary>
		private ThreePCScoreHudZone _Mzone;
		public ThreePCScoreHudZone mZone{
			get{
				if(_Mzone == null){
					_Mzone = this.GetOrAddComponent<ThreePCScoreHudZone>();
				}
				return _Mzone;
			}
		}

		/// <summary>
		/// 1-based position inside the current group of five shots; it goes back to 1 whenever
		/// currentShotNumber reaches a multiple of five.
		/// </summary>
		int ballSetCounter = 1;
		/// <summary>
		/// Count of shots played this round, and the index of the next icon in totalBalls, which
		/// the zone reset fills for 25 shots.
		/// </summary>
		int currentShotNumber;
	
		void OnEnable()
		{
			// The same three lists are left in OnDisable, so a disabled HUD receives no callbacks.
			Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.gamePlayTimerListeners,this);
			Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.scoreChangeListener,this);
			Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.shotListener,this);
		}
		
		void OnDisable()
		{ 
			Singleton<AllListeners>.Instance.Remove(Singleton<AllListeners>.Instance.gamePlayTimerListeners,this);
			Singleton<AllListeners>.Instance.Remove(Singleton<AllListeners>.Instance.scoreChangeListener,this);
			Singleton<AllListeners>.Instance.Remove(Singleton<AllListeners>.Instance.shotListener,this);
		}
		
		public void HUDVisibility(bool status)
		{
			mZone.mObj.SetActive(status);
		}

		public void resetScoreHud()
		{
			// Counters return to the start of a round before the zone clears its icons and texts.
			currentShotNumber = 0;
			ballSetCounter = 1;
			Singleton<ScoreManager>.Instance.scoreRuleManager.isGoldenBallOpenThreePC = false;
			mZone.resetZoneState();
		}

		public void showUserInfo()
		{		
			GoogleAnalyticsManager.Instance.LogScreen("3PC Game Play Screen");
			string username = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
			mZone.playerName.text = username.ToUpper();
			mZone.bestScore.text = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.Score.ToString();
			
			//ball rack set up
			BallInfo equippedBall = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId);
			mZone.ballRack.currentBallTexture = equippedBall.ballSprite;
			mZone.ballRack.goldenBallTexture = equippedBall.goldenBallSprite;
			// The rack and both balls are shown first. With counter 1 and no shots played,
			// updateBallRackTextures gives both balls the normal sprite. Because 0 % 5 is 0, the
			// counter ends at 1 again.
			showBottomBallRack(true);
			mZone.ballRack.ball1.SetActive(true);
			mZone.ballRack.ball2.SetActive(true);
			updateBallRackTextures();
		}

		/// <summary>
		/// Runs after every shot, once currentShotNumber has been incremented. Trace from a group
		/// start (counter 1): shot 1 shows two normal balls; shot 2 makes the second ball golden;
		/// shot 3 hides ball 2 and shows ball 1 golden; shot 4 hides ball 1 and makes the user's
		/// ball golden; shot 5 hides the rack, then 5 % 5 == 0 reactivates both balls and resets
		/// the counter. From shot 20 on, every ball is golden.
		/// </summary>
		void updateBallRackTextures()
		{
			//disable the second ball in third set
			if(ballSetCounter == 3)
			{
				mZone.ballRack.ball2.SetActive(false);
			}
			//disable the first ball in last set
			else if(ballSetCounter == 4)
			{
				mZone.ballRack.ball1.SetActive(false);
			}
		

			if(ballSetCounter==4 || currentShotNumber >=20 )
			{
				// Setting sharedMaterial's texture changes every renderer that uses this material,
				// not only the avatar's ball.
				ChallengeManager.Instance.teamManager.mZone.userZone.GetComponent<PlayerShotCalculator>().isGoldenBall = true;
				ChallengeManager.Instance.teamManager.mZone.userAvatar.transform.GetChild(1).gameObject.GetComponent<Renderer>().sharedMaterial.mainTexture = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.goldenBalltexture ;
			}
			else
			{
				ChallengeManager.Instance.teamManager.mZone.userZone.GetComponent<PlayerShotCalculator>().isGoldenBall = false;
				ChallengeManager.Instance.teamManager.mZone.userAvatar.transform.GetChild(1).gameObject.GetComponent<Renderer>().sharedMaterial.mainTexture = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.ballTexture;
			}

			if(currentShotNumber >= 20)
			{
				mZone.ballRack.ball1.sprite = mZone.ballRack.goldenBallTexture;
				mZone.ballRack.ball2.sprite = mZone.ballRack.goldenBallTexture;
			}
			else if(ballSetCounter == 2)
			{
				mZone.ballRack.ball1.sprite = mZone.ballRack.currentBallTexture;
				mZone.ballRack.ball2.sprite = mZone.ballRack.goldenBallTexture;			
			}
			else if(ballSetCounter == 3)
			{
				mZone.ballRack.ball1.sprite = mZone.ballRack.goldenBallTexture;
			}
			else
			{
				mZone.ballRack.ball1.sprite = mZone.ballRack.currentBallTexture;
				mZone.ballRack.ball2.sprite = mZone.ballRack.currentBallTexture;
			}

			if(ballSetCounter == 5)
			{
				showBottomBallRack(false);
			}
			ballSetCounter++;

			// Group boundaries fall at 5, 10, 15, 20 and 25 shots.
			if(currentShotNumber % 5 == 0)
			{
				mZone.ballRack.ball1.SetActive(true);
				mZone.ballRack.ball2.SetActive(true);
				ballSetCounter = 1;
			}
		}

		public void showBottomBallRack(bool show)
		{
			mZone.ballRack.mObj.SetActive(show);
		}

		/// <summary>
		/// The text arrives already formatted from the timer; only the colour is chosen here.
		/// </summary>
		public void OnUpdateTimer (string toDisplay, bool lowTimeAlert)
		{
			mZone.timer.text = toDisplay;
			if(lowTimeAlert)
			{
				mZone.timer.color = Color.red;
			}
			else
			{
				mZone.timer.color = Color.white;
			}
		}

		/// <summary>
		/// The timer-end, VFX, boost, bonus and shot-physics callbacks are required by the listener
		/// interfaces but leave the HUD unchanged.
		/// </summary>
		public void OnTimerFinished ()
		{
		}

		public void showVFX (ShotType shotType, int score, bool isBankShot)
		{

		}

		public void incrementScore(int score, PlayerType pType)
		{
			// The icon for the shot just played is marked as scored before the counter moves on.
			mZone.totalBalls[currentShotNumber].setShotPlayedIcon(false);
			currentShotNumber++;
			mZone.score.text = score.ToString();
			// int.Parse needs the best-score text to hold a number, which showUserInfo sets; after
			// resetZoneState alone the text is empty and parsing throws a FormatException.
			if(score > int.Parse(mZone.bestScore.text)){
				mZone.bestScore.text = score.ToString();
			}
			updateBallRackTextures();
		}

		public void boostStarted (ScoreBoardInfo scoreInfo, float totalIntervals, PlayerType pType, bool isBoostOn, BackBoardBonusType bonusType)
		{
			
		}

		public void boostEnded (PlayerType pType)
		{
		}

		public void shotMissed (PlayerType pType)
		{
			// Same sequence as a score, except the icon shows as missed and the score text stays
			// as it is.
			mZone.totalBalls[currentShotNumber].setShotPlayedIcon(true);
			currentShotNumber++;
			updateBallRackTextures();
		}

		public void showDrawVfx ()
		{
		}
		public void bonusChange (BonusType bonusType, PlayerType playerType)
		{
		}
		
		public void shotStarted(float force, float angle)
		{
		}
		
		public void shotEnded()
		{
		}
		
		public void expectedRotationalVelocityCalculated (float expectedRotationalVelocity)
		{
		}
	}
}
