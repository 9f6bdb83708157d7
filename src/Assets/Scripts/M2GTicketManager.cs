/*
 * Keeps the player's energy-ticket count within zero and the configured cap, regenerates tickets
 * on a once-per-second timer, and sells a ticket pack or an unlimited period through a low-energy
 * popup. StartTicketGenerate loads config and profile data through InitializeValues, then
 * InvokeRepeating drives RunTimer, which either advances the regeneration countdown or counts down
 * the unlimited period. AddTickets and DeductTickets change the count in the shared user stats,
 * redraw the ticket icons, and start or stop the timer through checkToGenerateTicket. Elapsed time
 * is measured from the stored last-generation time against the server time, so a restart resumes
 * mid-interval.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.zone;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Registers itself as a dashboard listener in Start; of the listener callbacks, only
/// OnFocusAPICompleted does any work.
/// </summary>
public class M2GTicketManager : BMonoBehaviour, IDashboard
{
    /// <summary>
    /// Filled on the first read of userStats and never refreshed after that.
    /// </summary>
    userStatsData _userStats;
    /// <summary>
    /// Popup created by the latest OnClickedForEnergy; the purchase handlers and
    /// destroyLowEnergyPopUp act on this instance.
    /// </summary>
    M2GLowEnergyPopupZone pZone;
	M2GTicketZone _mZone;

	void Start()
	{
		Singleton<AllListeners>.Instance.dashboardListener.Add(this);
	}
    
    userStatsData userStats
    {
        get
        {
            if (_userStats == null)
            {
                _userStats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            }
            return _userStats;
        }
    }

    /// <summary>
    /// Falls back to the M2GTicketZone on the same GameObject when none has been assigned.
    /// </summary>
    public M2GTicketZone mZone{
		get{
			if(_mZone == null){
				_mZone = GetComponent<M2GTicketZone>();
			}
			return _mZone;
		}
		set{
			_mZone = value;
		}
	}

    /// <summary>
    /// Opens the buy-energy popup as a side effect when the count is short. For example, with a
    /// count of 2 and 3 required, the popup opens and the method returns false.
    /// </summary>
    public bool IfHasSufficientTicket(Int32 TicketRequired)
    {
        if (userStats.M2GTicketCount >= TicketRequired)
        {
			return true;
		}
		else
		{
			OnClickedForEnergy();
		}
        return false;
    }//IfHasSufficientTicket

    /// <summary>
    /// Does nothing at the cap or during an unlimited period. Otherwise it adds and then clamps:
    /// with cap 5, count 4 and 3 added, the result is 5.
    /// </summary>
    public void AddTickets(Int32 numOfTicketsToAdd)
    {
        if (userStats.M2GTicketCount < m2gTicketInfo.maxTicketHoldable && !userStats.IsM2GUnlimitedPeriodOn)
        {
            userStats.M2GTicketCount += numOfTicketsToAdd;
			if(userStats.M2GTicketCount > m2gTicketInfo.maxTicketHoldable){
				userStats.M2GTicketCount = m2gTicketInfo.maxTicketHoldable;
			}
            handle3Ticket();
            checkToGenerateTicket();
        }
    }//AddTickets

    /// <summary>
    /// Skipped at zero or during an unlimited period, and the result is floored at zero: count 1
    /// minus 3 gives 0. Falling below the cap restarts the timer through checkToGenerateTicket.
    /// </summary>
    public void DeductTickets(Int32 numOfTicketsToDeduct)
    {
        if (userStats.M2GTicketCount > 0 && !userStats.IsM2GUnlimitedPeriodOn)
        {
            userStats.M2GTicketCount -= numOfTicketsToDeduct;
            if (userStats.M2GTicketCount < 0)
            {
                userStats.M2GTicketCount = 0;
            }
            handle3Ticket();
            checkToGenerateTicket();
        }
    }//DeductTickets

    public Int32 getTicketCount()
    {
        return userStats.M2GTicketCount;
    }//getTicketCount

    public void OnClickedForEnergy() {
        // Returns before showing anything when one or more university info popups are counted as
        // open.
        if(Singleton<M2GManager>.Instance.M2gUnivInfoPopUpCount >=1) return;
        Singleton<UIManager>.Instance.gameUIManager.mZone.gamePanel.SetActive(true);
		Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI (false,true,false);
		Singleton<M2GManager>.Instance.playSlideDownAnimation ();
        GoogleAnalyticsManager.Instance.LogScreen("M2G Buy Energy PopUp");
        GameObject go = Instantiate(Singleton<M2GManager>.Instance.m2gMapManager.mZone.energyPopupPrefab, Singleton<UIManager>.Instance.gameUIManager.mZone.canvas, false);
        pZone = go.GetComponent<M2GLowEnergyPopupZone>();

		// Keeps the last pack whose type is Tickets_3. With no match, the default-initialised
		// struct supplies the price shown.
		M2GTicketInfo.EnergyPurchase lifeSavePurchase = new M2GTicketInfo.EnergyPurchase();
		Int32 i;
		for (i = 0; i < m2gTicketInfo.ticketPurchase.Length; i++) {
			if (m2gTicketInfo.ticketPurchase [i].energyType == EnergyType.Tickets_3) {
				lifeSavePurchase = m2gTicketInfo.ticketPurchase [i];	
			}
		}
		pZone.setData (lifeSavePurchase.coinCost.count.ToString (), m2gTicketInfo.unlimitedTicketCost);
		// Recharge is disabled at or above the cap, since AddTickets would add nothing there.
		pZone.rechargeBtn.interactable = userStats.M2GTicketCount>= m2gTicketInfo.maxTicketHoldable? false:true;
		// Each call makes a new popup, so these listeners attach once per popup instance.
		pZone.rechargeBtn.onClick.AddListener(()=> OnTicketsPurchase(EnergyType.Tickets_3));

		pZone.unlimitedPlayBtn.interactable = !userStats.IsM2GUnlimitedPeriodOn;
		pZone.unlimitedPlayBtn.onClick.AddListener(() => OnTicketsPurchase(EnergyType.Tickets_Unlimited));
    }

    public void OnInAppClose() {
        mZone.ticketInAppUI.SetActive(false);
    }

    public void OnTicketsPurchase(EnergyType type) {
        EnergyType enrgyType = type;
        switch (type) {
            case EnergyType.Tickets_3:
                M2GTicketInfo.EnergyPurchase lifeSavePurchase = new M2GTicketInfo.EnergyPurchase();

                //finding type-3
                for (Int32 i = 0; i < m2gTicketInfo.ticketPurchase.Length; i++) {
                    if (m2gTicketInfo.ticketPurchase[i].energyType == enrgyType) {
                        lifeSavePurchase = m2gTicketInfo.ticketPurchase[i];
                    }
                }
                
                // Tickets are added before the currency is subtracted and saved; both happen only
                // when funds suffice.
                if (Singleton<CurrencyManager>.Instance.isCurrencySufficientForPurchase(lifeSavePurchase.coinCost.type, lifeSavePurchase.coinCost.count))
                {
                    Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.M2G_MOVE_2_NEXT_LEVEL_NODE) as AudioClip);
                    AddTickets(lifeSavePurchase.noOfEnergy);
                    mZone.ticketInAppUI.SetActive(false);
					Singleton<CurrencyManager>.Instance.subtractCurrency(lifeSavePurchase.coinCost.type, lifeSavePurchase.coinCost.count);
					Singleton<DashboardManager>.Instance.SAVE_Item(lifeSavePurchase.coinCost.type, lifeSavePurchase.coinCost.count, "M2G Energy Purchase", "M2G Ticket", (String result) => { });

					pZone.rechargeBtn.interactable = false;
					// Invoke looks methods up by string name, so renaming destroyLowEnergyPopUp,
					// playSlideUPAnimation or openNodePopup silently stops these delayed calls.
					Invoke("destroyLowEnergyPopUp",1.3f);
					Invoke("playSlideUPAnimation",1.3f);
					Invoke("openNodePopup",1.8f);
                }
                else {
					Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.PURCHASE_ENERGY_M2G) as AudioClip);
                    // On insufficient funds the popup closes at once, and the
                    // insufficient-currency popup opens for the pack's currency type.
                    destroyLowEnergyPopUp();
                    handleNotEnoughCurrency(lifeSavePurchase.coinCost.type);
                }
                showMeter();
                break;
            case EnergyType.Tickets_Unlimited:
            Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.PURCHASE_ENERGY_M2G) as AudioClip);
            {
                    // Only starts the in-app purchase here; the count and the unlimited flag are
                    // changed later in successfulPurchase.
                    string m2gID = m2gTicketInfo.UnlimitedTicketID;
                    Singleton<UIManager>.Instance.inAppManager.buyM2GEnergyForDay(m2gID);
                }
                break;
        }
    }//OnTicketsPurchase

    public void openNodePopup() {
        Singleton<M2GManager>.Instance.m2gMapManager.onClickAnyNode();
    }
    
    public void playSlideUPAnimation() {
		Singleton<M2GManager>.Instance.playSlideUPAnimation ();
    }

    public void successfulPurchase() {
        // Runs before the unlimited flag is set, because AddTickets ignores calls during an
        // unlimited period; this fills the count to the cap.
        AddTickets(m2gTicketInfo.maxTicketHoldable);
        checkToGenerateTicket();
        // Stamps the current time, so InitializeValues computes zero elapsed seconds and the
        // unlimited countdown starts from its full duration.
        saveLastTicketGenTime();
        userStats.IsM2GUnlimitedPeriodOn = true;
        playSlideUPAnimation();
        showMeter();
        // Restarts RunTimer, which now takes the unlimited branch because the flag is set.
        StartTicketGenerate(timer, progressBar);
    }

    public void unSuccessfulPurchase() {
        playSlideUPAnimation();
    }

    /// <summary>
    /// In unlimited mode it also points progressBar at the full-day image, which
    /// HandleUnlimitedTimer then drains.
    /// </summary>
    public void showMeter() {
        Boolean isUnLimitedEnergy = userStats.IsM2GUnlimitedPeriodOn;
        if (isUnLimitedEnergy) {
            mZone.energyBarContainer.SetActive(false);
            mZone.fullDayEnergyBarContainer.SetActive(true);
            progressBar = mZone.fullDayProgress;
        } 
        else {
            mZone.energyBarContainer.SetActive(true);
            mZone.fullDayEnergyBarContainer.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the generic insufficient-currency popup under the UI canvas for the M2G origin.
    /// Currency types other than HARD and SOFT leave cType as it was.
    /// </summary>
    void handleNotEnoughCurrency(CurrencyType currencyType)
    {
        Transform tf = Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.genericPopUp);
        tf.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform);
        InsufficientPopUp lifeSavePurchase = tf.GetComponent<InsufficientPopUp>();
        if (currencyType == CurrencyType.HARD)
        {
            lifeSavePurchase.cType = CurrencyType.HARD;
        }
        else if (currencyType == CurrencyType.SOFT)
        {
            lifeSavePurchase.cType = CurrencyType.SOFT;
        }
        lifeSavePurchase.setLabel("TO PURCHASE ENERGY", string.Empty);
        lifeSavePurchase.eventOrigin = InsufficientPopUp.EventOrigin.M2G;
        tf.Reset();
    }//handleNotEnoughCurrency

    void destroyLowEnergyPopUp()
    {
        pZone.destroyMe();
    }

    public void StartTicketGenerate(Text m_timer = null, Image m_progressBar = null) {
        // Unlimited mode takes both the full-day timer and the full-day image. Normal mode swaps
        // only the text and keeps the progress bar passed in.
        if (userStats.IsM2GUnlimitedPeriodOn) {
            m_progressBar = mZone.fullDayProgress;
            progressBar = m_progressBar;
            m_timer = mZone.fulldayEnergyTimer;
        } 
        else {
            m_timer = mZone.normalEnergyTimer;
        }
        InitializeValues(m_progressBar, m_timer);
        // Cancelling first ensures a single RunTimer schedule, with the first tick after 1 s and
        // then one every 1 s.
        if (IsInvoking("RunTimer")) {
            CancelInvoke("RunTimer");
        }
        InvokeRepeating("RunTimer",1f,1f);
    }

    void InitializeValuesAsPerUnlimitedEnergy(Image m_progressBar, Text m_timer) {
        m2gTicketInfo = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GTicketInfo>(m2GDataRetType.ticketInfo);
        userProfileData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData;

        String serverTime = Singleton<DashboardManager>.Instance.dashboardInfo.ServerTime;
    }
    /// <summary>
    /// Loads config and profile data and sets myTimer to the seconds since the last stamp, floored
    /// at zero. For example, a last generation 150 s before server time gives 150.
    /// </summary>
    void InitializeValues(Image m_progressBar, Text m_timer) {
        m2gTicketInfo = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GTicketInfo>(m2GDataRetType.ticketInfo);
        userProfileData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData;

        String serverTime = Singleton<DashboardManager>.Instance.dashboardInfo.ServerTime;

        myTimer = (Convert.ToDateTime(serverTime) - userStats.M2GTicketLastGen).TotalSeconds;

        if (myTimer < 0) {
            myTimer = 0;
        }

        // Only the active mode's limit is refreshed; the other keeps whatever value it held
        // before.
        if (!userStats.IsM2GUnlimitedPeriodOn) {
            maxTimeToGenerateTicket_InSecond = m2gTicketInfo.ticketGenerateTime_InMinute * 60;
        }
        else {
            maxTimeForUnlimitedEnergy = m2gTicketInfo.unlimitedEnergyDuration * 60;
        }
        progressBar = m_progressBar;
        timer = m_timer;
        // Re-enabled on every start; HandleMaxOut disables it again when the cap is reached.
        mZone.plus.interactable = true;
        
        handle3Ticket();
        // Pulls a stored count above the cap back down to the cap.
        if (userProfileData.UserStats.M2GTicketCount > m2gTicketInfo.maxTicketHoldable) {
            userProfileData.UserStats.M2GTicketCount = m2gTicketInfo.maxTicketHoldable;
        }
    }
    /// <summary>
    /// Called once per second by InvokeRepeating from StartTicketGenerate.
    /// </summary>
    void RunTimer() {
        if (!userStats.IsM2GUnlimitedPeriodOn) {
            IncreaseTimer();
            ShowTimer();
            HandleMaxOut();
        }
        else {
            HandleUnlimitedTimer();
        }
    }
    /// <summary>
    /// For example, a duration of 1440 min gives 86400 s. After 21600 s the display shows 18H 00M
    /// 00S and the bar fill is 1 - 0.25 = 0.75.
    /// </summary>
    void HandleUnlimitedTimer() {
        myTimer++;
        Double myCalculatedTimer = maxTimeForUnlimitedEnergy - myTimer;
        TimeSpan t = TimeSpan.FromSeconds(myCalculatedTimer);
        mZone.header.SetActive(true);
        timer.text = t.Hours + "H " + t.Minutes.ToString("00") + "M " + t.Seconds.ToString("00") + "S";
        if (progressBar != null) {
            Single newfillamount = (Int32)myTimer / (Single)maxTimeForUnlimitedEnergy;
            progressBar.fillAmount = 1 - newfillamount;
        }
        // At the end of the period it clears the flag, stamps the time, stops the timer and zeroes
        // myTimer. Regeneration resumes only through a later StartTicketGenerate or
        // checkToGenerateTicket.
        if (myTimer >= maxTimeForUnlimitedEnergy) {
            userStats.IsM2GUnlimitedPeriodOn = false;
            saveLastTicketGenTime();
            showMeter();
            CancelInvoke("RunTimer");
            Reset();
            timer.text = "Energy Full";
            mZone.header.SetActive(false);
        }
    }
    void IncreaseTimer() {
        myTimer++;
    }
    /// <summary>
    /// With a 30-minute interval (1800 s) and myTimer at 450, this shows 0H 22M 30S and a fill of
    /// 0.25. The Int32 cast drops fractional seconds.
    /// </summary>
    void ShowTimer() {
        if (timer != null) {
            Double myCalculatedTimer = maxTimeToGenerateTicket_InSecond - myTimer;
            TimeSpan t = TimeSpan.FromSeconds(myCalculatedTimer);
            mZone.header.SetActive(true);
            timer.text = t.Hours + "H "+ t.Minutes.ToString("00")+"M " + t.Seconds.ToString("00")+"S";
        }
        if (progressBar != null) {
            Single newfillamount = (Int32)myTimer / (Single)maxTimeToGenerateTicket_InSecond;
            progressBar.fillAmount = newfillamount;
        }
    }
    void HandleMaxOut() {
        // Fires when a full interval has passed or the count is already at the cap. Subtracting
        // the interval carries any excess forward: 1900 - 1800 leaves 100.
        if ((myTimer >= maxTimeToGenerateTicket_InSecond) || userProfileData.UserStats.M2GTicketCount >= m2gTicketInfo.maxTicketHoldable) {
            saveLastTicketGenTime();
            myTimer -= maxTimeToGenerateTicket_InSecond;
            AddTickets(m2gTicketInfo.noOfTicketIncreaseEachStep);
            // At the cap, pinning myTimer to the interval makes ShowTimer draw a full bar and zero
            // remaining time before the text becomes Energy Full.
            if (userStats.M2GTicketCount >= m2gTicketInfo.maxTicketHoldable) {
                CancelInvoke("RunTimer");
                mZone.plus.interactable = false;
                myTimer = maxTimeToGenerateTicket_InSecond;
                ShowTimer();
                handle3Ticket();
                mZone.header.SetActive(false);
                timer.text = "Energy Full";
            }
        }
    }

    void Reset() {
        myTimer = 0;
        handle3Ticket();
    }

    /// <summary>
    /// This stamp is the reference point from which InitializeValues measures elapsed seconds.
    /// </summary>
    void saveLastTicketGenTime() {
        userStats.M2GTicketLastGen = Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime();
    }

    /// <summary>
    /// Fills the first ticketCount icons and empties the rest: with 5 icons and a count of 2, icons
    /// 0–1 are filled and 2–4 are empty. Relies on userProfileData from InitializeValues.
    /// </summary>
    void handle3Ticket() {
        Int32 ticketCount = userProfileData.UserStats.M2GTicketCount;
		for (int i = 0, len = mZone.ticket.Length; i < len; i++)
		{
            if (i <= (ticketCount - 1) )
			{
				mZone.ticket [i].sprite = mZone.ticketFilled;
			}
            else 
			{
				mZone.ticket [i].sprite = mZone.ticketUnFilled;
			}
		}
    }

    void checkToGenerateTicket() {
        // At or above the cap with the timer running, the timer stops and Energy Full is shown.
        if (userProfileData.UserStats.M2GTicketCount >= m2gTicketInfo.maxTicketHoldable && IsInvoking("RunTimer")) {
            CancelInvoke("RunTimer");
            saveLastTicketGenTime();
            Reset();
            mZone.header.SetActive(false);
            timer.text = "Energy Full";
        } 
        else if (userProfileData.UserStats.M2GTicketCount < m2gTicketInfo.maxTicketHoldable && !IsInvoking("RunTimer")) {
            StartTicketGenerate(timer, progressBar);
            saveLastTicketGenTime();
        }
    }

    public void OnDashboardDownloadCompleted() {
    }

    /// <summary>
    /// Recomputes elapsed seconds from the stored last-generation time and restarts the timer.
    /// </summary>
    public void OnFocusAPICompleted() {
        StartTicketGenerate(timer, progressBar);
    }

    public void OnTimerUpdation(TimeSpan[] timeSpanArray) {
        
    }

    public void OnDashboardDownloaded_ApplicationFocus() {
    }

    private static UnityAction<String> aci;

    System.Collections.IEnumerator runTimer;
    /// <summary>
    /// Seconds elapsed in the current interval or unlimited period, raised by one on each RunTimer
    /// tick.
    /// </summary>
    Double myTimer;
    /// <summary>
    /// Interval in seconds, computed from the configured minutes times 60.
    /// </summary>
    Double maxTimeToGenerateTicket_InSecond;
    Double maxTimeForUnlimitedEnergy;
    Image progressBar;
    Text timer;
    /// <summary>
    /// Both are assigned in InitializeValues, so StartTicketGenerate must have run before any
    /// method that reads them.
    /// </summary>
    M2GTicketInfo m2gTicketInfo;
    ProfileData userProfileData;
}
