/*
 * Drives a 3PC info popup with a rules panel and a rounds/prizes panel, and swaps between them
 * with a rotation tween via flipPanel. Round rows are built from a prefab, one per roundTimeData
 * entry of the current event, or of the next event when none is running. fillRoundsInfo then marks
 * each row's status and timers from the latest ThreePCEventData received through
 * onEventStateChange. It then runs checkPlayerEligibilityInRound, which sets
 * qualifiedRoundFromServer before setPlayBtnVisibility reads it. The timer update methods cache
 * their arrays and push them to the rows only while the rounds panel is shown.
 */
namespace com.quavovel.bball.manager {
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine.UI;
	using com.quavovel.util;
	using com.quavovel.bball.api;
	using com.quavovel.bball.data;
	using com.quavovel.bball.util;

	/// <summary>
	/// Guarantees a ThreePCInfoPopupZone on the same GameObject, which the mZone getter looks up.
	/// </summary>
	[RequireComponent(typeof(ThreePCInfoPopupZone))]
	public class ThreePCInfoPopupManager : BManager,ITimeEventsListener
	{
		/// <summary>
		/// Backing field for mZone, filled on first access.
		/// </summary>
		private ThreePCInfoPopupZone _Mzone;
		/// <summary>
		/// Round count of the event chosen in fillRoundsInfo; sets how many rows stay active and
		/// bounds the loops in the timer update methods.
		/// </summary>
		private int totalRounds;
		/// <summary>
		/// True when the dashboard's RoundNumber equals currentRound; set in
		/// checkPlayerEligibilityInRound and read by setPlayBtnVisibility, so it holds the previous
		/// value until that check runs.
		/// </summary>
		private bool qualifiedRoundFromServer;
		/// <summary>
		/// These flags mirror panel state: isRoundPanelEnabled gates refreshes from event and timer
		/// callbacks, and isPrizePanelEnabled decides which tab showRoundsInfo reopens.
		/// </summary>
		public bool isRulePanelEnabled;
		public bool isRoundPanelEnabled;
		public bool isPrizePanelEnabled;

		/// <summary>
		/// Latest timer strings, one per round, kept so fillRoundsInfo can reapply them after the
		/// rows are reset.
		/// </summary>
		private string[] currEventStartTimers;
		private string[] currEventEndTimers;
		private string[] nextEventStartTimers;
		private string[] nextEventEndTimers;
		private string playWindowTimer;


		private bool qualifiedForNextRound = true;

		/// <summary>
		/// Row i shows round i+1; rows persist across refreshes until hideInfoPopup destroys them.
		/// </summary>
		private List<ThreePCRoundInfoZone> roundsInfoList = new List<ThreePCRoundInfoZone>();
		private List<ThreePCRewardInfoZone> rewardsList = new List<ThreePCRewardInfoZone>();
		/// <summary>
		/// Holds a default instance until the first onEventStateChange replaces it.
		/// </summary>
		private ThreePCEventData threePCData = new ThreePCEventData();

		private ThreePCInfoPopupZone mZone{
			get{
				// Falls back to adding the component if none is found, then caches it.
				if(_Mzone==null)
				{
					_Mzone=this.GetOrAddComponent<ThreePCInfoPopupZone>();
				}
				return _Mzone;
			}
		}

		/// <summary>
		/// Destroys every round and prize row object and empties both lists, so the next showing
		/// rebuilds them; clearing isPrizePanelEnabled makes the rounds tab the default on reopen.
		/// </summary>
		public void hideInfoPopup()
		{
			isPrizePanelEnabled = false;
			mZone.roundInfoPanel.scrollViewContent.transform.DestroyChildren();
			mZone.prizePanel.scrollPanel.contentParent.transform.DestroyChildren();
			roundsInfoList.Clear();
			rewardsList.Clear();
			showRuleInfoPanel(false);
			showRoundInfoPanel(false);
		}

