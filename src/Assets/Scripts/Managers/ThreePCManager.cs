/*
 * Runs the ThreePC event flow: it tracks the latest ThreePCEventData, sends sync data to the
 * backend and decides when the mid-round promo should appear. When onEventStateChange sees a new
 * event or round, it posts a ThreePCSyncInfo, reloads the dashboard through the focus API and
 * passes the new state on to every time-events listener. Before passing it on, it re-checks round
 * eligibility when the round is negative. The promo path compares the stored last-round key with
 * the live WeekNo_eventID_roundNo key, then calls showMidRoundPromo. That sets
 * roundNumForMidRound, which showMidRoundPromoPopUp later reads. The match fee fields are written
 * by the play popup and read here at game end.
 */
using System;
using System.Collections.Generic;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.play.ui;
using com.quavovel.bball.api;
using com.quavovel.bball.ui.customviews;
using UnityEngine.Events;
using com.quavovel.bball.data;
using com.quavovel.bball.fb;
using com.quavovel.bball.manager;
using com.quavovel.bball.tournament;

namespace com.quavovel.bball.manager
{
	public class ThreePCManager : BManager, IDashboard, ITimeEventsListener
	{
		private ThreePCZone _mZone;

		/// <summary>
		/// Fee currency for the next match; ThreePCPlayPopupManager overwrites it when its panel
		/// opens, and getThreePCSyncInfo(true) reports it.
		/// </summary>
		public CurrencyType matchFeeCurrency = CurrencyType.HARD;
		/// <summary>
		/// Last state this manager has seen; it stays null until the first onEventStateChange call,
		/// which only stores it.
		/// </summary>
		private ThreePCEventData eventState;
		private ThreePCPromoManager threePCPromoMgr;
		/// <summary>
		/// Fee for the next match, set by the play popup (normal or happy-hour value) and sent in
		/// the game-end sync.
		/// </summary>
		public int matchFee = 0;
        /// <summary>
        /// Cleared before each eligibility request and set from its response;
        /// compareThreePCLastRoundPlayed honours a same-round match only while this is true.
        /// </summary>
        public bool EligibleForCurrRound = false;
        /// <summary>
        /// Zero-based index into the mid-round reward array, set by showMidRoundPromoContinued and
        /// read later by showMidRoundPromoPopUp.
        /// </summary>
        int roundNumForMidRound = 0;

        void Start ()
		{
			// Registration here is undone in OnDestroy, so a destroyed manager gets no more
			// dashboard or time callbacks.
			AllListeners.Instance.Add (AllListeners.Instance.dashboardListener, this);
			AllListeners.Instance.Add (AllListeners.Instance.timeEventsListener, this);
		}

		void OnDestroy() {
			AllListeners.Instance.Remove (AllListeners.Instance.dashboardListener, this);
			AllListeners.Instance.Remove (AllListeners.Instance.timeEventsListener, this);
		}

		public ThreePCZone mZone {
			get {
				// The component is looked up on the same GameObject once and then cached; the
				// setter can replace it.
				if (_mZone == null) {
					_mZone = gameObject.GetComponent<ThreePCZone> ();
				}
				return _mZone;
			}
			set {
				_mZone = value;
			}
		}

		public void OnDashboardDownloadCompleted ()
		{
			
		}

		public void OnFocusAPICompleted ()
		{
		}

		public void OnTimerUpdation (TimeSpan[] timeSpanArray)
		{
		}

		public void OnDashboardDownloaded_ApplicationFocus ()
		{
			
		}

		public void showThreePCLoadingScreen ()
		{
			_mZone.ThreePCLoadingMgr.showLoadingScreen ();
		}

