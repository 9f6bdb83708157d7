/*
 * Runs a free-bag countdown that fills stash slots over time and lets the player claim them.
 * StartEngine, which OnFocusAPICompleted also reruns, reads the saved start time and measures the
 * seconds elapsed against server time. It then ticks IncreaseTimer once per second, and each full
 * interval marks one entry of MyStash.freeBagSlotStatus as "Occupied" and saves a new start time.
 * Claiming through the claim button clears one occupied slot, records the bag and restarts the
 * tick. The slot array and the saved start time live in the shared dashboard data, and local push
 * notifications are scheduled from the remaining seconds cached in _myTimer.
 */
using System;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using UnityEngine;
using com.quavovel.bball.api;
using com.quavovel.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.VFX;
using com.quavovel.bball.manager;
using com.quavovel.bball.service;
using com.quavovel.bball.data;

public class FreeBagManager : BMonoBehaviour, IDashboard
{
    /// <summary>
    /// Set by hasEmptySlot: true while at least one slot is still unoccupied.
    /// </summary>
    internal bool timerRunning;
    internal bool freeingEnabled;
    public string msg;
    /// <summary>
    /// Lets OnApplicationPauseFromGameManager schedule the notification only once per foreground
    /// refresh; OnFocusAPICompleted sets it back to true.
    /// </summary>
    bool timeRefreshedFG = true;

    /// <summary>
    /// Marker stored in freeBagSlotStatus for a filled slot; a claimed slot is set back to
    /// string.Empty.
    /// </summary>
    private const string OccupiedString = "Occupied";

    DateTime freeBagTimerStarted;

    /// <summary>
    /// Seconds elapsed in the current interval, compared against hoursMaxMultiplierInSecond.
    /// </summary>
    double myTimer;
    double hoursMaxMultiplierInSecond;

    private FreeBagZone _mZone;
    bool callFromFreeBag;

    /// <summary>
    /// Remaining whole seconds, cached by showTimer and read by StartSendingPushNotification.
    /// </summary>
    private int _myTimer;
    /// <summary>
    /// Guards EnableSlotUI so the claim listener is added only once until MakeClaimLockFalse clears
    /// it.
    /// </summary>
    bool claimLocked = false;

    void OnEnable()
    {
        showCurrentFreeStatus();
        // Registers for the dashboard callbacks below, such as OnFocusAPICompleted.
        Singleton<AllListeners>.Instance.dashboardListener.Add(this);
    }

    public void StartEngine()
    {
        // Cancels every pending Invoke, including the repeating tick and any delayed unlock,
        // before the state is reset.
        CancelInvoke();
        myTimer = 0;
        mZone.ClaimButton.SetActive(false);
        mZone.Timer.SetActive(true);
        claimLocked = false;
        mZone.MakeGrayScale(false, false);
        mZone.ClaimButton.onClick.RemoveAllListeners();

        LoadConstantValues();
        // This branch runs only when the key already exists, and it then writes the key again.
        if (PlayerPrefs.HasKey("firstFreeBagLaunch"))
        {
            StartSendingPushNotification();
            PlayerPrefs.SetString("firstFreeBagLaunch", "Done");
        }


        // When every slot is already occupied, no timer is started and the claim UI stays as
        // hasEmptySlot left it.
        if (!hasEmptySlot())
        {
            showCurrentFreeStatus();
            return;
        }

        StartTimer();
        ShowSlotStatus();
        showCurrentFreeStatus();
        int emptySlot = GetNoOfEmptySlot();
        switch (emptySlot)
        {
            case 2:
                mZone.MakeGrayScale(false, false);
                break;
        }
    }

    /// <summary>
    /// Loads the saved start time and the interval length. For example, hoursToStart = 4 gives
    /// 14400 seconds.
    /// </summary>
    void LoadConstantValues()
    {
        string timerStarted = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.FreeBagTimerStarted;
        // If the stored string is longer than 10 characters and has no space, a space is inserted
        // after the tenth character so that Convert.ToDateTime can parse the date and time parts
        // separately.
        if (timerStarted.Length > 10 && timerStarted.IndexOf(' ') < 0)
        {
            timerStarted = timerStarted.Substring(0, 10) + " " + timerStarted.Substring(10);
        }
        try
        {
            freeBagTimerStarted = Convert.ToDateTime(timerStarted);
        }
        catch (Exception)
        {
            // An unparseable value is replaced with the current server time and saved, which
            // restarts the interval from now.
            freeBagTimerStarted = Convert.ToDateTime(Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime());
            saveTimeInBackground();
        }
        FreeBagData freeBagData = Singleton<ItemsDataManager>.Instance.freeBagDataClass.ReturnFreeBagData();
        hoursMaxMultiplierInSecond = freeBagData.hoursToStart * 3600f;
    }

    private void StartTimer()
    {
        LoadConstantValues();
        // Elapsed seconds since the saved start. Because InvokeRepeating has a zero delay, the
        // first tick runs at once.
        myTimer = (Convert.ToDateTime(Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime()) - freeBagTimerStarted).TotalSeconds;
        InvokeRepeating("IncreaseTimer", 0, 1f);
    }

