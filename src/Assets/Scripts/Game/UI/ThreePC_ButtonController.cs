/*
 * Controls the 3PC button on the home screen. It joins the shared time events listener list on
 * Start and leaves it on OnDestroy, and it receives event state snapshots through
 * onEventStateChange. From the player's level and the current event and round indices, it picks a
 * button mode and at most one of four timer modes. The timer callbacks write into timerText2 only
 * when their mode flag is set. Taps are routed by the stored mode either to an info popup or to
 * the main handler, which opens a popup, requests the leaderboard and re-enables the home button a
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.util.extension;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using com.quavovel.bball.util;
using com.quavovel.bball.home;

namespace com.quavovel.bball.manager
{
	public class ThreePCButtonController : BManager, ITimeEventsListener {
		public Text timerText1;
		public Text timerText2;
        public Image threePCButtonGlow;
		public Button threePCButton;
		public Button threePCDisabledButton;
        /// <summary>
        /// Defaults to EVENT_OVER, which onClickThreePCDisabledButton handles like a waiting state
        /// by forwarding to onClickThreePCButton.
        /// </summary>
        internal ThreePCEventMode state = ThreePCEventMode.EVENT_OVER;
		/// <summary>
		/// Each flag gates exactly one timer callback; onEventStateChange clears all four and then
		/// sets at most one.
		/// </summary>
		private bool showNextEventTimer, showNextRoundTimer, showCurrentRoundTimer, showPlayWindowTimer;
		private ThreePCEventData threePCData = new ThreePCEventData();

		/// <summary>
		/// Re-applies the last stored snapshot so the button matches the current level and event
		/// state each time it is shown. Before any snapshot arrives, this is a default
		/// ThreePCEventData with currentEvent -1, giving the "EVENT STARTS IN" mode if the level
		/// check passes.
		/// </summary>
		private void OnEnable(){
			onEventStateChange(threePCData);
		}

        public void updateUITimers(TimeSpan ts, int roundNum)
        {
          
        }

		/// <summary>
		/// Equal levels pass, so a player at level 5 with an unlock level of 5 is unlocked.
		/// </summary>
		private bool checkLevelCondition(){
			userStatsData UserStats = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats;
			return (UserStats.Level >= ItemsDataManager.Instance.threePCParamsClass.getUnlockLevel());
		}

		/// <summary>
		/// Passing true hides the disabled overlay button and turns on the Animator and glow;
		/// passing false shows the overlay and turns both off. threePCButton itself is not touched
		/// here.
		/// </summary>
		public void manageButtonState(bool threePCEnabled, ThreePCEventMode _state){ 
			state = _state;
            threePCDisabledButton.SetActive(!threePCEnabled);
			GetComponent<Animator>().enabled = threePCEnabled;  
            threePCButtonGlow.SetActive(threePCEnabled);
        }

		public void openThreePCRoundsInfoPopup () {
			GameObject tmpInfoModal = createInfoModal();
			tmpInfoModal.GetComponent<ThreePCInfoPopupManager>().showRoundsInfo();
		}

		/// <summary>
		/// Prepares the background and bars first, then returns the shared info panel so the caller
		/// can pick which view to show on it.
		/// </summary>
		private GameObject createInfoModal(){
			handleUIForThreePCPopup();
			return UIManager.Instance.threePCMgr.mZone.ThreePCInfoPanel.gameObject;
		}

		public void handleUIForThreePCPopup () {
			// The court index selects which generated arena background is shown, so it must be a
			// valid index into arenaBgsGenerated; the colour set below makes it fully opaque.
			int i = ItemsDataManager.Instance.threePCParamsClass.getCourtIndex();
			UIManager.Instance.gameUIManager.EnableTopZone(false);
			ArenaBgController ArenaMgr = UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent<ArenaBgController>();
			ArenaMgr.parentObj.SetActive(true);
			ArenaMgr.arenaBgsGenerated[i].SetActive(true);
			ArenaMgr.arenaBgsGenerated[i].color = new Color(1, 1, 1, 1);
			UIManager.Instance.gameUIManager.mZone.infoPanel.setHomePanel(false);
			UIManager.Instance.gameUIManager.mZone.bZone.animatingBottomBarText(false, false, false);	
			UIManager.Instance.gameUIManager.resetTopBottomBar();
			UIManager.Instance.gameUIManager.mZone.bZone.reset();
		}
		
		/// <summary>
		/// ROUND_INPROG has no case here, so in that state a tap through this method does nothing.
		/// </summary>
		public void onClickThreePCDisabledButton () {
			switch(state){
			case ThreePCEventMode.LEVEL_NOT_CLEARED:
				GameObject tmpInfoModal1 = createInfoModal();
				tmpInfoModal1.GetComponent<ThreePCInfoPopupManager>().showLockedInfo(ItemsDataManager.Instance.threePCParamsClass.getUnlockLevel());
				break;
			case ThreePCEventMode.NOT_STARTED_YET:
				GameObject tmpInfoModal = createInfoModal();
				tmpInfoModal.GetComponent<ThreePCInfoPopupManager>().showRoundDisabledInfo();
				break;
			case ThreePCEventMode.WAITING_NXT_ROUND:
			case ThreePCEventMode.EVENT_OVER:
				onClickThreePCButton();
				break;
			}
		}

		public void onClickThreePCButton () {
            GoogleAnalyticsManager.Instance.LogScreen("Tap on 3PC button");
			// The flag is set before the unlocked info is shown, so only the first tap ever sees
			// that view and later taps open the rounds info.
			if (PlayerPrefs.GetInt(PrefsConsts.THREEPC_INFOMODAL_SHOWN, 0) == 0) {
				PlayerPrefs.SetInt(PrefsConsts.THREEPC_INFOMODAL_SHOWN, 1);
				GameObject tmpInfoModal = createInfoModal();
				tmpInfoModal.GetComponent<ThreePCInfoPopupManager>().showUnlockedInfo();
			} else {
				openThreePCRoundsInfoPopup();
			}

            // The leaderboard fetch is requested on every tap, whichever popup was opened.
            UIManager.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.fetchThreePcLeaderboard();

            // Invoke looks the method up by its string name, so renaming enableHomeButton would
            // silently stop this delayed call.
            Invoke("enableHomeButton", 1.0f);
        }

        private void enableHomeButton()
        {
            UIManager.Instance.gameUIManager.mZone.bZone.home.interactable = true;
        }

		#region timerCallbacks

		private void Start () {
			AllListeners.Instance.timeEventsListener.Add(this);
		}

		private void OnDestroy () {
			AllListeners.Instance.timeEventsListener.Remove(this);
		}
		
		/// <summary>
		/// Branches are checked in order: level, then no current event (-1), then no current round
		/// (-1), then a running round. For example, if the level passes, currentEvent is 2,
		/// currentRound is -1 and nextRound is 1, the label becomes round 1's name plus " STARTS
		/// IN". The next-round timer is then shown and the button is disabled with
		/// WAITING_NXT_ROUND.
		/// </summary>
		public void onEventStateChange(ThreePCEventData eventState) {
			threePCData = eventState;
			showNextEventTimer = false;
			showNextRoundTimer = false;
			showCurrentRoundTimer = false;
			showPlayWindowTimer = false;

			if(!checkLevelCondition()) {
				timerText1.text = "UNLOCKS AT";
				timerText2.text = "LVL " + ItemsDataManager.Instance.threePCParamsClass.getUnlockLevel();
				manageButtonState (false, ThreePCEventMode.LEVEL_NOT_CLEARED);
			} else if (threePCData.currentEvent == -1) {
				timerText1.text = "EVENT STARTS IN";
				showNextEventTimer = true;
				manageButtonState (false, ThreePCEventMode.EVENT_OVER);
			} else if (threePCData.currentRound == -1) {
				timerText1.text = ItemsDataManager.Instance.threePCParamsClass.getThreePCRoundsData()[threePCData.nextRound].roundName.ToUpper() + " STARTS IN";
				showNextRoundTimer = true;
				manageButtonState (false, ThreePCEventMode.WAITING_NXT_ROUND);
			} else {
				// Inside a running round, an open play window takes priority over the round end
				// timer.
				if (threePCData.playWindowState == PlayWindowState.IN_PROG) {
					timerText1.text = "PLAY WINDOW ENDS IN";
					showPlayWindowTimer = true;
				} else {
					timerText1.text = ItemsDataManager.Instance.threePCParamsClass.getThreePCRoundsData()[threePCData.currentRound].roundName.ToUpper() + " ENDS IN";
					showCurrentRoundTimer = true;
				}
				manageButtonState (true, ThreePCEventMode.ROUND_INPROG);
			}
		}

		/// <summary>
		/// The start timers are indexed by round, so nextRound must lie inside the array.
		/// </summary>
		public void updateCurrEventStartTimers(string[] startTimers) {
			if (showNextRoundTimer) {
				timerText2.text = startTimers[threePCData.nextRound];
			}
		}
		
		/// <summary>
		/// Only the first entry is used for the next event countdown.
		/// </summary>
		public void updateNxtEventStartTimers(string[] startTimers) {
			if (showNextEventTimer) {
				timerText2.text = startTimers[0];	
			}
		}
		
		public void updateNxtEventEndTimers(string[] endTimers) { 

		}
		
		/// <summary>
		/// The end timers are indexed by currentRound, which is not -1 whenever this flag is set.
		/// </summary>
		public void updateCurrEventEndTimers (string[] endTimers) { 
			if (showCurrentRoundTimer) {
				timerText2.text = endTimers[threePCData.currentRound];
			}
		}

		public void updatePlayWindowEndTimer (string timer) { 
			if (showPlayWindowTimer) {
				timerText2.text = timer;
			}
		} 
		#endregion
	}
}