		public bool compareThreePCLastRoundPlayed()
		{
			string prefsString = PlayerPrefs.GetString (PrefsConsts.THREEPC_LAST_ROUND_PLAYED, string.Empty);
			// No stored round means no promo.
			if (prefsString.Length == 0) {
				return false;
			}
			string eventRoundString = DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.WeekNo_eventID_roundNo;
			if (eventRoundString.Trim ().Length == 0) {
				return false;
			}
			// Both keys are split on '_' into week, event and round; a token that fails TryParse
			// becomes 0, and each key needs at least three tokens.
			string[] prefsToken = prefsString.Split ('_');
			int[] prefsTokenInt = new int[prefsToken.Length];
			for(int i = 0 ; i < prefsToken.Length ; i++) {
				int.TryParse (prefsToken[i], out prefsTokenInt[i]);
			}

			string[] eventToken = eventRoundString.Split ('_');
			int[] eventTokenInt = new int[eventToken.Length];
			for(int i = 0 ; i < eventToken.Length ; i++) {
				int.TryParse (eventToken[i], out eventTokenInt[i]);
			}
			// Example: stored "12_3_2" against live "12_3_3" gives true (next round); against
			// "12_3_2" it is true only if EligibleForCurrRound; against "12_3_4" or "12_4_3" it is
			// false.
			if (eventTokenInt [0] == prefsTokenInt [0]) {
				if (eventTokenInt [1] == prefsTokenInt [1]) {
					if (eventTokenInt [2] == prefsTokenInt [2] && EligibleForCurrRound) {
						return true;
					} else if ((eventTokenInt [2] - prefsTokenInt [2]) == 1) {
						return true;
					} else {
						return false;
					}
				} else return false;
			} else return false;

		}

        public void showMidRoundPromo()
        {
            // The round key is stored as in progress after the popup is requested, so
            // checkPendingPromos can show the same promo again later.
            string prefsPromo_roundTriggered = PlayerPrefs.GetString(PrefsConsts.THREEPC_LAST_ROUND_PLAYED, string.Empty);
            showMidRoundPromoContinued(prefsPromo_roundTriggered);
            PlayerPrefs.SetString(PrefsConsts.THREEPC_ROUND_PROMO_INPROG, prefsPromo_roundTriggered);
        }

        public bool checkPendingPromos(){
            string prefsPromo_Pending = PlayerPrefs.GetString(PrefsConsts.THREEPC_ROUND_PROMO_INPROG, string.Empty);
            // Trim makes a whitespace-only value count as no pending promo.
            if (prefsPromo_Pending.Trim().Length>0){
                showMidRoundPromoContinued(prefsPromo_Pending);
                return true;
            }
            return false;
        }

        private void showMidRoundPromoContinued(string prefsString)
        {
            string[] prefsToken = prefsString.Split('_');
            int[] prefsTokenInt = new int[prefsToken.Length];
            for (int i = 0; i < prefsToken.Length; i++)
            {
                int.TryParse(prefsToken[i], out prefsTokenInt[i]);
            }

            // The round token is one-based, so "12_3_2" gives index 1; the congratulation popup
            // only shows when that index fits inside the reward array.
            roundNumForMidRound = prefsTokenInt[2] - 1;
            if (roundNumForMidRound >= 0 && roundNumForMidRound < ItemsDataManager.Instance.threePCParamsClass.getMidRoundWinRewards().Length)
            {
                Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePCInfoPanel.GetComponent<ThreePCInfoPopupManager>().showCongratulationPopUp();
            }
        }
        public void showMidRoundPromoPopUp() {
            // Relies on roundNumForMidRound from an earlier showMidRoundPromoContinued call that
            // passed the range check.
            ThreePCRoundReward roundReward = ItemsDataManager.Instance.threePCParamsClass.getMidRoundWinRewards()[roundNumForMidRound];
            // The panel is created under this manager and reset to local origin and unit scale so
            // it sits centred over the zone.
            GameObject go = Instantiate(mZone.ThreePCPromoPanel, gameObject.transform);
            go.transform.localPosition = new Vector3 (0f, 0f, 0f);
            go.transform.localScale = new Vector3 (1f, 1f, 1f);
            threePCPromoMgr = go.GetComponent<ThreePCPromoManager> ();
            threePCPromoMgr.initializePopup (roundReward);
        }