    private void IncreaseTimer()
    {
        // An elapsed value of exactly zero means a fresh start, so the start time is saved first.
        if (myTimer == 0)
        {
            saveTimeInBackground();
        }
        myTimer += 1;
        showTimer();
        // A finished interval fills one slot. If slots remain, the overshoot carries into the next
        // interval; for example, 14405 elapsed seconds with a 14400 interval leaves 5.
        if (myTimer >= hoursMaxMultiplierInSecond)
        {
            OccupySlot();
            if (!hasEmptySlot())
            {
                CancelInvoke("IncreaseTimer");
                myTimer = 0;
            }
            else
            {                
                InitializeSlotValue();
                myTimer -= hoursMaxMultiplierInSecond;
            }

            if (myTimer < 0) myTimer = 0;
			// Saves the new start as the current server time minus the carried-over seconds, with
			// slashes replaced by dashes, so that the next load resumes the countdown correctly.
			Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.FreeBagTimerStarted = Convert.ToDateTime(Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime()).AddSeconds(-myTimer).ToString().Replace("/", "-");
			Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
        }
    }

    void saveTimeInBackground()
    {
        Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.FreeBagTimerStarted = Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime().ToString().Replace("/", "-");
        Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
    }

    /// <summary>
    /// Counts the slots marked Occupied. Any occupied slot turns on freeing and the claim UI. The
    /// method returns false and clears timerRunning only when every slot is occupied.
    /// </summary>
    bool hasEmptySlot()
    {
        int emptySlot = 0;
        ProfileData.myStash myStash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
        for (int i = 0; i < myStash.freeBagSlotStatus.Length; i++)
        {
            if (myStash.freeBagSlotStatus[i] == OccupiedString) emptySlot++;
        }

        if (emptySlot >= 1)
        {
            freeingEnabled = true;
            EnableSlotUI(true);
        }
        else
        {
            freeingEnabled = false;
            EnableSlotUI(false);
        }

        if (emptySlot >= myStash.freeBagSlotStatus.Length)
        {
            EnableSlotUI(true);
            timerRunning = false;
            return false;
        }
        else timerRunning = true;
        return true;
    }

    /// <summary>
    /// Returns the number of slots not marked Occupied.
    /// </summary>
    int GetNoOfEmptySlot()
    {
        int emptySlot = 0;
        ProfileData.myStash myStash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
        for (int i = 0; i < myStash.freeBagSlotStatus.Length; i++)
        {
            if (myStash.freeBagSlotStatus[i] == OccupiedString) emptySlot++;
        }
        return myStash.freeBagSlotStatus.Length - emptySlot;
    }

    public void OnDashboardDownloadCompleted()
    {

    }

    public void OnFocusAPICompleted()
    {
        CancelInvoke();
        StartEngine();
        timeRefreshedFG = true;
        CancelPushNotification();
    }

    public void OnTimerUpdation(TimeSpan[] timeSpanArray)
    {

    }

    public void OnDashboardDownloaded_ApplicationFocus()
    {

    }

    /// <summary>
    /// On pause, the notification is rescheduled from the latest remaining time, but only the first
    /// time after each focus refresh.
    /// </summary>
    public void OnApplicationPauseFromGameManager(bool onPause)
    {
        if (onPause && timeRefreshedFG)
        {
            CancelPushNotification();
            StartSendingPushNotification();
            timeRefreshedFG = false;
        }        
    }

    /// <summary>
    /// Clears the last occupied slot, searching from the end, and restarts the tick if it had
    /// stopped because every slot was full.
    /// </summary>
    private void ResetSlot()
    {
        for (int i = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.freeBagSlotStatus.Length - 1; i >= 0; i--)
        {
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.freeBagSlotStatus[i] == OccupiedString)
            {
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.freeBagSlotStatus[i] = string.Empty;
                break;
            }
        }

