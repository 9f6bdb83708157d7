/*
 * Fills the ThreePC play popup and handles its buttons. showPlayPanel works out the fee from
 * ItemsDataManager parameters and copies it to ThreePCManager, which reports it in the game-end
 * sync. The panel also shows the prize-pool share, best score, rank and whether the player can
 * start a match. During happy hour, the first open for a given WeekNo_eventID_roundNo key swaps in
 * the happy-hour first-match fee, and that key is saved once a match is actually started.
 * OnPlayBtnClicked checks the balance, takes the fee, saves it to the backend and starts the play
 * window. Time events are only used to keep the latest event state for the play-button check.
 */
using System;
using System.Collections.Generic;
using com.quavovel.bball.api;
using com.quavovel.bball.fb;
using com.quavovel.bball.util;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.ui.customviews;
using com.quavovel.bball.ui;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.data;
using com.quavovel.bball.ui.help;
using com.quavovel.bball.ui.mystash;
using com.quavovel.bball.leaderboard;

namespace com.quavovel.bball.manager
{
	/// <summary>
	/// The zone is required on the same GameObject, and mZone adds it if it is somehow missing.
	/// </summary>
	[RequireComponent(typeof(ThreePCPlayPopupZone))]
	public class ThreePCPlayPopupManager : BManager, ITimeEventsListener
	{
		private int matchFee;
		private CurrencyType matchFeeCurrencyType;
		private bool isHappyHour;

		/// <summary>
		/// A default instance is used until the first event state arrives, so the play button
		/// reflects that default until then.
		/// </summary>
		private ThreePCEventData threePCData = new ThreePCEventData();

		private ThreePCPlayPopupZone _Mzone;

		/// <summary>
		/// Holds the happy-hour key waiting to be saved; empty means the normal fee applies or the
		/// discount was already used.
		/// </summary>
		private String hhWeekIdToSaveOnPlay = string.Empty;

		public ThreePCPlayPopupZone mZone{
			get{
				if (_Mzone == null) {
					_Mzone = this.GetOrAddComponent<ThreePCPlayPopupZone> ();
				}
				return _Mzone;
			}
		}

		#region Life cycle

		public void showPlayPanel()
		{
			mZone.mObj.SetActive (true);
			// The normal fee is set first and then replaced by overrideMatchFee when the
			// happy-hour check passes.
			matchFee = ItemsDataManager.Instance.threePCParamsClass.getNormalMatchFee();
			matchFeeCurrencyType = ItemsDataManager.Instance.threePCParamsClass.getNormalMatchFeeCurrency();
			Singleton<UIManager>.Instance.threePCMgr.matchFee = matchFee;
			Singleton<UIManager>.Instance.threePCMgr.matchFeeCurrency = matchFeeCurrencyType;
			mZone.NormalFeeView.SetActive (true);
			mZone.HHFeeView.SetActive (false);
			mZone.normalMatchFee.text = matchFee.ToString ();
			mZone.normalFeeCurrency.sprite = matchFeeCurrencyType == CurrencyType.HARD 
				? mZone.hardCurrency : mZone.softCurrency;
			isHappyHour = GameManager.Instance.liveEventTimeCtrlr.isHappyHour ();
			if (isHappyHour) {
				string hhIdLast = PlayerPrefs.GetString (PrefsConsts.THREEPC_LAST_HAPPYHOUR_PLAYED, string.Empty);
				// The discount applies only when the last happy-hour key played differs from the
				// current one, which allows one discounted match per key.
				if (!hhIdLast.Equals(DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.WeekNo_eventID_roundNo)) {
					hhWeekIdToSaveOnPlay = DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.WeekNo_eventID_roundNo;
					overrideMatchFee ();
				}
			}
			var prizePool = DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.PrizePool;
			ThreePCRewardsParams rewardsParams = ItemsDataManager.Instance.threePCParamsClass.getRewardsParameters ();
			// The pool is scaled by a percentage and rounded up: a pool of 1001 at 25 percent
			// gives 250.25, which shows as 251.
			float poolPercentB = (rewardsParams.prizePoolPercentage / 100f);
			prizePool = Mathf.CeilToInt(prizePool * poolPercentB);
			mZone.prizePool.text = prizePool.ToString();
			mZone.prizePoolCurrency.sprite = ItemsDataManager.Instance.threePCParamsClass.getNormalMatchFeeCurrency() == CurrencyType.HARD 
				? mZone.hardCurrency : mZone.softCurrency;
			// The fee icon is set again from the final currency and hidden for NONE, covering a
			// fee with no currency.
			switch (matchFeeCurrencyType) {
			case CurrencyType.HARD:
				ExtensionMethods.SetActive (mZone.normalFeeCurrency, true);
				mZone.normalFeeCurrency.sprite = mZone.hardCurrency;
				break;
			
			case CurrencyType.SOFT:
				ExtensionMethods.SetActive (mZone.normalFeeCurrency, true);
				mZone.normalFeeCurrency.sprite = mZone.softCurrency;
				break;

			case CurrencyType.NONE:
				ExtensionMethods.SetActive (mZone.normalFeeCurrency, false);
				break;
			}
            
			mZone.bestScore.text = DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.Score.ToString();
            // Play is enabled only in the NEW_GAME or IN_PROG window states.
            bool enablePlayBtn = (threePCData.playWindowState == PlayWindowState.NEW_GAME || threePCData.playWindowState == PlayWindowState.IN_PROG);
            mZone.enabledPlayBtn.SetActive(enablePlayBtn);
			mZone.disabledPlayBtn.SetActive(!enablePlayBtn);
			int rank = Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.currentTournament.userSpecificData.rank;
			// A rank of 0 is shown as "-".
			mZone.currentPosition.text = rank != 0 ? rank.ToString() : "-";
		}