		public void hideThreePcInfoPopup() {
			// Every bottom-panel listener is told to switch to Home before the arena background
			// for the ThreePC court is hidden.
			Singleton<AllListeners>.Instance.bottomPanelClickListener.ForEach (x => {
				x.onClickListener(ToggleBottom.Home);
			});
			ArenaBgController arenaBgController = Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection
				.GetComponent<ArenaBgController> ();
			arenaBgController.parentObj.SetActive (false);
			// The court background is only touched if backgrounds were generated; it is hidden and
			// also made fully transparent.
			if (arenaBgController.arenaBgsGenerated!=null && arenaBgController.arenaBgsGenerated.Count>0){
				arenaBgController.arenaBgsGenerated[ItemsDataManager.Instance.threePCParamsClass.getCourtIndex()].SetActive(false);
				arenaBgController.arenaBgsGenerated[ItemsDataManager.Instance.threePCParamsClass.getCourtIndex()].color = new Color(1f, 1f, 1f, 0f);
			}
			Singleton<UIManager> .Instance.gameUIManager.EnableTopZone (true);
			mZone.ThreePCInfoPanel.hideInfoPopup ();
			mZone.ThreePCPlayPanel.hidePlayPanel ();
		}

		public ThreePCSyncInfo getThreePCSyncInfo(bool isGameEnd){
			// With isGameEnd false, the sync carries fee 0, the happy-hour first-match currency,
			// score 0 and accuracy 0, and MatchCount stays the same.
			int threePCFee = isGameEnd? Singleton<UIManager>.Instance.threePCMgr.matchFee : 0;
			CurrencyType threePCFeeType = isGameEnd? Singleton<UIManager>.Instance.threePCMgr.matchFeeCurrency : ItemsDataManager.Instance.threePCParamsClass.getHHFirstMatchCurrType();
			int endedScore = 0;
			int accuracy = 0;
			if (isGameEnd) {
				endedScore = Singleton<ScoreManager>.Instance.scoreInfoUser.score;
				// MatchCount is raised in the shared dashboard data before it is written into the
				// entry, so the sent count includes this match.
				DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.MatchCount++;
				// Accuracy is a whole percentage cut down toward zero: 7 successful of 9 taken
				// gives 77; zero shots gives 0 and avoids a division by zero.
				accuracy = Singleton<ScoreManager>.Instance.scoreInfoUser.shotsTaken != 0 ? (int)(((float)Singleton<ScoreManager> .Instance.scoreInfoUser.successfulShots / (float)Singleton<ScoreManager> .Instance.scoreInfoUser.shotsTaken) * 100f) : 0;
			}
			ThreePCSyncInfo newEntry = new ThreePCSyncInfo (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName,
				DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.ID,
				endedScore.ToString(), threePCFee.ToString(), threePCFeeType,
				DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.MatchCount.ToString(),
				accuracy.ToString());
			return newEntry;
		}

		public void testMethod() {
			GameObject go = Instantiate(mZone.ThreePCPromoPanel, gameObject.transform);
			go.transform.localPosition = new Vector3 (0f, 0f, 0f);
			go.transform.localScale = new Vector3 (1f, 1f, 1f);
			threePCPromoMgr = go.GetComponent<ThreePCPromoManager> ();
			ThreePCRoundReward roundReward = new ThreePCRoundReward ();
			roundReward.bagType = RewardBagType.MVPNewBag;
			roundReward.discountPercentage = 0.5f;
			threePCPromoMgr.initializePopup (roundReward);
		}

		public void checkAndTriggerThreePCPromos ()
		{
			// The promo is only scheduled while the rules, round or play panel is open; Invoke
			// calls showMidRoundPromo by name after half a second.
			bool showMidRoundPromo = compareThreePCLastRoundPlayed ();
			if ((mZone.ThreePCInfoPanel.isRulePanelEnabled || mZone.ThreePCInfoPanel.isRoundPanelEnabled || mZone.ThreePCPlayPanel.mZone.mObj.activeSelf) 
				&& showMidRoundPromo) {
                Invoke("showMidRoundPromo", 0.5f);
			}
		}