        if (!IsInvoking("IncreaseTimer"))
        {
            InvokeRepeating("IncreaseTimer", 0, 1f);
        }
        hasEmptySlot();
    }

    /// <summary>
    /// Fills the first slot that is not occupied. If every slot is already occupied, nothing
    /// changes except the UI refresh.
    /// </summary>
    private void OccupySlot()
    {
        for (int i = 0; i < Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.freeBagSlotStatus.Length; i++)
        {
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.freeBagSlotStatus[i] != OccupiedString)
            {
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.freeBagSlotStatus[i] = OccupiedString;
                freeingEnabled = true;
                break;
            }
        }
        EnableSlotUI(true);
    }

    private void ShowSlotStatus()
    {
    }

    /// <summary>
    /// Lazily caches the FreeBagZone on the same GameObject.
    /// </summary>
    private FreeBagZone mZone
    {
        get
        {
            if (_mZone == null) _mZone = GetComponent<FreeBagZone>();
            return _mZone;
        }
    }

    private void EnableSlotUI(bool status)
    {
        // The countdown text is hidden while the claim UI is shown.
        mZone.Timer.SetActive(!status);
        int emptySlot = GetNoOfEmptySlot();
        if (status)
        {
            // Grays one half or both halves of the zone depending on how many slots are still
            // free. With one free slot, whether slot 0 is occupied decides which half is grayed.
            switch (emptySlot)
            {
                case 1:
                    if(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.freeBagSlotStatus[0] == OccupiedString)
                    {
                        mZone.MakeGrayScale(true, false);
                    }
                    else
                    {
                        mZone.MakeGrayScale(false, true);
                    }
                    break;
                case 0:
                    mZone.MakeGrayScale(true, true);
                    break;
            }

            if (!claimLocked)
            {
                mZone.ClaimButton.SetActive(true);
                claimLocked = true;
                MakeBagReadyToClaim();
                // On click, the button hides and drops its listener so the same bag cannot be
                // claimed twice. The lock is released 0.5 seconds later, and callFromFreeBag
                // enables the permission prompt.
                mZone.ClaimButton.onClick.AddListener(delegate()
                {
                    mZone.ClaimButton.SetActive(false);
                    mZone.ClaimButton.onClick.RemoveAllListeners();
                    ClaimBag();
                    Invoke("MakeClaimLockFalse", 0.5f);
                    callFromFreeBag = true;
                });
            }
        }
    }

    void MakeClaimLockFalse()
    {
        claimLocked = false;
        int emptySlot = GetNoOfEmptySlot();
        // When at most one slot is unoccupied, the claim button is wired again.
        if (GetNoOfEmptySlot() <= 1)
        {
            EnableSlotUI(true);
        }
        switch (emptySlot)
        {
            case 1:
                if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.freeBagSlotStatus[0] == OccupiedString)
                {
                    mZone.MakeGrayScale(true, false);
                }
                else
                {
                    mZone.MakeGrayScale(false, true);
                }
                break;
            case 0:
                mZone.MakeGrayScale(true, true);
                break;
            case 2:
                mZone.MakeGrayScale(false, false);
                break;
        }
    }

    public void askForNotification()
    {
        Invoke("showNotificationWithDelay", 1f);
    }

    /// <summary>
    /// Asks for notification permission at most once, tracked through a PlayerPrefs flag, and only
    /// after a claim made with the button.
    /// </summary>
    void showNotificationWithDelay()
    {
        if (PlayerPrefs.GetInt(PrefsConsts.ASK_PERMISSION_FREEBAG, 0) == 0 && callFromFreeBag)
        {            
            PlayerPrefs.SetInt(PrefsConsts.ASK_PERMISSION_FREEBAG, 1);
            Singleton<UIManager>.Instance.askForNotificationPermission(GameConstants.NOTIFICATION_PERMISSION_CLAIM, false, true, false);

        }
    }
    private void showTimer()
    {
        // Formats the remaining seconds. For example, 10800 shows "3H 00M", 125 shows "2M 05S" and
        // 9 shows "9S".
        _myTimer = (int)(hoursMaxMultiplierInSecond - myTimer);

        int sec = _myTimer;
        var hr = (int)(sec / 3600);
        sec = sec % 3600;
        var min = (int)(sec / 60);
        sec = sec % 60;
        var secr = (int)(sec % 60);

        if (hr > 0)
        {
            mZone.Timer.text = hr.ToString("0") + "H " + min.ToString("00") + "M";
        }
        else if (min > 0)
        {
            mZone.Timer.text = min.ToString() + "M " + secr.ToString("00") + "S";
        }
        else
        {
            mZone.Timer.text = secr.ToString() + "S";
        }
    }

    public void showCurrentFreeStatus()
    {
    }

    private void StartSendingPushNotification()
    {
        Debug.Log("mytimer is: "+ _myTimer);
        
        // Skips scheduling when no time remains or showTimer has not run yet.
        if (_myTimer <= 0)
        {
            return;
        }
        // Schedules the notification to fire after the remaining seconds, using id 900, the same
        // id that CancelPushNotification cancels.
        Singleton<LocalPushNotification>.Instance.sendLocalPushNotification(msg, _myTimer, 900, "FREE_BAG");
    }

    private void CancelPushNotification()
    {
        Singleton<LocalPushNotification>.Instance.cancelLocalPushNotification(900 + string.Empty);
    }

    void MakeBagReadyToClaim()
    {
    }

    /// <summary>
    /// Grants the bag through the shop, records one bag in the backend, frees a slot and saves the
    /// dashboard. It then reschedules the notification from the cached remaining time.
    /// </summary>
    void ClaimBag()
    {
        RewardBagType bagType = RewardBagType.FreeBag;
        Singleton<UIManager>.Instance.gameUIManager.shopManager.claimBag(bagType.ToString(), -1);
        Singleton<BagManager>.Instance.saveBagInBackend(bagType.ToString(), 1);
        ClaimBagLater();
        Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
        StartSendingPushNotification();
    }

    private void ClaimBagLater()
    {
        ResetSlot();
        ResetFreeCount();
        showCurrentFreeStatus();

        if (GetNoOfEmptySlot() <= 1)
        {
            EnableSlotUI(true);
        }
    }
    void ResetFreeCount()
    {
    }
    public void MakeDemoFreees()
    {
        if (freeingEnabled)
        {
        }
    }

    void InitializeSlotValue()
    {
    }
}
