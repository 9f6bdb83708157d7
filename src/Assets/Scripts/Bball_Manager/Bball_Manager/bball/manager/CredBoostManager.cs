/*
 * Runs a timed currency bonus and a series of rewarded video ads, keeping one seconds counter for
 * each. manualStart loads the bonus and ad config, then seeds each counter from the gap between
 * the dashboard server time and a stored timestamp. It then starts one-second repeating invokes
 * that advance the counters. When the bonus counter reaches the configured hours, the claimable
 * amount becomes the level title's daily bonus. A claim credits that amount, moves the stored
 * timestamp forward and restarts the cycle. Each finished ad grants the next adInfo reward. After
 * resetHours from the first ad of a series, the watched count returns to zero, and Update applies
 * button changes that setMaxVideoWatched flags.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.interfaces;
using com.quavovel.bball.listener;
using com.quavovel.bball.ui;
using GoogleSheet2Unity;
using com.quavovel.bball.api;
using com.quavovel.bball.VFX;
using com.quavovel.bball.cloud;

namespace com.quavovel.bball.manager
{
    /// <summary>
    /// Listens to dashboard and ad events through AllListeners. Every view reference comes from the
    /// CredBoostZone on the same GameObject, which RequireComponent guarantees is present.
    /// </summary>
    [RequireComponent(typeof(CredBoostZone))]
    public class CredBoostManager : BMonoBehaviour, IDashboard,IAdStatus
    {
        #region CLASS_VARIABLES
        /// <summary>
        /// Looks up the zone component on first access and caches it in _mZone, so later reads skip
        /// GetComponent.
        /// </summary>
        public CredBoostZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<CredBoostZone>();
                }
                return _mZone;
            }
        }

        /// <summary>
        /// Holds HoursMaxMultiplier and is loaded in manualStart; GetConstantValues reads it, so it
        /// must be loaded before that call.
        /// </summary>
        private CredBoostData credBoostData;
        private int timeValue;
        private int currentLevel;
        private string lastOpenedTime;

        /// <summary>
        /// Stays at its previous value, initially 0, until the bonus counter reaches the threshold.
        /// It then equals maxAffordableCurrency and is both shown and credited on claim.
        /// </summary>
        internal int currencyReceivable;
        /// <summary>
        /// Set by handleCredsMaxOut and read by OnOKOrClaimClick to choose between crediting the
        /// bonus and just closing the panel.
        /// </summary>
        internal bool isCredBoostMaxedOut;
        internal bool isCredClaimBtnClickable;
        /// <summary>
        /// Makes the ad-series reset in showGeneratedAmount_Ad run once per expiry; ResetAdTimer
        /// clears it again.
        /// </summary>
        internal bool isVideoAdMaxedOut;
        /// <summary>
        /// Written only through setMaxVideoWatched, so every change also raises
        /// videoWatchedFlagChanged for Update.
        /// </summary>
        internal bool isMaxVideosWatched;
        internal bool adWatchedAtleastOnce;

        internal timeADay timeElapsed;
        /// <summary>
        /// Filled once a second by getTimeADayValues from the bonus threshold minus myTimer.
        /// </summary>
        internal timeADay timeRemaining;
        /// <summary>
        /// Bonus threshold in whole seconds; HoursMaxMultiplier 4 gives 14400.
        /// </summary>
        private int hoursMaxMultiplierInSecond;
        private int currencyBasedOnLevel;
        /// <summary>
        /// The daily bonus of the title for the current level, and the only amount a claim credits.
        /// </summary>
        private int maxAffordableCurrency;
        private DateTime currentTime;
        private DateTime lastOpened;

        private float targetScaleAlpha;
        private bool increase;

        internal bool isVideoAdAvailable;

        private CredBoostZone _mZone;
        private GameObject Claim_Effect;
        private AdData adData;

        private int tickCount;
        /// <summary>
        /// Set by manualStart; until then OnApplicationPause does nothing.
        /// </summary>
        private bool engineStarted;

        private long lastOpenedInSecond;
        private long timeElapsedFromLastOpened;

        /// <summary>
        /// While false, LoadAllValues and LoadAllValues_Ad reseed myTimer and myTimer_Ad from
        /// server time; ReInitialize clears it.
        /// </summary>
        private bool onOnce = false;
        private double timerRemainAtStart;

        /// <summary>
        /// Seconds since the stored credBoostLastOpenedTime. Seeded from server time, then advanced
        /// by one on each showGeneratedAmount tick, not read from a clock.
        /// </summary>
        private double myTimer;
        /// <summary>
        /// Seconds since the stored adLastClaimedTime, advanced only while at least one ad of the
        /// current series has been watched.
        /// </summary>
        private double myTimer_Ad;
        private int timeValue_Ad;
        /// <summary>
        /// Ads watched in the current series. It mirrors UserStats.AdWatched and doubles as the
        /// index of the next adInfo reward.
        /// </summary>
        private int showAdCount;
        private int hoursMaxMultiplierInSecond_Ad;
        /// <summary>
        /// Dirty flag raised by setMaxVideoWatched and consumed by Update, so the buttons are
        /// switched once per change rather than every frame.
        /// </summary>
        private bool videoWatchedFlagChanged;

        private int tempAdCount = 0;
        /// <summary>
        /// Non-soft rewards earned in the current series; it is persisted to PlayerPrefs on each
        /// change and zeroed with the series.
        /// </summary>
        private int diamondRewardCount = 0;
        private bool alreadyCredboostClaimedInThisSession;
        /// <summary>
        /// Set once the bonus popup is collected and cleared when the panel closes;
        /// onOKClickedAfterCredBoostCollect uses it to decide whether to just close.
        /// </summary>
        private bool isCredboostClicked = false;
        #endregion
        #region UNITY_FUNCTIONS
        /// <summary>
        /// Registers for dashboard and ad events and reads the watched-ad count before any panel is
        /// opened.
        /// </summary>
        private void OnEnable()
        {
            Singleton<AllListeners>.Instance.dashboardListener.Add(this);
            Singleton<AllListeners>.Instance.adListeners.Add(this);
            showAdCount = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AdWatched;
            mZone.showNoAddPopUp.mObj.SetActive(false);
        }

        private void OnDisable()
        {
            Singleton<AllListeners>.Instance.adListeners.Remove(this);
        }

        /// <summary>
        /// On resume, restarts both counters' ticks. The IsInvoking checks keep a second repeating
        /// invoke from being stacked, which would advance a counter twice per second. On pause,
        /// Environment.TickCount (milliseconds since system start) is stored.
        /// </summary>
        private void OnApplicationPause(bool isPaused)
        {
            if (!engineStarted)
                return;

            if (isPaused)
            {
                tickCount = Environment.TickCount;
            }
            else
            {
                if (!IsInvoking("showGeneratedAmount"))
                    InvokeRepeating("showGeneratedAmount", 0f, 1f);

                if (!IsInvoking("showGeneratedAmount_Ad"))
                    InvokeRepeating("showGeneratedAmount_Ad", 0f, 1f);
            }
        }

        public void OnDashboardDownloadCompleted()
        {

        }

        /// <summary>
        /// Full restart after the focus call: ReInitialize stops all invokes, zeroes myTimer and
        /// clears onOnce, so manualStart reseeds both counters from the newly received server time.
        /// </summary>
        public void OnFocusAPICompleted()
        {
            ReInitialize();
            DashboardInfo dashBoardInfo = Singleton<DashboardManager>.Instance.dashboardInfo;
         
            manualStart();
        }

        public void OnTimerUpdation(TimeSpan[] timeSpanArray)
        {
            
           
        }

        public void OnDashboardDownloaded_ApplicationFocus()
        {

        }


        void ReInitialize()
        {
            CancelInvoke();
            myTimer = 0;
            onOnce = false;
            mZone.showclaimValues.text = string.Empty;
        }

        /// <summary>
        /// The order matters here. credBoostData and adData are fetched before the start methods
        /// because GetConstantValues reads both. CancelInvoke runs first so the start methods'
        /// IsInvoking checks see nothing running and start fresh ticks.
        /// </summary>
        public void manualStart(double timePassed_InPause =0)
        {
            engineStarted = true;
            CancelInvoke();
            mZone.credBoostNFImage.gameObject.SetActive(true);
            showAdCount = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AdWatched;
            credBoostData = Singleton<UIManager>.Instance.getCredData<CredBoostData>(credDataRetType.dataInfoContainer);
            adData = Singleton<UIManager>.Instance.getAdData<AdData>(adDataRetType.dataInfoContainer);
            startShowTimerAndCurrency(timePassed_InPause);
            startShowTimerAndCurrency_Ad(timePassed_InPause);
            // The series is exhausted once the count reaches the number of adInfo entries. With 3
            // entries, AdWatched 3 gives max and AdWatched 2 does not.
            if (showAdCount >= adData.adInfo.Length)
            {
                setMaxVideoWatched(true);
                mZone.collectNowText.SetActive(false);
            }
            else
            {
                setMaxVideoWatched(false);
                mZone.collectNowText.SetActive(true);
            }
            // Applies the button state immediately instead of waiting for Update. buttonType[0] is
            // the watch button while videos remain; buttonType[1] with the ad timer replaces it
            // once they are exhausted.
            if (!isMaxVideosWatched)
            {
                mZone.buttonType[0].SetActive(true);
                mZone.buttonType[1].SetActive(false);
                mZone.activateTimerForVideoAd(false);
            }
            else
            {
                mZone.buttonType[0].SetActive(false);
                mZone.buttonType[1].SetActive(true);
                mZone.activateTimerForVideoAd(true);
            }
        }

        /// <summary>
        /// Thresholds must be computed before the counter is seeded. Reset reaches this without
        /// CancelInvoke, so the IsInvoking checks are what keep the ticks single.
        /// </summary>
        void startShowTimerAndCurrency(double timePassed_InPause =0)
        {
            GetConstantValues();
            LoadAllValues(timePassed_InPause);

            if (!IsInvoking("showTimer"))
                InvokeRepeating("showTimer", 0f, 1f);
            if (!IsInvoking("showGeneratedAmount"))
                InvokeRepeating("showGeneratedAmount", 0f, 1f);
        }
        /// <summary>
        /// Recomputes both thresholds too, since GetConstantValues sets the bonus and ad values
        /// together.
        /// </summary>
        void startShowTimerAndCurrency_Ad(double timePassed_InPause =0)
        {
            GetConstantValues();
            LoadAllValues_Ad(timePassed_InPause);
            if (!IsInvoking("showGeneratedAmount_Ad"))
                InvokeRepeating("showGeneratedAmount_Ad", 0f, 1f);
        }
        /// <summary>
        /// Reads the stored last-opened string with Convert.ToDateTime, which parses using the
        /// current culture.
        /// </summary>
        void LoadAllValues(double timePassed_InPause)
        {
            lastOpenedTime = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.credBoostLastOpenedTime;
            try
            {
                lastOpened = Convert.ToDateTime(lastOpenedTime);
            }
            catch (Exception)
            {
                 // If parsing fails, falls back to five hours before now in UTC. The fallback is
                 // written back to the stats, so later Convert.ToDateTime calls in
                 // saveLastOpenedTime and CurrentServerTime parse it.
                 lastOpened = DateTime.UtcNow.AddHours(-5);
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.credBoostLastOpenedTime = lastOpened.ToString();

            }

            // Built only from day of month, hour, minute and second, so month and year play no
            // part in the value.
            lastOpenedInSecond = ((((lastOpened.Day * 24) + lastOpened.Hour) * 60 + lastOpened.Minute) * 60 + lastOpened.Second);

            if (!onOnce)
            {
                
                // Example: server time 12:00:00 and last opened 09:30:00 give 9000 seconds. A
                // last-opened time after the server time gives a negative gap, which is clamped to
                // 0.
                timerRemainAtStart = (Convert.ToDateTime(Singleton<DashboardManager>.Instance.dashboardInfo.ServerTime)- lastOpened).TotalSeconds;
                if (timerRemainAtStart < 0)
                {
                    timerRemainAtStart = 0;
                }
                myTimer = timerRemainAtStart;
            }
        }
        /// <summary>
        /// Mirrors LoadAllValues for the ad series. The locals shadow the fields of the same names,
        /// so the bonus fields stay untouched, and the fallback time is not written back to the
        /// stats.
        /// </summary>
        void LoadAllValues_Ad(double timePassed_InPause)
        {
           
            string lastOpenedTime = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.adLastClaimedTime;
            DateTime lastOpened;
            try
            {
                lastOpened = Convert.ToDateTime(lastOpenedTime);
            }
            catch (Exception)
            {
                lastOpened = DateTime.UtcNow.AddHours(-5);
            }

            long l_lastOpenedInSecond = ((((lastOpened.Day * 24) + lastOpened.Hour) * 60 + lastOpened.Minute) * 60 + lastOpened.Second);

            if (!onOnce)
            {

                double timerRemainAtStart = (Convert.ToDateTime(Singleton<DashboardManager>.Instance.dashboardInfo.ServerTime) - lastOpened).TotalSeconds;
                if (timerRemainAtStart < 0)
                {
                    timerRemainAtStart = 0;
                }
                myTimer_Ad = timerRemainAtStart;
            }
           
        }

        /// <summary>
        /// The casts truncate, so 1.5 hours gives 5400 seconds. Example: resetHours 24 gives an ad
        /// window of 86400 seconds.
        /// </summary>
        void GetConstantValues()
        {
            float hoursInSeconds = credBoostData.HoursMaxMultiplier * 3600;
            hoursMaxMultiplierInSecond = (int)hoursInSeconds;
            currentLevel = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level;
            maxAffordableCurrency = Singleton<UIManager>.Instance.getProgressionData<Title>(progressionDataRetType.titleDataInfoContainer, Singleton<LevelManager>.Instance.getTitle(currentLevel)).dailyCredBonus;

            float hoursInSeconds_Ad = adData.resetHours * 3600;
            hoursMaxMultiplierInSecond_Ad = (int)hoursInSeconds_Ad;
        }



        /// <summary>
        /// Ticks once a second, refreshing timeRemaining for the countdown text.
        /// </summary>
        void showTimer()
        {
            getTimeADayValues();
        }

        /// <summary>
        /// Once the threshold is reached, every later tick sets the amount again and queues
        /// handleCredsMaxOut. Example: threshold 14400 and myTimer seeded at 14398 reach it on the
        /// second tick.
        /// </summary>
        void showGeneratedAmount()
        {
            myTimer++;
            timeValue = (int)myTimer;

            if (timeValue >= hoursMaxMultiplierInSecond)
            {
                currencyReceivable = maxAffordableCurrency;
                isCredClaimBtnClickable = true;
                Invoke("handleCredsMaxOut",0);
            }
        }

        /// <summary>
        /// Does nothing until the first ad of a series is watched, so the window counts from that
        /// ad.
        /// </summary>
        void showGeneratedAmount_Ad()
        {

            if (showAdCount < 1)
            {
                return;
            }
            myTimer_Ad++;
            timeValue_Ad = (int)myTimer_Ad;

            // When the window has passed, the series resets once: the counts are zeroed, persisted
            // to PlayerPrefs and stats, and setMaxVideoWatched(false) lets Update bring back the
            // watch button.
            if (timeValue_Ad >= hoursMaxMultiplierInSecond_Ad)
            {
                if (!isVideoAdMaxedOut)
                {
                    mZone.collectNowText.SetActive(true);
                    isVideoAdMaxedOut = true;
                    setMaxVideoWatched(false);
                    showAdCount = 0;
                    diamondRewardCount = 0;
                    PlayerPrefs.SetInt(PrefsConsts.AD_HARD_REWARD,diamondRewardCount);
                    Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AdWatched = showAdCount;
                }
            }

            // Example: 86400 minus 3600 leaves 82800 seconds, i.e. 0 days and 23 hours. Days and
            // Hours are appended back to back, so the label reads "023H 0M ".
            int elapsed = hoursMaxMultiplierInSecond_Ad - timeValue_Ad;
           
                TimeSpan remainingTime = TimeSpan.FromSeconds(elapsed);
                // At zero or below nothing is written, so the labels keep their last text.
                if(remainingTime.TotalSeconds> 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb = sb.Append(remainingTime.Days).Append(remainingTime.Hours).Append("H ").Append(remainingTime.Minutes).Append("M ");
                    string tempVal = sb.ToString();
                    mZone.TimerOnWatchVideo.text = tempVal;
                    mZone.TimerOnWatchVideoBtn.text = tempVal;
                }
                

        }

        /// <summary>
        /// Runs every frame. It can only turn the max state on; the off transition comes from
        /// showGeneratedAmount_Ad, and the buttons are switched only when the dirty flag is set.
        /// </summary>
        void Update()
        {
            if (adData!=null && adData.adInfo != null && showAdCount >= adData.adInfo.Length)
            {
                setMaxVideoWatched(true);
            }

            if (videoWatchedFlagChanged)
            {
                if (!isMaxVideosWatched)
                {
                    mZone.buttonType[0].SetActive(true);
                    mZone.buttonType[1].SetActive(false);
                    mZone.activateTimerForVideoAd(false);
                }
                else
                {
                    mZone.buttonType[0].SetActive(false);
                    mZone.buttonType[1].SetActive(true);
                    mZone.activateTimerForVideoAd(true);
                }
                videoWatchedFlagChanged = false;
            }
        }
        /// <summary>
        /// Raises the dirty flag only on an actual transition, so repeated calls with the same
        /// value cause no UI work.
        /// </summary>
        void setMaxVideoWatched(bool value)
        {
            if (isMaxVideosWatched != value)
            {
                videoWatchedFlagChanged = true;
            }
            isMaxVideosWatched = value;
        }
        #endregion
        #region BUTTON_CLICKS
        /// <summary>
        /// Prefetches ads and dims the screen, and hides both panel states so openClaimPanel starts
        /// from a known layout. If the bonus coach message is the one showing, it is removed.
        /// </summary>
        public void OnCredBoostClick()
        {
            Singleton<AdManager>.Instance.requestAds();
            mZone.blackImg.SetActive(true);
            mZone.claimAmountPanel.afterCredCollect.SetActive(false);
            mZone.claimAmountPanel.beforeCredCollect.SetActive(false);
            GoogleAnalyticsManager.Instance.LogScreen("Cred Boost Screen");
            if (Singleton<UIManager>.Instance.coachMsgsManager.gameObject.activeSelf && Singleton<UIManager>.Instance.coachMsgsManager.currentEvent == CoachMsgEvents.DISP_COACH_CREDBOOST)
            {
                Singleton<AllListeners>.Instance.coachMsgsListener.ForEach(x => x.onMsgEvent(CoachMsgEvents.REM_COACH_CREDBOOST));
            }
            Singleton<UIManager>.Instance.gameUIManager.rewardPromoManager.enablePromoPanel();
            openClaimPanel();
        }
        /// <summary>
        /// Stops the countdown on the panel. A full counter credits the bonus through OnClaimClick;
        /// otherwise OnOKClick only closes the panel.
        /// </summary>
        public void OnOKOrClaimClick()
        {
            Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.M2G_MOVE_2_NEXT_LEVEL_NODE) as AudioClip);
            ShowCredAvailableClaimPanel(false);
            if (IsInvoking("showTimeIncrement"))
                CancelInvoke("showTimeIncrement");
            if (isCredBoostMaxedOut)
            {
                OnClaimClick();
            }
            else
            {
                OnOKClick();
            }
        }
        /// <summary>
        /// Restarts the bonus cycle. While onOnce is false, LoadAllValues may reseed myTimer from
        /// ServerTime and the just-saved timestamp, clamped at 0.
        /// </summary>
        public void Reset()
        {
            myTimer = 0;
            updateCredVisual();
            startShowTimerAndCurrency();
            
        }
        /// <summary>
        /// Clears the maxed flag so the next expiry of the ad window triggers the series reset
        /// again.
        /// </summary>
        public void ResetAdTimer()
        {
            myTimer_Ad = 0;
            isVideoAdMaxedOut = false;
            startShowTimerAndCurrency_Ad();

        }
        /// <summary>
        /// The new timestamp is the old one plus the counted seconds, so it tracks the same clock
        /// the counter was seeded from. Example: 09:30:00 plus 14400 gives 13:30:00. The "/"
        /// characters are then replaced by "-".
        /// </summary>
        void saveLastOpenedTime()
        {
            userStatsData userStats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.credBoostLastOpenedTime = Convert.ToDateTime(userStats.credBoostLastOpenedTime).AddSeconds(myTimer).ToString().Replace("/","-");
            Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
            alreadyCredboostClaimedInThisSession = true;
        }
        /// <summary>
        /// Called only when the first ad of a series finishes. A stored value of at most one
        /// character is replaced by local DateTime.Now, and the counter is zeroed so nothing is
        /// added to it.
        /// </summary>
        void saveLastAdClaimedTime()
        {
            userStatsData userStats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            if (userStats.adLastClaimedTime.Length <= 1)
            {
                string s = DateTime.Now.ToString().Replace("/", "-");
                userStats.adLastClaimedTime = s;
                myTimer_Ad = 0;
            }
            // Drops any fraction so whole seconds are added to the stored time.
            myTimer_Ad = (int)myTimer_Ad;

          
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.adLastClaimedTime = Convert.ToDateTime(userStats.adLastClaimedTime).AddSeconds(myTimer_Ad).ToString().Replace("/", "-");
            Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
        }
        /// <summary>
        /// Derives the current time as the stored last-opened time plus the counted seconds.
        /// </summary>
        public DateTime CurrentServerTime()
        {
            userStatsData userStats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            DateTime time = Convert.ToDateTime(userStats.credBoostLastOpenedTime).AddSeconds(myTimer);
            return time;
        }
        /// <summary>
        /// Queued with zero delay from showGeneratedAmount; it recomputes the flag from myTimer
        /// instead of just setting it.
        /// </summary>
        void handleCredsMaxOut()
        {
            isCredBoostMaxedOut = myTimer >= hoursMaxMultiplierInSecond;
        }
        void updateCredVisual()
        {
            Singleton<UIManager>.Instance.gameUIManager.showUserInfo();
        }

        /// <summary>
        /// Credits a fixed 5000 soft currency under the CREDBOOST source and refreshes the user
        /// info display.
        /// </summary>
        public void onCredClick()
        {
            Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.CREDBOOST, CurrencyType.SOFT, 5000);
            Singleton<UIManager>.Instance.gameUIManager.showUserInfo();
        }
        #endregion
        #region CLASS_FUNCTIONS
        /// <summary>
        /// Example: threshold 14400 and myTimer 9000 leave 5400 seconds, i.e. 0 d, 1 h, 30 m, 0 s.
        /// Past the threshold the parts turn negative, so -61 gives minute -1 and second -1.
        /// </summary>
        void getTimeADayValues()
        {
            currentTime = DateTime.UtcNow;
            timeRemaining.day = getRemTimeSpan(TimeType.Day);
            timeRemaining.hour = getRemTimeSpan(TimeType.Hour);
            timeRemaining.minute = getRemTimeSpan(TimeType.Minute);
            timeRemaining.second = getRemTimeSpan(TimeType.Second);
        }

        /// <summary>
        /// Builds the same TimeSpan on each of the four calls per tick and returns the part that
        /// timeType selects.
        /// </summary>
        private int getRemTimeSpan(TimeType timeType)
        {
            TimeSpan remainingTime = TimeSpan.FromSeconds(hoursMaxMultiplierInSecond - myTimer);

            return timeType == TimeType.Day ? remainingTime.Days : timeType == TimeType.Hour ? remainingTime.Hours : timeType == TimeType.Minute ? remainingTime.Minutes : remainingTime.Seconds;
        }
        /// <summary>
        /// Values are only compared, never stored, so their order has no effect.
        /// </summary>
        private enum TimeType
        {
            Second,
            Minute,
            Hour,
            Day
        }

        /// <summary>
        /// Rereads the count from stats because OnAdEnd may have changed it. This path only turns
        /// the max state on; the series reset is what turns it off.
        /// </summary>
        private void openClaimPanel()
        {
            Singleton<UIManager>.Instance.gameUIManager.mZone.credBoost.SetActive(true);
            showAdCount = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AdWatched;
            mZone.disableAllButtons();

            if(showAdCount >= adData.adInfo.Length)
            {
                setMaxVideoWatched(true);
            }
            if (!isMaxVideosWatched)
            {
                mZone.buttonType[0].SetActive(true);
                mZone.buttonType[1].SetActive(false);
                mZone.activateTimerForVideoAd(false);
            }
            else
            {
                mZone.buttonType[0].SetActive(false);
                mZone.buttonType[1].SetActive(true);
                mZone.activateTimerForVideoAd(true);
            }
            // The guard keeps adInfo[showAdCount] in range. The price shown is the reward of the
            // next ad, and currencyImage[1] is used for SOFT and [0] for any other type.
            if (showAdCount < adData.adInfo.Length)
            {
                // "#,#" with the invariant culture turns 12500 into "12,500"; 0 formats as an
                // empty string.
                mZone.claimAmountPanel.watchVideoPrice.text = adData.adInfo[showAdCount].amount.ToString("#,#",
                CultureInfo.InvariantCulture);
                if (adData.adInfo[showAdCount].currencyType == CurrencyType.SOFT)
                {
                    mZone.currencyImageONWatchVideo.sprite = mZone.currencyImage[1];
                }
                else
                {
                    mZone.currencyImageONWatchVideo.sprite = mZone.currencyImage[0];
                }
            }
            ShowCredAvailableClaimPanel(true);
            mZone.claimPanel.ClaimPanelObj.SetActive(true);
            mZone.claimAmountPanel.beforeCredCollect.SetActive(true);
            mZone.claimAmountPanel.myObj.SetActive(true);
        }

        /// <summary>
        /// Plays the cash-register sound, hides the shop animation and top zone, then shows the
        /// claim popup.
        /// </summary>
        private void showClaimableValues()
        {
            Singleton<GameAudioManager>.Instance.playSoundEffect(Resources.Load(GameConstants.CASH_REGISTER) as AudioClip);
            Singleton<UIManager>.Instance.deactiveShopAnimation(false);
            Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(false);
            showCredAvailablePopUp();
        }

        private void showCredAvailablePopUp()
        {
            CredBoostZone.ClaimPanel claimPanel = mZone.claimPanel;
            ShowCredAvailableClaimPanel(true);
            mZone.claimPanel.ClaimPanelObj.SetActive(true);
            isCredClaimBtnClickable = true;
            mZone.claimAmountPanel.myObj.SetActive(true);
            mZone.claimAmountPanel.beforeCredCollect.SetActive(true);
          
        }

        /// <summary>
        /// Counts the text down from startingValue over FrameCount frames, then shows "0".
        /// FrameCount must be above zero because it divides startingValue. Example: 1000 over 30
        /// frames gives step 33, so the frames show 1000, 967 and so on down to 43, then 0.
        /// </summary>
        private IEnumerator showSpinningEffect(int FrameCount, int startingValue, Text TextField)
        {
            int totalFrame = FrameCount;
            int step = startingValue/FrameCount;
            while (FrameCount > 0)
            {
                TextField.text = ((startingValue - (step *(totalFrame-FrameCount)))).ToString("#,#",
                CultureInfo.InvariantCulture);
                FrameCount--;
                yield return new WaitForEndOfFrame();
            }
            TextField.text = "0";
            yield return new WaitForSeconds(0.08f);

        }

        /// <summary>
        /// Runs after the popup is collected. Without a next-reward description the container sits
        /// at y 0; with it, at y 58.
        /// </summary>
        private void destroyCredAvailablePopUp()
        {
            Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(true);
            mZone.claimAmountPanel.beforeCredCollect.SetActive(false);
            isCredboostClicked = true;
            if(!isMaxVideosWatched)
            {
                mZone.containerCredBoost.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, 0);
                mZone.showVideoDescFirstTime.desc.transform.parent.SetActive(false);
              
            }
            else
            {
                mZone.containerCredBoost.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, 58);
                mZone.showVideoDescFirstTime.desc.transform.parent.SetActive(true);
                if(showAdCount < adData.adInfo.Length)
                {
                    mZone.showVideoDescFirstTime.desc.text = adData.adInfo[showAdCount].amount.ToString("#,#", CultureInfo.InvariantCulture);
                    if (adData.adInfo[showAdCount].currencyType == CurrencyType.SOFT)
                    {
                        mZone.showVideoDescFirstTime.currencyImage.sprite = mZone.currencyImage[1];
                    }
                    else
                    {
                        mZone.showVideoDescFirstTime.currencyImage.sprite = mZone.currencyImage[0];
                    }
                }
                
            }
            mZone.claimAmountPanel.afterCredCollect.SetActive(true);
            // Shows the amount before OnOKOrClaimClick credits it, since crediting happens in that
            // call.
            mZone.freeCredEarned.text = currencyReceivable.ToString("#,#",
               CultureInfo.InvariantCulture);
            mZone.containerCredBoost.SetActive(true);
            mZone.containerVideo.SetActive(false);
            OnOKOrClaimClick();
        }
        /// <summary>
        /// Starts the close animation and removes the dark background 0.1 s later, so the animation
        /// begins before the backdrop disappears. An exhausted series forces the timer button.
        /// </summary>
        public void disbaleCurrentGameObject()
        {
            Singleton<FBLoginManager>.Instance.mZone.FbLoginToast.SetActive(false);
            Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(true);
            isCredboostClicked = false;
            mZone.claimAmountPanel.myObj.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
            Invoke("disableBlackBg", 0.1f);
            if (showAdCount >= adData.adInfo.Length)
            {
                isVideoAdMaxedOut = false;
                setMaxVideoWatched(true);
                mZone.buttonType[0].SetActive(false);
                mZone.buttonType[1].SetActive(true);
            }
        }

        void disableBlackBg()
        {
            mZone.blackImg.SetActive(false);
        }

        /// <summary>
        /// Closes the panel when the popup was collected and no next-reward description is showing.
        /// Otherwise it plays an ad while rewards remain, or closes with the timer button once they
        /// are gone.
        /// </summary>
        public void onOKClickedAfterCredBoostCollect()
        {
            if(isCredboostClicked && !mZone.showVideoDescFirstTime.desc.transform.parent.gameObject.activeSelf)
            {
                disbaleCurrentGameObject();
                return;
            }

            if (showAdCount < adData.adInfo.Length)
            {
                Singleton<AdManager>.Instance.showVideoAd();
            }
            else
            {
                isVideoAdMaxedOut = false;
                setMaxVideoWatched(true);
                disbaleCurrentGameObject();
                mZone.buttonType[0].SetActive(false);
                mZone.buttonType[1].SetActive(true);
            }
        }
        public void watchVideoClicked()
        {
            Singleton<AdManager>.Instance.showVideoAd();
        }
        /// <summary>
        /// Starts a repeating refresh of the countdown labels, which OnOKOrClaimClick cancels.
        /// </summary>
        private void showClaimFailValues()
        {
            mZone.TimerOnCredCollect.text = timeRemainInDayTimeFormat();
            InvokeRepeating("showTimeIncrement", 0f, 1f);
        }

        private void showTimeIncrement()
        {
            mZone.showclaimValues.text = timeRemainInDayTimeFormat();
            mZone.TimerOnCredCollect.text = timeRemainInDayTimeFormat();
        }

        /// <summary>
        /// Shows only hours, minutes and seconds: 1 h 30 m 5 s reads "01H 30M 05S". Days are
        /// dropped, so 1 day 6 h reads "06H".
        /// </summary>
        private string timeRemainInDayTimeFormat()
        {
            string text = "";
            text+= timeRemaining.hour.ToString("00") + "H ";
            text+= timeRemaining.minute.ToString("00") + "M ";
            text+= timeRemaining.second.ToString("00") + $"S";
            return text;
        }

        /// <summary>
        /// saveLastOpenedTime must run before Reset because it adds myTimer, which Reset zeroes.
        /// The claim count and currency are recorded before the maxed flag is cleared.
        /// </summary>
        void OnClaimClick()
        {
            mZone.credBoostNFImage.gameObject.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setBottom(ToggleBottom.Home);
            
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.CredBoostClaimCount += 1;
            Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.CREDBOOST, CurrencyType.SOFT, currencyReceivable);
            isCredBoostMaxedOut = false;
            saveLastOpenedTime();
            // With an effect object, normal effects are hidden and the burst is shown.
            // CancelInvoke stops every invoke on this component, and Reset then restarts only the
            // bonus ticks.
            if (Claim_Effect)
            {
                CredClaimZone claimEffectHolder = Claim_Effect.GetComponent<CredClaimZone>();
                foreach (GameObject item in claimEffectHolder.normalEffect)
                {
                    item.SetActive(false);
                }
                claimEffectHolder.explodeEffect.SetActive(true);
                claimEffectHolder.Value.SetActive(false);
                CancelInvoke();
                if (Claim_Effect)
                {
                    Destroy(Claim_Effect, 0.5f);
                }
            }
            Reset();
        }

        /// <summary>
        /// Closes the claim panel and returns to the home tab without crediting anything.
        /// </summary>
        public void OnOKClick()
        {
            ShowCredAvailableClaimPanel(false);
            mZone.claimPanel.ClaimPanelObj.SetActive(false);
            Singleton<UIManager>.Instance.gameObject.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setBottom(ToggleBottom.Home);
            Singleton<UIManager>.Instance.deactiveShopAnimation(true);
        }

        void DestroyClaim()
        {
        }


        /// <summary>
        /// Example with minCred 1000 and maxCred 5000: soft 500 is visible and animated, 3000
        /// visible and still, 6000 hidden. A false showVideoButton also hides it, and with no
        /// adData the container stays visible.
        /// </summary>
        public void setVideoBtnVisibility()
        {
            int softCurVal = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency;
            Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.watchVideoContainer.SetActive(true);
            if(adData!= null)
            {
                if (!adData.showVideoButton || softCurVal > adData.maxCred)
                {
                    Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.watchVideoContainer.SetActive(false);
                    
                }
                if (softCurVal >= adData.minCred && softCurVal <= adData.maxCred)
                {
                    Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.watchVideoContainer.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                }
                else if (softCurVal < adData.minCred)
                {
                   Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.watchVideoContainer.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                }

            }

        }

        /// <summary>
        /// The login toast appears only when showing and FBLoginManager wants the promotion. Hiding
        /// logs the Home Screen view.
        /// </summary>
        private void ShowCredAvailableClaimPanel(bool show)
        {
            if (show && Singleton<FBLoginManager>.Instance.ShowFbPromotion())
            {
                Singleton<FBLoginManager>.Instance.mZone.FbLoginToast.SetActive(true);
            }
            else
            {
                Singleton<FBLoginManager>.Instance.mZone.FbLoginToast.SetActive(false);
            }


            if (!show)
            {
                GoogleAnalyticsManager.Instance.LogScreen("Home Screen");
            }
        }
        #endregion

        /// <summary>
        /// count is the index of the reward just earned; count+1 previews the next one. With a
        /// non-zero next reward, the containers move up 48 units and the description is shown.
        /// </summary>
        public void showUIStuffVideoPopUp(int count)
        {
            mZone.containerCredBoost.SetActive(false);
            mZone.containerVideo.SetActive(true);
            int  i_nextIndex = count+1;
            mZone.showVideoSeries.freeCredText.text = adData.adInfo[count].amount.ToString("#,#", CultureInfo.InvariantCulture);
            if(i_nextIndex < adData.adInfo.Length && adData.adInfo[i_nextIndex].amount != 0)
            {
                mZone.claimAmountPanel.container_FC1.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(75, 69);
                mZone.claimAmountPanel.container_FC2.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-558, 297);
                mZone.claimAmountPanel.container_V1.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(76, 115);
                mZone.claimAmountPanel.container_V2.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-557, 372);
                mZone.showVideoSeries.description.SetActive(true);
                mZone.claimAmountPanel.ImageObjVideo.SetActive(true);
                mZone.claimAmountPanel.ImageObjVideo.transform.GetChild(0).SetActive(true);
                mZone.claimAmountPanel.ImageObjFC.SetActive(true);
                mZone.claimAmountPanel.ImageObjFC.transform.GetChild(0).SetActive(true);
                mZone.showVideoSeries.description.text = adData.adInfo[i_nextIndex].amount.ToString("#,#", CultureInfo.InvariantCulture);
            }
            else
            {
                mZone.claimAmountPanel.container_FC1.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(75, 21);
                mZone.claimAmountPanel.container_FC2.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-558, 249);
                mZone.claimAmountPanel.container_V1.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(76, 63);
                mZone.claimAmountPanel.container_V2.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-557, 320);
                mZone.showVideoSeries.description.SetActive(false);
                mZone.claimAmountPanel.ImageObjVideo.SetActive(true);
                mZone.claimAmountPanel.ImageObjFC.SetActive(true);
                mZone.claimAmountPanel.ImageObjVideo.transform.GetChild(0).SetActive(true);
                mZone.claimAmountPanel.ImageObjFC.transform.GetChild(0).SetActive(true);

            }
            if (adData.adInfo[count].currencyType == CurrencyType.SOFT)
            {
                mZone.showVideoSeries.currencyImage.sprite = mZone.currencyImage[1];
                GameObject vfx = Instantiate(mZone.credVfxPrefab);
                EffectManager effectManager = vfx.GetComponentInChildren<EffectManager>();
                effectManager.target.position = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.CredImage.transform.position));
                // Currency is credited when the effect first hits the top-panel icon, not when the
                // popup opens. The delegate captures count and reads adData at that moment.
                effectManager.firstHitCallBack = delegate ()
                {
                    Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.VIDEO_AD, adData.adInfo[count].currencyType, adData.adInfo[count].amount);
                };
                effectManager.playEffect();
            }
            else
            {
                // Counts and persists non-soft rewards so the PlayerPrefs value follows the
                // series.
                diamondRewardCount++;
                mZone.showVideoSeries.currencyImage.sprite = mZone.currencyImage[0];
                PlayerPrefs.SetInt(PrefsConsts.AD_HARD_REWARD,diamondRewardCount);
                GameObject vfx = Instantiate(mZone.diamondVfxPrefab);
                EffectManager effectManager = vfx.GetComponentInChildren<EffectManager>();
                effectManager.target.position = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.DiamondImage.transform.position));
                effectManager.firstHitCallBack = delegate ()
                {
                    
                    Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.VIDEO_AD, adData.adInfo[count].currencyType, adData.adInfo[count].amount);
                };
                effectManager.playEffect();
               
            }

            // With no next entry, the bottom icon and collect text are hidden as the series ends.
            if (i_nextIndex < adData.adInfo.Length)
            {
                if(adData.adInfo[i_nextIndex].currencyType == CurrencyType.SOFT)
                {
                    mZone.showVideoSeries.bottomIcon.sprite = mZone.currencyImage[1];
                }
                else
                {
                    mZone.showVideoSeries.bottomIcon.sprite = mZone.currencyImage[0];
                }
            }
            else
            {
                mZone.showVideoSeries.bottomIcon.SetActive(false);
                mZone.collectNowText.SetActive(false);
            }

            mZone.showVideoSeries.currencyImage.SetNativeSize();
            mZone.showVideoSeries.bottomIcon.SetNativeSize();
        }

        public void OnAdStart()
        {
        }

        /// <summary>
        /// Example with 3 entries: the first ad grants index 0 and sets the count to 1, which
        /// stores the claim time and starts the window. The next two ads grant indices 1 and 2, and
        /// at count 3 Update switches to max.
        /// </summary>
        public void OnAdEnd()
        {
            adWatchedAtleastOnce = true;
            mZone.claimAmountPanel.afterCredCollect.SetActive(true);
            if (showAdCount < adData.adInfo.Length)
            {
                showUIStuffVideoPopUp(showAdCount);
                showAdCount++;
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AdWatched = showAdCount;
                tempAdCount = tempAdCount + 1;
            }
            if(showAdCount == 1)
            {
                saveLastAdClaimedTime();
                ResetAdTimer();
            }
                
        }
        /// <summary>
        /// Remaining-time parts filled by getTimeADayValues; the fields can go negative once the
        /// counter passes its threshold.
        /// </summary>
        internal struct timeADay
        {
            public int day;
            public int hour;
            public int minute;
            public int second;
        }

        public void OnAdQuit()
        {
        }
    }
}