		public void onEventStateChange (ThreePCEventData eventStateLatest)
		{
			// The round number is captured before eventState is replaced, so the callback can tell
			// whether the round went up.
			int currentRoundLast = 0;
			if (eventState == null) {
				eventState = eventStateLatest;
				currentRoundLast = eventState.currentRound;
			} else {
				currentRoundLast = eventState.currentRound;
				// Nothing happens unless the event or the round has changed.
				if (eventState.currentEvent != eventStateLatest.currentEvent || eventState.currentRound != eventStateLatest.currentRound)
				{
					eventState = eventStateLatest;
					// The interim sync uses isGameEnd false, so it sends no fee and does not
					// change MatchCount; the loader stays up until one of the callback branches
					// hides it.
					ThreePCSyncInfo newEntry = getThreePCSyncInfo(false);
					mZone.ThreePCInfoPanel.showLoader (true);
					DashboardManager.Instance.syncThreePCData (newEntry, delegate(string result) {
						DashboardManager.Instance.GetOnFocusAPI (delegate(string result_) {
							if(GameManager.Instance.checkIfDownloadSuccesful(result_)){
								// FromJsonOverwrite fills the existing dashboardInfo in place, so
								// anything holding that object sees the new values.
								JsonUtility.FromJsonOverwrite(result_, DashboardManager.Instance.dashboardInfo);
								if (currentRoundLast < eventState.currentRound) {
									GameManager.Instance.liveEventTimeCtrlr.resetEventsData ();
								}
								GameManager.Instance.liveEventTimeCtrlr.setDashboardSyncTime ();
                                int localRoundNum = eventState.currentRound;

                                // A negative round, together with a negative event and nextRound
                                // 0, fetches the tournament reward, but only while a ThreePC panel
                                // or the game-end screen is open.
                                if (localRoundNum < 0){
                                    if (eventState.currentEvent < 0 && eventState.nextRound == 0)
                                    {
                                        if (mZone.ThreePCInfoPanel.isRulePanelEnabled || mZone.ThreePCInfoPanel.isRoundPanelEnabled
                                            || mZone.ThreePCPlayPanel.mZone.mObj.activeSelf || mZone.ThreePCGameEndManager.mZone.mObj.activeSelf)
                                        {
                                            Singleton<TournamentRewardManager>.Instance.GetTournamentReward();
                                        }
                                    }
                                    // Eligibility is cleared first, so a promo check that runs
                                    // before the response treats a same-round match as not
                                    // eligible.
                                    Singleton<UIManager>.Instance.threePCMgr.EligibleForCurrRound = false;
                                    DashboardManager.Instance.checkNextRoundEligibility(delegate (string eligibleResult)
                                    {
                                        RoundEligibleInfo roundEligible = JsonUtility.FromJson<RoundEligibleInfo>(eligibleResult);
                                        Singleton<UIManager>.Instance.threePCMgr.EligibleForCurrRound = roundEligible.eligibleForCurrRound;
                                        checkAndTriggerThreePCPromos();
                                        Singleton<AllListeners>.Instance.timeEventsListener.ForEach(x =>
                                        {
                                            x.onEventStateChange(eventState);
                                        });
                                        mZone.ThreePCInfoPanel.showLoader(false);
                                    });
                                } else
                                {
                                    // This manager is itself a time-events listener, but the state
                                    // it receives now equals eventState, so the change check stops
                                    // a second sync.
                                    Singleton<AllListeners>.Instance.timeEventsListener.ForEach(x =>
                                    {
                                        x.onEventStateChange(eventState);
                                    });
                                    mZone.ThreePCInfoPanel.showLoader(false);
                                }
							} else{
								Debug.Log("OnFocusAPI Download not Succesful");
								// On a failed download the state is still accepted and passed on,
								// and the loader is hidden.
								eventState = eventStateLatest;
								mZone.ThreePCInfoPanel.showLoader (false);
								Singleton<AllListeners>.Instance.timeEventsListener.ForEach(x => {
									x.onEventStateChange(eventState);
								});
							}
						});
					});
				}
			}
		}

		public void updateCurrEventStartTimers (string[] startTimers)
		{
		}

		public void updateNxtEventStartTimers (string[] startTimers)
		{
		}

		public void updateNxtEventEndTimers (string[] endTimers)
		{
		}

		public void updateCurrEventEndTimers (string[] endTimers)
		{
		}

		public void updatePlayWindowEndTimer (string timer)
		{
		}
	}
}