		private void showRuleInfoPanel(bool show)
		{
			isRulePanelEnabled = show;
			mZone.rulePanel.mObj.SetActive(show);
			// Rotation is reset to zero so a panel left edge-on by a flip shows face-on again.
			mZone.rulePanel.mObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		private void showRoundInfoPanel(bool show)
		{
			isRoundPanelEnabled = show;
			mZone.roundInfoPanel.mObj.SetActive(show);
			mZone.roundInfoPanel.mObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		public void showLockedInfo(int unlockLevel)
		{
			showRuleInfoPanel(true);
			// The level is appended with no space, e.g. unlockLevel 12 gives "UNLOCKS AT LVL12".
			mZone.rulePanel.button_Locked.transform.GetChild(0).GetComponent<Text>().text = "UNLOCKS AT LVL" + unlockLevel;
			mZone.rulePanel.button_Continue.SetActive(false);
			mZone.rulePanel.button_Locked.SetActive(true);
		}

		public void showUnlockedInfo()
		{
			showRoundInfoPanel(false);
			showRuleInfoPanel(true);
			mZone.rulePanel.button_Continue.SetActive(true);
			mZone.rulePanel.button_Locked.SetActive(false);
		}

		/// <summary>
		/// Only swaps the rule panel's buttons; it does not show the panel itself.
		/// </summary>
		public void showRoundDisabledInfo()
		{
			mZone.rulePanel.button_Continue.SetActive(true);
			mZone.rulePanel.button_Locked.SetActive(false);
		}

		public void showNormalInfo()
		{
			mZone.rulePanel.button_Continue.SetActive(true);
			mZone.rulePanel.button_Locked.SetActive(false);
		}

		public void onClickContinue()
		{
			// The rule panel rotates out, and the panels are swapped at the half-way point while
			// both are edge-on.
			StartCoroutine(flipPanel(mZone.rulePanel.tweenObj,mZone.roundInfoPanel.tweenObj, ()=>{
				showRoundsInfo();
			}));
			GoogleAnalyticsManager.Instance.LogScreen("Tap on Continue on 3PC Rules PopUp");
		}

		public void onClickOK()
		{
			GoogleAnalyticsManager.Instance.LogScreen("Tap on Unlock Btn on 3PC Locked PopUp");
			// Leaves the popup and returns to the home screen.
			Singleton<UIManager>.Instance.gameUIManager.switchToHome(true);
		}

		public void selectRoundsTab()
		{
			GoogleAnalyticsManager.Instance.LogScreen("Tap on Rounds tab in 3PC");
			isPrizePanelEnabled = false;
			mZone.activeBtn(true);
			mZone.roundInfoPanel.bottomPanel.SetActive(true);
			mZone.roundInfoPanel.middlePanel.SetActive(true);
			mZone.prizePanel.mObj.SetActive(false);
		}

		public void selectPrizesTab()
		{
			GoogleAnalyticsManager.Instance.LogScreen("Tap on Prizes tab in 3PC");
			isPrizePanelEnabled = true;
			mZone.activeBtn(false);
			mZone.roundInfoPanel.bottomPanel.SetActive(false);
			mZone.roundInfoPanel.middlePanel.SetActive(false);
			mZone.prizePanel.mObj.SetActive(true);

			// The first visit creates a fixed ten reward rows with indices 0 to 9; later visits
			// refresh the existing rows in place.
			if (rewardsList.Count <= 0)
			{
				for (int i = 0; i < 10; i++)
				{
					var panel = createRewardRows(i);
					rewardsList.Add(panel);
				}
			}
			else
			{
				for(int i=0;i<rewardsList.Count;i++)
				{
					rewardsList[i].setValues(i);
				}
			}
		}

		/// <summary>
		/// The button is active only while the play window is NOT_STARTED or IN_PROG, and only when
		/// the server round matched or currentRound is 0. Otherwise the disabled text is chosen in
		/// order: currentRound -1, then window OVER, then not qualified. For example, currentRound
		/// 2, IN_PROG and RoundNumber 1 give a disabled button reading "DIDN'T QUALIFY TO THIS
		/// ROUND".
		/// </summary>
		private void setPlayBtnVisibility()
		{
			Debug.LogError("setPlayBtnVisibility threePCData.playWindowState "+ threePCData.playWindowState);
			bool playWindowPlayableState = threePCData.playWindowState == PlayWindowState.NOT_STARTED || threePCData.playWindowState == PlayWindowState.IN_PROG;
			Debug.LogError("setPlayBtnVisibility plawWindowPlayableState " + playWindowPlayableState);
			Debug.LogError("setPlayBtnVisibility qualifiedRoundFromServer " + qualifiedRoundFromServer);
			Debug.LogError("setPlayBtnVisibility threePCData.currentRound " + threePCData.currentRound);

			bool showActiveBtn = false;
			if (playWindowPlayableState && qualifiedRoundFromServer)
			{
				showActiveBtn = true;
			}
			else if (playWindowPlayableState && threePCData.currentRound == 0)
			{
				showActiveBtn = true;
			}

			mZone.roundInfoPanel.enabledPlayBtn.SetActive(showActiveBtn);
			mZone.roundInfoPanel.disabledPlayBtn.SetActive(!showActiveBtn);
			if (!showActiveBtn)
			{
				if (threePCData.currentRound == -1)
				{
					mZone.roundInfoPanel.disabledButtonText.text = "WAITING FOR ROUND TO START";
				}
				else if (threePCData.playWindowState == PlayWindowState.OVER)
				{
					mZone.roundInfoPanel.disabledButtonText.text = "PLAY WINDOW HAS EXPIRED FOR YOU";
				}
				else
				{
					mZone.roundInfoPanel.disabledButtonText.text = "DIDN'T QUALIFY TO THIS ROUND";
				}
			}
		}

		public void showRulesPopup()
		{
			showRuleInfoPanel(true);
			showRoundInfoPanel(false);
		}

		public void showRoundsInfo()
		{
			// Rows must exist before fillRoundsInfo, which indexes them directly, so
			// createRoundInfoModel runs first.
			showRuleInfoPanel(false);
			showRoundInfoPanel(true);
			if (isPrizePanelEnabled)
			{
				selectPrizesTab();
			}
			else
			{
				selectRoundsTab();
			}
			createRoundInfoModel();
			fillRoundsInfo();

			//For showing pop up with eligible rounds.
			if (!Singleton<UIManager>.Instance.threePCMgr.checkPendingPromos())
			{

				// Promos fire only between rounds of a running event (an event is set, a next
				// round above 0 is scheduled, no round is current) and only if the player is
				// eligible.
				if (threePCData.currentEvent >= 0 && threePCData.nextRound > 0 && threePCData.currentRound == -1
				&& Singleton<UIManager>.Instance.threePCMgr.EligibleForCurrRound)
				{
					Singleton<UIManager>.Instance.threePCMgr.checkAndTriggerThreePCPromos();
				}

			}
		}

		private ThreePCRoundInfoZone createRoundRows(int index)
		{
			var panel = Instantiate (mZone.roundInfoPanel.roundInfoPrefab);
			// Passing false keeps the prefab's local layout under the scroll content instead of
			// its world position.
			panel.transform.SetParent (mZone.roundInfoPanel.scrollViewContent.transform,false);
			// The row label is 1-based: index 0 displays round 1.
			panel.GetComponent<ThreePCRoundInfoZone> ().setValues (index+1);

			return panel.GetComponent<ThreePCRoundInfoZone> ();
		}

		private ThreePCRewardInfoZone createRewardRows(int index)
		{
			var panel = Instantiate (mZone.prizePanel.scrollPanel.profilePrefab);
			panel.transform.SetParent (mZone.prizePanel.scrollPanel.contentParent.transform,false);
			panel.GetComponent<ThreePCRewardInfoZone> ().setValues (index);

			return panel.GetComponent<ThreePCRewardInfoZone> ();
		}

		private void createRoundInfoModel()
		{
			// Rows already exist, so resizing for a different event is left to
			// refreshRoundRowsForNewEvent.
			if (roundsInfoList.Count > 0)
				return;
			
			// An event index of -1 means no event is running, so the next event's schedule is
			// used.
			int eventIndex = threePCData.currentEvent != -1 ? threePCData.currentEvent:threePCData.nextEvent;
			EventTimeData eventData = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime[eventIndex];

			for (int i = eventData.roundTimeData.Length, index = 0; index < i; index++)
			{
				roundsInfoList.Add(createRoundRows(index));
			}
		}

		/// <summary>
		/// Resets the rows, then marks the highlighted round. With no current round, the nextRound
		/// row gets the active background and either the current or the next event timer. Otherwise
		/// earlier rows are cleared, the current row is highlighted, and later rows are cleared.
		/// For example, currentRound 1 of 3 with window OVER gives row 0 cleared, row 1 status
		/// (false,false,true,false) and row 2 cleared.
		/// </summary>
		private	void fillRoundsInfo()
		{
			int currentEventIndex = threePCData.currentEvent != -1 ? threePCData.currentEvent : threePCData.nextEvent;
			int roundsNumberFromServer = threePCData.currentRound;
			int totalRoundsOfCurrEvent = 0;
			if (threePCData.currentEvent < 0)
			{
				totalRoundsOfCurrEvent = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime[threePCData.nextEvent].roundTimeData.Length;
			}
			else
			{
				totalRoundsOfCurrEvent = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime[threePCData.currentEvent].roundTimeData.Length;
			}

			totalRounds = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime[currentEventIndex].roundTimeData.Length;
			// Hides all rows and reactivates exactly totalRounds of them, creating any that are
			// missing, before they are indexed below.
			refreshRoundRowsForNewEvent();
			if (roundsNumberFromServer == -1)
			{
				if (threePCData.nextRound != -1)
				{
					if (threePCData.currentEvent == -1)
					{
						roundsInfoList[threePCData.nextRound].showCurrentEventTimer(false);
						roundsInfoList[threePCData.nextRound].showNextEventTimer(true);
					}
					else
					{
						roundsInfoList[threePCData.nextRound].showCurrentEventTimer(true);
						roundsInfoList[threePCData.nextRound].showNextEventTimer(false);
					}

					roundsInfoList[threePCData.nextRound].showRoundStatus(true, false, false, false);
					roundsInfoList[threePCData.nextRound].setActiveBg();
				}

			}
			else
			{
				for (int index = 0; index < roundsNumberFromServer; index++)
				{
					roundsInfoList[index].showCurrentEventTimer(false);
					roundsInfoList[index].showNextEventTimer(false);
					roundsInfoList[index].showRoundStatus(false, false, false, false);
				}

				roundsInfoList[roundsNumberFromServer].setActiveBg();
				roundsInfoList[roundsNumberFromServer].showCurrentEventTimer(true);
				roundsInfoList[roundsNumberFromServer].showNextEventTimer(false);
				// Any window state other than OVER counts as qualified; the IN_PROG case takes its
				// own fourth status flag first.
				bool qualified = threePCData.playWindowState == PlayWindowState.OVER ? false : true;
				if(threePCData.playWindowState == PlayWindowState.IN_PROG)
				{
					roundsInfoList[roundsNumberFromServer].showRoundStatus(false,false,false,true);
				}
				else
				{
					roundsInfoList[roundsNumberFromServer].showRoundStatus(false,qualified,!qualified,false);
				}
				for (int i = roundsNumberFromServer + 1; i < totalRoundsOfCurrEvent; i++)
				{
					roundsInfoList[i].showCurrentEventTimer(false);
					roundsInfoList[i].showNextEventTimer(false);
					roundsInfoList[i].showRoundStatus(false,false,false,false);
				}
			}

			// Timers are only reapplied once the first start-timer array has arrived.
			if (currEventStartTimers != null)
			{
				for (int index = 0; index < totalRoundsOfCurrEvent; index++)
				{
					roundsInfoList[index].setCurrentEventStartTimer(currEventStartTimers[index]);
					roundsInfoList[index].setCurrentEventEndTimer(currEventEndTimers[index]);
					roundsInfoList[index].setNextEventStartTimer(nextEventStartTimers[index]);
					roundsInfoList[index].setNextEventEndTimer(nextEventEndTimers[index]);
					roundsInfoList[index].setPlayWindowTimer(playWindowTimer);
				}
			}

			// Runs last because it sets qualifiedRoundFromServer and the play button from the
			// rows' final state.
			checkPlayerEligibilityInRound();
		}

		/// <summary>
		/// Every row is reset and hidden first, then the first totalRounds rows are reactivated. If
		/// there are too few rows, all are shown and the missing ones are appended; for example, 3
		/// rows and totalRounds 5 adds rows at indices 3 and 4, labelled 4 and 5.
		/// </summary>
		private void refreshRoundRowsForNewEvent()
		{
			for(int i=0;i<roundsInfoList.Count;i++)
			{
				roundsInfoList[i].resetZoneState();
				roundsInfoList[i].gameObject.SetActive(false);
			}

			if(roundsInfoList.Count >= totalRounds)
			{
				for (int index = 0; index < totalRounds; index++)
				{
					roundsInfoList[index].gameObject.SetActive(true);
				}
			}
			else
			{
				for(int i=0;i<roundsInfoList.Count;i++)
				{
					roundsInfoList[i].gameObject.SetActive(true);
				}

				for (int index = roundsInfoList.Count; index < totalRounds; index++)
				{
					roundsInfoList.Add(createRoundRows(index));
				}
			}
		}
		/// <summary>
		/// Places the profile picture on row 0 when nextRound or the server RoundNumber is 0, and
		/// otherwise on the RoundNumber row. It then sets each row's three-flag player status.
		/// Between rounds, rows before the server round get the second flag, and rows before
		/// nextRound get the second or third flag by EligibleForCurrRound. During a round, earlier
		/// rows take the second or third flag and the rest take the first. For example,
		/// currentRound 2, RoundNumber 1 and 4 rounds give row 0 (false,true,false), row 1
		/// (false,false,true), and rows 2 and 3 (true,false,false).
		/// </summary>
		public void checkPlayerEligibilityInRound()
		{
			int roundsNumberFromServer=Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.RoundNumber;
			qualifiedRoundFromServer = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.RoundNumber == threePCData.currentRound?true:false;
			if(threePCData.nextRound==0 || roundsNumberFromServer==0)
			{
				roundsInfoList[0].showProfilePic(true);
			}
			else
			{
				roundsInfoList[roundsNumberFromServer].showProfilePic(true);
			}
			Debug.LogError("checkPlayerEligibilityInRound threePCData.currentRound "+threePCData.currentRound);
			Debug.LogError("checkPlayerEligibilityInRound threePCData.currentEvent "+threePCData.currentEvent);
			if (threePCData.currentRound < 0)
			{
				int totalRoundsOfCurrEvent = 0;
				// Without a running event, every round of the next event shows the first status
				// flag.
				if (threePCData.currentEvent < 0)
				{
					totalRoundsOfCurrEvent = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime[threePCData.nextEvent].roundTimeData.Length;
					for (int index = 0; index < totalRoundsOfCurrEvent; index++)
					{
							roundsInfoList[index].showPlayerStatusInRound(true, false, false);
					}
				}
				else
				{
					totalRoundsOfCurrEvent = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime[threePCData.currentEvent].roundTimeData.Length;
					for (int index = 0; index < totalRoundsOfCurrEvent; index++)
					{
						if (index < roundsNumberFromServer)
						{
							roundsInfoList[index].showPlayerStatusInRound(false, true, false);
						}
						else if (index < threePCData.nextRound && threePCData.nextRound>0)
						{
							if (Singleton<UIManager>.Instance.threePCMgr.EligibleForCurrRound)
							{
								roundsInfoList[index].showPlayerStatusInRound(false, true, false);
							}
							else
							{
								roundsInfoList[index].showPlayerStatusInRound(false, false, true);
							}
						}
					}
				}
			}
			else
			{
				Debug.Log("roundsNumberFromServer " + roundsNumberFromServer);
				int totalRoundsOfCurrEvent = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime[threePCData.currentEvent].roundTimeData.Length;
				for (int index = 0; index < totalRoundsOfCurrEvent; index++)
				{
					if(threePCData.currentRound>index)
					{
						if (index < roundsNumberFromServer)
						{
							roundsInfoList[index].showPlayerStatusInRound(false, true, false);
						}
						else if (index < threePCData.currentRound)
						{
							roundsInfoList[index].showPlayerStatusInRound(false, false, true);
						}
					}
					else
					{
						roundsInfoList[index].showPlayerStatusInRound(true, false, false);
					}
				}
				if(threePCData.currentRound==0)
				{
					roundsInfoList[0].showPlayerStatusInRound(true, false, false);
				}
			}
			setPlayBtnVisibility();
		}
		/// <summary>
		/// Replaces the tabs and both play buttons with a continue button; onContinueBtnClick
		/// undoes this and recomputes the play button.
		/// </summary>
		public void showCongratulationPopUp()
		{
			mZone.roundInfoPanel.prizeRoundsBtnContainer.SetActive(false);
			mZone.roundInfoPanel.congratzContainer.SetActive(true);
			mZone.roundInfoPanel.enabledPlayBtn.SetActive(false);
			mZone.roundInfoPanel.disabledPlayBtn.SetActive(false);
			mZone.roundInfoPanel.continueBtn.SetActive(true);
		}

		public void onPlayBtnClicked()
		{
			GoogleAnalyticsManager.Instance.LogScreen("Tap on Enter button to play 3PC");
			this.showRoundInfoPanel(false);
			// The round panel is hidden before the play panel is shown.
			Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePCPlayPanel.showPlayPanel();
		}

		public void onInfoBtnClicked()
		{
			GoogleAnalyticsManager.Instance.LogScreen("Tap on 3PC Info button");
			StartCoroutine(flipPanel(mZone.roundInfoPanel.tweenObj,mZone.rulePanel.tweenObj, ()=>{
				showUnlockedInfo();
				}));
		}
		public void onCrossBtnClick()
		{
			// The court index picks which generated arena background to hide and fade to fully
			// transparent before returning to the home panel.
			int arenaSelected = Singleton<ItemsDataManager>.Instance.threePCParamsClass.getCourtIndex();
			Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(true);
			ArenaBgController arenaBgConController = Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent<ArenaBgController>();
			arenaBgConController.parentObj.SetActive(false);
			arenaBgConController.arenaBgsGenerated[arenaSelected].SetActive(false);
			arenaBgConController.arenaBgsGenerated[arenaSelected].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.setHomePanel(true);
			Singleton<UIManager>.Instance.threePCMgr.hideThreePcInfoPopup();
		}

		public void onContinueBtnClick()
		{
			mZone.roundInfoPanel.prizeRoundsBtnContainer.SetActive(true);
			mZone.roundInfoPanel.congratzContainer.SetActive(false);
			mZone.roundInfoPanel.continueBtn.SetActive(false);
			setPlayBtnVisibility();
			Singleton<UIManager>.Instance.threePCMgr.showMidRoundPromoPopUp();
		}

		/// <summary>
		/// Rotates objOut from 0 to 90 degrees on Y and waits its duration. It then runs
		/// onHalfFlipDone to swap content while the panels are edge-on, and rotates objIn from 90
		/// back to 0.
		/// </summary>
		private IEnumerator flipPanel(TweenRotation objOut,TweenRotation objIn, UnityEngine.Events.UnityAction onHalfFlipDone)
		{
			objOut.ResetToBeginning();
			objIn.ResetToBeginning();
			objOut.from = new Vector3(0,0,0);
			objOut.to = new Vector3(0,90,0);
			objOut.enabled = false;
			objOut.enabled = true;
			objOut.PlayForward();
			yield return new WaitForSeconds(objOut.duration);
			onHalfFlipDone();
			objIn.from = new Vector3(0,90,0);
			objIn.to = new Vector3(0,0,0);
			objIn.enabled = false;
			objIn.enabled = true;
			objIn.PlayForward();
		}

		public void showLoader(bool show)
		{
			mZone.loader.SetActive(show);
			if (show)
			{
				mZone.loaderIndicator.alignment = TextAnchor.MiddleLeft;
				// Ticks immediately and then every half second until showLoader(false) cancels it.
				InvokeRepeating("AnimateLoadingIndicator",0,0.5f);
			}
			else
			{
				CancelInvoke("AnimateLoadingIndicator");
			}
		}

		/// <summary>
		/// Starting from empty, each tick appends ". ", so the lengths run 2, 4, 6; the fourth tick
		/// reaches 8, which clears the text, giving a cycle of up to three dots.
		/// </summary>
		void AnimateLoadingIndicator()
		{
			mZone.loaderIndicator.text += ". ";
			if(mZone.loaderIndicator.text.Length >= 7)
			{
				mZone.loaderIndicator.text = string.Empty;
			}
		}

		void Start()
		{
			// Registers for event and timer callbacks for the component's lifetime; the matching
			// removal is in OnDestroy.
			Singleton<AllListeners>.Instance.timeEventsListener.Add(this);
		}

		void OnDestroy()
		{
			Singleton<AllListeners>.Instance.timeEventsListener.Remove(this);
		}

		/// <summary>
		/// The new state is always stored, but rows are redrawn only while the rounds panel is
		/// shown; otherwise it is applied on the next showRoundsInfo.
		/// </summary>
		public void onEventStateChange(ThreePCEventData eventState)
		{
			threePCData = eventState;
			if (isRoundPanelEnabled)
			{
				fillRoundsInfo();
			}
		}

		/// <summary>
		/// Each updater caches its array for fillRoundsInfo and, while the rounds panel is shown,
		/// writes the first totalRounds entries to the rows, so the array needs at least that many
		/// entries.
		/// </summary>
		public void updateCurrEventStartTimers(string[] startTimers)
		{
			currEventStartTimers = startTimers;
			if (isRoundPanelEnabled)
			{
				for (int index = 0; index < totalRounds; index++)
				{
					roundsInfoList[index].setCurrentEventStartTimer(startTimers[index]);
				}
			}
		}

		public void updateNxtEventStartTimers(string[] startTimers)
		{
			nextEventStartTimers = startTimers;
			if (isRoundPanelEnabled)
			{
				for (int index = 0; index < totalRounds; index++)
				{
					roundsInfoList[index].setNextEventStartTimer(startTimers[index]);
				}
			}
		}

		public void updateNxtEventEndTimers(string[] endTimers)
		{
			nextEventEndTimers = endTimers;
			if (isRoundPanelEnabled)
			{
				for (int index = 0; index < totalRounds; index++)
				{
					roundsInfoList[index].setNextEventEndTimer(endTimers[index]);
				}
			}
		}

		public void updateCurrEventEndTimers(string[] endTimers)
		{
			currEventEndTimers = endTimers;
			if (isRoundPanelEnabled)
			{
				for (int index = 0; index < totalRounds; index++)
				{
					roundsInfoList[index].setCurrentEventEndTimer(endTimers[index]);
				}
			}
		}

		/// <summary>
		/// One shared play-window timer is written to every active row.
		/// </summary>
		public void updatePlayWindowEndTimer(string timer)
		{
			playWindowTimer = timer;
			if (isRoundPanelEnabled)
			{
				for (int index = 0; index < totalRounds; index++)
				{
					roundsInfoList[index].setPlayWindowTimer(timer);
				}
			}
		}
	}
}
