/*
 * Shows the three-point-contest entry screen while the court loads, then starts the match.
 * showLoadingScreen resets and fills the screen (round name, cached play window timer, prize
 * pool), adjusts game UI and audio, and starts loading the court. waitForOtherPlayers then adds up
 * to five leaders from the leaderboard manager's currentTournament and waits at least three
 * seconds and until the environment object exists. Only then does it select the three-pointer
 * challenge, activate the court and hoop, hide the screen and show the score HUD. Time-event
 * callbacks keep the event state and play window timer that the screen reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.datamanagers;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.tournament;

namespace com.quavovel.bball.manager
{
    [RequireComponent(typeof(ThreePCLoadingZone))]
    public class ThreePCLoadingManager : BManager, ITimeEventsListener
    {
        private ThreePCLoadingZone _mZone;
        /// <summary>
        /// Cached on first lookup; RequireComponent keeps the zone on this object.
        /// </summary>
        public ThreePCLoadingZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = gameObject.GetComponent<ThreePCLoadingZone>();
                }
                return _mZone;
            }
        }

        /// <summary>
        /// Last play window timer received, so a freshly reset screen can show it before the next
        /// tick.
        /// </summary>
        string playWindowEndTimer;

        /// <summary>
        /// Event state from onEventStateChange; its currentRound selects the round name on reset.
        /// </summary>
        ThreePCEventData threePCData = new ThreePCEventData();

        public void showLoadingScreen()
        {
            // analytics
            GoogleAnalyticsManager.Instance.LogScreen("3PC Entrance Screen");

            // hide Power meter
            Singleton<UIManager>.Instance.hidePowerMeter();

            mZone.mObj.SetActive(true);

            // The reset must come before showLoadingData, because it blanks the prize pool text
            // and sprite that showLoadingData then fills.
            resetThreePCLoadingScreen();
            showLoadingData();

            // load 3pc Loading Screen background
            Singleton<UIManager>.Instance.mZone.backDropSliderCanvas.GetComponent<BackDropSlider>().showThreePCLoadingBG(true);

            // stop music
            Singleton<GameAudioManager>.Instance.stopBackgroundMusic();
            // for beginning of game
            Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI(false, false, false);
            // for continuing game
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);

            // load 3pc Environemnt
            Singleton<EnvironmentManager>.Instance.loadEnvironment(Singleton<ItemsDataManager>.Instance.threePCParamsClass.getCourtIndex());

            // wait for portraits to load
            StartCoroutine(waitForOtherPlayers());
        }

        IEnumerator waitForOtherPlayers()
        {
            // Leader rows are built before the delay, so they stay visible for the full three
            // seconds.
            initiateLeaderInfoPrefab();
            // force some delay ft
            yield return new WaitForSeconds(3f);

            // After the minimum delay, this waits for the environment whose loading began in
            // showLoadingScreen.
            while (Singleton<EnvironmentManager>.Instance.currentEnvObj == null)
                yield return null;

            // start match, first set challenge type
            BManager<GameManager>.Instance.onChallengeSelect(Challenge.THREE_POINTER);
            Singleton<EnvironmentManager>.Instance.currentEnvObj.SetActive(true);

            Singleton<EnvironmentManager>.Instance.mZone.sharedHoopGameObject.SetActive(true);

            // hide the loading screen
            hideloadingScreen();

            // enable 3pc hud
            startMatch();
        }

        void initiateLeaderInfoPrefab()
        {
            // Without a tournament, segment data or top ten, no leader rows are shown.
            if (Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.currentTournament == null ||
                Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.currentTournament.segmentSpecificData == null ||
                Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.currentTournament.segmentSpecificData.topTen == null)
            {
                return;
            }

            int length = Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.currentTournament.segmentSpecificData.topTen.Length;
            // At most five leaders are shown: a topTen of 8 gives 5 rows, a topTen of 3 gives 3.
            int showLength = length >= 5 ? 5 : length;

            for (int i = 0; i < showLength; i++)
            {
                GameObject p = Instantiate(mZone.threePCLeadersPrefab) as GameObject;
                p.transform.SetParent(mZone.leaderListParent.transform, false);
                ThreePCLeaderInfoZone threePCLeaderInfoZone = p.GetComponent<ThreePCLeaderInfoZone>();

                int num;
                // Alternating flag by position: false for even indices 0, 2 and 4, true for odd
                // ones.
                if (i % 2 == 0)
                    num = 0;
                else
                    num = 1;

                threePCLeaderInfoZone.setData(num != 0, Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePcLeaderboardMgr.currentTournament.segmentSpecificData.topTen[i]);
            }
        }




        void showLoadingData()
        {
            ThreePCRewardsParams threePCRewards = Singleton<ItemsDataManager>.Instance.threePCParamsClass.getRewardsParameters();
            float percentage = threePCRewards.prizePoolPercentage / 100f; // eg 1.2f -> 120%

            // Example: pool 1000, match fee 50, prizePoolPercentage 120 gives (1000 + 50) * 1.2 =
            // 1260, rounded up and shown as +1260.
            int prizePoolToBShowed = Mathf.CeilToInt((Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.PrizePool + Singleton<UIManager>.Instance.threePCMgr.matchFee) * percentage);

            mZone.prizePool.text = "+" + prizePoolToBShowed.ToString();
            // The currency icon follows the match fee currency, hard or soft.
            mZone.prizePoolCurrency.sprite = Singleton<UIManager>.Instance.threePCMgr.matchFeeCurrency == CurrencyType.HARD ? mZone.hardCurrency : mZone.softCurrency;
        }

        void hideloadingScreen()
        {
            mZone.mObj.SetActive(false);

            // hide 3pc Loading Screen background
            Singleton<UIManager>.Instance.mZone.backDropSliderCanvas.GetComponent<BackDropSlider>().showThreePCLoadingBG(false);
        }

        void startMatch()
        {
            Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePCScoreHud.HUDVisibility(true);
            Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePCScoreHud.resetScoreHud();
            Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePCScoreHud.showUserInfo();
        }

        void resetThreePCLoadingScreen()
        {
            // Clears leader rows from a previous visit so they are not duplicated.
            NGUITools.DestroyChildren(mZone.leaderListParent.transform);
            // Indexes the rounds data with the stored currentRound from the last event state.
            mZone.currentRound = Singleton<ItemsDataManager>.Instance.threePCParamsClass.getThreePCRoundsData()[threePCData.currentRound].roundName.ToUpper();
            mZone.roundNum.text = "PLAY WINDOW";
            // Shows the cached timer until updatePlayWindowEndTimer runs again.
            mZone.endTimer.text = playWindowEndTimer;
            mZone.prizePool.text = string.Empty;
            mZone.prizePoolCurrency.sprite = null;
        }

        #region Entering life cycle
        protected void Start()
        {
            // Adds this manager to the time-event callbacks; OnDestroy removes it.
            AllListeners.Instance.timeEventsListener.Add(this);
        }

        protected void OnDestroy()
        {
            AllListeners.Instance.timeEventsListener.Remove(this);
        }
        #endregion

        #region ITimeEventsListener

        public void onEventStateChange(ThreePCEventData eventState)
        {
            threePCData = eventState;
        }

        public void updateCurrEventStartTimers(string[] startTimers)
        {
        }

        public void updateNxtEventStartTimers(string[] startTimers)
        {
        }

        public void updateNxtEventEndTimers(string[] endTimers)
        {
        }

        public void updateCurrEventEndTimers(string[] endTimers)
        {
        }

        public void updatePlayWindowEndTimer(string timer)
        {
            // Cached for resetThreePCLoadingScreen and also shown at once.
            playWindowEndTimer = timer;
            mZone.endTimer.text = timer;
        }
        #endregion ITimeEventsListener
    }
}