		public void hidePlayPanel()
		{
			mZone.mObj.SetActive (false);
		}

		#endregion

		#region events

		public void OnPlayBtnClicked()
		{
			// Not enough soft currency sends the player Home and opens the cred boost screen
			// instead of starting a match.
			if (matchFeeCurrencyType == CurrencyType.SOFT && matchFee > DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency) {
				Singleton<UIManager>.Instance.gameUIManager.switchToHome (true);
				Singleton<UIManager>.Instance.gameUIManager.mZone.topBar.mObj.SetActive (true);
				Singleton<UIManager>.Instance.gameUIManager.credboostManager.OnCredBoostClick ();
				return;
			}

			// Not enough hard currency opens the generic insufficient-funds popup under the UI
			// canvas, tagged as coming from ThreePC.
			if (matchFeeCurrencyType == CurrencyType.HARD && matchFee > DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.HardCurrency) {
				Transform tfInsufficientPopup = Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.genericPopUp);
				tfInsufficientPopup.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform);
				InsufficientPopUp script = tfInsufficientPopup.GetComponent<InsufficientPopUp>();
				script.cType = CurrencyType.HARD;
				script.setLabel("TO PLAY MATCH", string.Empty);
				script.eventOrigin = InsufficientPopUp.EventOrigin.THREEPC;

				tfInsufficientPopup.Reset();
				return;
			}

			// The happy-hour key is saved only here, after both balance checks pass, so closing
			// the panel without playing leaves the discount available.
			if (hhWeekIdToSaveOnPlay.Length > 0) {
				PlayerPrefs.SetString (PrefsConsts.THREEPC_LAST_HAPPYHOUR_PLAYED, hhWeekIdToSaveOnPlay);
				hhWeekIdToSaveOnPlay = string.Empty;
			}
			BallAttributeCalculator.Instance.calculateInGameAttributes(EnvironmentManager.Instance.mZone.stashItemManager.getBallData(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId));
			// The fee is taken locally first, and the same amount is then saved to the backend;
			// the loading screen and play window follow.
			CurrencyManager.Instance.subtractCurrency (matchFeeCurrencyType, matchFee);
			saveDataInBackend (matchFeeCurrencyType, matchFee);
			Singleton<UIManager>.Instance.threePCMgr.showThreePCLoadingScreen ();
			Singleton<UIManager>.Instance.threePCMgr.hideThreePcInfoPopup ();
			GameManager.Instance.liveEventTimeCtrlr.startPlayWindow ();
			ChallengeManager.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.THREE_POINTER_CHALLENGE;
			Singleton<FBFriendManager>.Instance.pwfChalDeclineMode = PwfChallengeDeclineMode.AUTO;
		}

		public void saveDataInBackend(CurrencyType type, float entryCost) {
			// The backend entry is keyed "3PC_" plus the current round key, and its result is
			// ignored.
			DashboardManager.Instance.SAVE_Item (type, entryCost, "3PC_"+
				DashboardManager.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.WeekNo_eventID_roundNo, "3PC Game", 
				result => {});
		}

		public void OnLeaderboardBtnClicked () {
            GoogleAnalyticsManager.Instance.LogScreen("Tap on 3PC Leaderboard Button");
            Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.showThreePCleaderboard();
        }

		/// <summary>
		/// Switches to the happy-hour fee view and shows the normal fee in dummyMatchFee next to
		/// the discounted one.
		/// </summary>
		private void overrideMatchFee() {
			matchFee = ItemsDataManager.Instance.threePCParamsClass.getHHFirstMatchFee();
			matchFeeCurrencyType = ItemsDataManager.Instance.threePCParamsClass.getHHFirstMatchCurrType();
			Singleton<UIManager>.Instance.threePCMgr.matchFee = matchFee;
			Singleton<UIManager>.Instance.threePCMgr.matchFeeCurrency = matchFeeCurrencyType;
			mZone.NormalFeeView.SetActive (false);
			mZone.HHFeeView.SetActive (true);
			mZone.HHMatchFee.text = matchFee.ToString ();
			mZone.HHFeeCurrency.sprite = matchFeeCurrencyType == CurrencyType.HARD
				? mZone.hardCurrency : mZone.softCurrency;
			mZone.dummyMatchFee.text = ItemsDataManager.Instance.threePCParamsClass.getNormalMatchFee ().ToString();
		}

		#endregion

		#region erlay events

		void Start () {
			AllListeners.Instance.timeEventsListener.Add(this);
		}

		void OnDestroy() {
			AllListeners.Instance.timeEventsListener.Remove(this);
		}

		public void onEventStateChange (ThreePCEventData eventState)
		{
			// Only stored; showPlayPanel reads it the next time the panel opens.
			threePCData = eventState;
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

		#endregion
	}
}
