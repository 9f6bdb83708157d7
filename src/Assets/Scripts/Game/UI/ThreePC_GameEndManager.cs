/*
 * Drives the 3PC game end screen. enableGameEndScreen hides the score HUD and fills the round,
 * score, best score and accuracy fields from the score manager and the dashboard's live event
 * data. It then shows Play Again or Continue according to the last play window state received from
 * the time events listener. The home, rematch and continue handlers each reset the golden ball and
 * ball texture and open the 3PC leaderboard. Each then runs its own exit steps in the close
 * callback, and all three share handleUIToExit3PCGameEnd. Of the listener callbacks, only
 * onEventStateChange does work.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using com.quavovel.util;
using UnityEngine.Events;
using com.quavovel.bball.api;
using com.quavovel.bball.manager.cricket;
using com.quavovel.bball.play.manager;
using com.quavovel.bball;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;

namespace com.quavovel.bball.manager
{
	[RequireComponent(typeof(ThreePCGameEndZone))]
	public class ThreePCGameEndManager : BManager, ITimeEventsListener {
		/// <summary>
		/// Cached backing field for mZone, which fetches the zone component, or adds it if absent,
		/// on first access.
		/// </summary>
		private ThreePCGameEndZone _Mzone;
		public ThreePCGameEndZone mZone {
			get {
				if(_Mzone == null) {
					_Mzone = gameObject.GetOrAddComponent<ThreePCGameEndZone>();
				}
				return _Mzone;
			}
		}
    
        /// <summary>
        /// The default snapshot has playWindowState CANNOT_START, so until a state arrives the
        /// screen shows Continue rather than Play Again.
        /// </summary>
        private ThreePCEventData threePCData = new ThreePCEventData();
        
        public void enableGameEndScreen () {
            GoogleAnalyticsManager.Instance.LogScreen("3PC Game End Screen");
            UIManager.Instance.threePCMgr.mZone.ThreePCScoreHud.HUDVisibility(false);
			mZone.mObj.SetActive(true);

			mZone.round.text = UIManager.Instance.threePCMgr.mZone.ThreePCLoadingMgr.mZone.currentRound;

			int currentScore = ScoreManager.Instance.scoreInfoUser.score;
			int bestScore = DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.Score;
			mZone.score.text = currentScore + string.Empty;

			// The comparison is strict: a score of 12 against a best of 12 keeps the score text
			// and does not show the new record text.
			bool isNewBestScore = currentScore > bestScore;
			mZone.scoreText.SetActive(!isNewBestScore);
			mZone.newRecordText.SetActive(isNewBestScore);
			// The displayed best is the larger of the two scores.
			mZone.bestScore.text = !isNewBestScore ? bestScore + string.Empty : currentScore + string.Empty;

			// The percentage is truncated toward zero, and zero shots gives 0; for example, 7 of 9
			// shots is 77.7, shown as 77.
			int accuracy = (ScoreManager.Instance.scoreInfoUser.shotsTaken != 0) ? 
				(int)((float)ScoreManager.Instance.scoreInfoUser.successfulShots / (float)ScoreManager.Instance.scoreInfoUser.shotsTaken * 100f) : 0;
			int bestAccuracy = (int)DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.Accuracy;
			mZone.accuracy.text = accuracy + "%";
			// Shows the larger of the current accuracy and the stored best, which is itself
			// truncated to an int by the cast above.
			mZone.bestAccuracy.text = accuracy <= bestAccuracy ? bestAccuracy + "%" : accuracy + "%";

			var isShowPlayAgain = threePCData.playWindowState == PlayWindowState.IN_PROG;
			mZone.playAgainBtn.SetActive(isShowPlayAgain);
			mZone.continueBtn.SetActive(!isShowPlayAgain);
            
            // Clears the golden ball flag and puts the player's own ball texture on the avatar's
            // child at index 1. Because this assigns to sharedMaterial, the change reaches every
            // renderer that uses that material.
            ChallengeManager.Instance.teamManager.mZone.userZone.GetComponent<PlayerShotCalculator>().isGoldenBall = false;
			ChallengeManager.Instance.teamManager.mZone.userAvatar.transform.GetChild(1).gameObject.
                            GetComponent<Renderer>().sharedMaterial.mainTexture =
                                DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.ballTexture;                  
		}

        public void onHomeBtnClicked()
        {
			GoogleAnalyticsManager.Instance.LogScreen("Tap on Home button on 3PC Game End Screen");
            ChallengeManager.Instance.uiAvatarRuleManager.setAvatarMainMenu();
			// setAvatarMainMenu runs at once, while the lambda runs only when the leaderboard is
			// closed.
			showLeaderboardPopup(() => {
                ChallengeManager.Instance.teamManager.mZone.playersTeam2[0].SetActive(true);
				handleUIToExit3PCGameEnd();
                UIManager.Instance.gameUIManager.mZone.topBar.mObj.SetActive(true);
                UIManager.Instance.homeScreenDisplayManager.mZone.iconHolder.mObj.SetActive(true);
            });
		}

        public void onRematchBtnClicked()
        {
			GoogleAnalyticsManager.Instance.LogScreen("Tap on Play Again on 3PC Game End Screen");
			// After the shared exit steps, rebuilds the popup background and opens the 3PC play
			// panel.
			showLeaderboardPopup(()=>{
				handleUIToExit3PCGameEnd();
				UIManager.Instance.threePCMgr.mZone.ThreePCBCtrllr.handleUIForThreePCPopup();
				UIManager.Instance.threePCMgr.mZone.ThreePCPlayPanel.showPlayPanel();	
				UIManager.Instance.gameUIManager.enableHomeBtnAfterThreePC();
			});
        }

		/// <summary>
		/// Same as rematch, except it returns to the rounds info popup instead of the play panel.
		/// </summary>
		public void onContinueBtnClicked() {
			GoogleAnalyticsManager.Instance.LogScreen("Tap on Continue on 3PC Game End Screen");
			showLeaderboardPopup(()=>{
				handleUIToExit3PCGameEnd();
				UIManager.Instance.threePCMgr.mZone.ThreePCBCtrllr.handleUIForThreePCPopup();
				UIManager.Instance.threePCMgr.mZone.ThreePCBCtrllr.openThreePCRoundsInfoPopup();
				UIManager.Instance.gameUIManager.enableHomeBtnAfterThreePC();
			});
		}
        
		/// <summary>
		/// Sends a Home click to every bottom panel listener, switches to home and turns the
		/// gameplay UI back on. It also resets the around-the-world mode to NORMAL and hides this
		/// screen last.
		/// </summary>
		public void handleUIToExit3PCGameEnd () {
            AllListeners.Instance.bottomPanelClickListener.ForEach(x => x.onClickListener(ToggleBottom.Home));
            UIManager.Instance.gameUIManager.switchToHome(true);
            UIManager.Instance.showUIDuringGamePlay (true);
            ChallengeManager.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
            mZone.mObj.SetActive(false);
        }

        /// <summary>
        /// Repeats the golden ball and texture reset from enableGameEndScreen, then opens the
        /// leaderboard with true and the given close callback.
        /// </summary>
        private void showLeaderboardPopup (UnityAction onCloseleaderboard) {
            ChallengeManager.Instance.teamManager.mZone.userZone.GetComponent<PlayerShotCalculator>().isGoldenBall = false;
			ChallengeManager.Instance.teamManager.mZone.userAvatar.transform.GetChild(1).gameObject.
							GetComponent<Renderer>().sharedMaterial.mainTexture =
			                    DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.ballTexture;
			UIManager.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.showThreePCleaderboard(onCloseleaderboard, true);
        }

		#region timerCallbacks
		private void Start () {
			AllListeners.Instance.timeEventsListener.Add(this);
		}

		private void OnDestroy () {
			AllListeners.Instance.timeEventsListener.Remove(this);
		}
		/// <summary>
		/// Stores the snapshot that enableGameEndScreen later reads to choose between Play Again
		/// and Continue.
		/// </summary>
		public void onEventStateChange(ThreePCEventData eventState) {
			Debug.LogError("threePCGameEnd onEventStateChange");
			threePCData = eventState;
		}

		public void updateCurrEventStartTimers(string[] startTimers) { }
		public void updateNxtEventStartTimers(string[] startTimers) { }
		public void updateNxtEventEndTimers(string[] endTimers) { }
		public void updateCurrEventEndTimers (string[] endTimers) { }
		public void updatePlayWindowEndTimer (string timer) { } 
		#endregion
	}
}
