/*
 * Runs the swish bag cycle on the dashboard, in which a per-second timer fills empty bag slots and
 * enough swishes turn a filled slot into a claimable bag. Slot state lives in
 * MyStash.swishBagSlotStatus, where "Occupied" marks a filled slot. The timer's start moment is
 * saved as MyStash.SwishBagTimerStarted, so elapsed time is measured against server time across
 * sessions. StartEngine, run shortly after each focus API completion, loads that start, checks the
 * slots and starts IncreaseTimer. showCurrentSwishStatus updates progress and arms the claim
 * button once the swish count reaches the criterion.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.util;
using System;
using UnityEngine.UI;

public class SwishBagManager : BMonoBehaviour, IDashboard
{
  /// <summary>
  /// Both flags are set by hasEmptySlot; swishingEnabled is true while at least one slot is
  /// occupied.
  /// </summary>
  internal bool timerRunning, swishingEnabled;
  const string OccupiedString = "Occupied";
  DateTime swishBagTimerStarted;
  /// <summary>
  /// Seconds elapsed toward filling the next slot, compared against hoursMaxMultiplierInSecond.
  /// </summary>
  double myTimer;

  double hoursMaxMultiplierInSecond;
  
  
  void OnEnable()
  {
    showCurrentSwishStatus();
    Singleton<AllListeners>.Instance.dashboardListener.Add(this);
  }
  SwishBagZone _mZone;
  /// <summary>
  /// claimLocked stops showCurrentSwishStatus from adding a second claim listener while a claim is
  /// pending; the click handler and StartEngine clear it.
  /// </summary>
  bool claimLocked=false;
  public void StartEngine()
  {
    // Stopping every pending Invoke keeps a restart from leaving two repeating IncreaseTimer loops
    // or a queued StartEngine.
    CancelInvoke();
    myTimer = 0;
    claimLocked = false;
    mZone.Timer.SetActive(true);
    mZone.ProgressObj.SetActive(false);
    mZone.BagClaimButton.SetActive(false);
    mZone.MakeGrayScale(false);    
    // claimLocked was just cleared, so old listeners are removed before showCurrentSwishStatus may
    // add one again.
    mZone.BagClaimButton.onClick.RemoveAllListeners();    
    LoadConstantValues();
    // With every slot full, no timer runs and only the status display is refreshed.
    if(!hasEmptySlot())
    {
      showCurrentSwishStatus();
      return;
    }
      
    StartTimer();
    ShowSlotStatus();
    showCurrentSwishStatus();
  }

  void LoadConstantValues()
  {
    string timerStartedDT = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.SwishBagTimerStarted;
    // A stored string longer than ten characters with no space gets a space inserted after its
    // tenth character, splitting the date part from the time part before parsing.
    if(timerStartedDT.Length > 10 && timerStartedDT.IndexOf(' ') < 0)
      timerStartedDT = timerStartedDT.Substring(0, 10)+" "+timerStartedDT.Substring(10);
    try
    {
      swishBagTimerStarted = Convert.ToDateTime(timerStartedDT);
    }
    catch(Exception)
    {
      // If parsing fails, the start is back-dated 1.02 × hoursToStart hours from server time, so
      // the elapsed time already exceeds one fill period. The value then persisted by
      // saveTimeInBackground is the current server time.
      swishBagTimerStarted = Convert.ToDateTime(Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime()).AddHours((Singleton<ItemsDataManager>.Instance.swishBagDataClass.ReturnSwishBagData().hoursToStart)*-1.02f);
      saveTimeInBackground();
    };
    
    SwishBagData data = Singleton<ItemsDataManager>.Instance.swishBagDataClass.ReturnSwishBagData();
    // For example, hoursToStart 4 gives a fill period of 14400 seconds.
    hoursMaxMultiplierInSecond = data.hoursToStart*3600f;//multiply current value by 3600 to convert hour into second

  }
  void StartTimer()
  {
    // After a long absence this can exceed one period, and IncreaseTimer then fills a slot on its
    // first tick.
    myTimer = (Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime() - swishBagTimerStarted).TotalSeconds;
    InvokeRepeating("IncreaseTimer", 0f, 1f); //0 is time to first function call, 1f is time between each function call
  }

  void IncreaseTimer()
  {
    // An elapsed value of exactly zero marks a fresh start, so a notification is scheduled one
    // full period ahead and the start time is saved.
    if(myTimer==0)
    {
      StartSendingPushNotification();//to send push notification if slot is empty
      saveTimeInBackground();
    }
    myTimer++;
    showTimer();
    // Each time a full period has elapsed, one slot is filled and the period is taken off the
    // elapsed time.
    if(myTimer >= hoursMaxMultiplierInSecond)
    {
      OccupySlot(); //set first enpty slot to occupied
      myTimer -= hoursMaxMultiplierInSecond; //if another slot is not occupied then start timer for that slot.
      if(!hasEmptySlot())
      {
        // With all slots full, ticking stops and the elapsed time is zeroed until ResetSlot frees
        // a slot.
        CancelInvoke("IncreaseTimer");
        myTimer = 0; 
      }
      else
      {
        InitializeSlotValue();
        myTimer -= hoursMaxMultiplierInSecond;
      }
      // The clamp keeps the elapsed time from going below zero before it is saved.
      if(myTimer<0) myTimer=0;
      saveTimeInBackground();
    }
  }

  void StartSendingPushNotification()
  {
    // The period is truncated to whole seconds, and a period under one second sends no
    // notification.
    int triggerSeconds = (int)(hoursMaxMultiplierInSecond);
    string message = "Play for Swish Bag now";
    if(triggerSeconds > 0)
      Singleton<LocalPushNotification>.Instance.sendLocalPushNotification(message, triggerSeconds ,400, "SWISH_BAG");
  }

  void saveTimeInBackground()
  {
    // Server time is stored with slashes turned into dashes, and LoadConstantValues parses it back
    // on the next start.
    Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.SwishBagTimerStarted = Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime().ToString().Replace("/", "-");
    Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
  }


  /// <summary>
  /// Besides reporting a free slot, this sets swishingEnabled, timerRunning and the slot UI, and
  /// zeroes swishes when nothing is occupied. With 3 slots and 1 occupied it enables swishing and
  /// returns true; with all 3 occupied it returns false.
  /// </summary>
  bool hasEmptySlot()
  {
    int occupiedslot = 0;
    ProfileData.myStash myStashData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
    for (int iter = 0; iter < myStashData.swishBagSlotStatus.Length; iter++)
      if (myStashData.swishBagSlotStatus[iter] == OccupiedString)
        occupiedslot++;
    if(occupiedslot>=1)
    {
      swishingEnabled = true;
      EnableSlotUI(true);
    }
    else
    {
      swishingEnabled = false;
      EnableSlotUI(false);
      Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Swishes = 0;
    }

    if (occupiedslot >= myStashData.swishBagSlotStatus.Length)
    {
      EnableSlotUI(true);
      timerRunning = false;
      return false;
    }
    timerRunning = true;
    return true;
  }


  /// <summary>
  /// For example, 3 slots with 2 occupied returns 1.
  /// </summary>
  int GetNoOfEmptySlot()
  {
    int occupiedslot = 0;
    ProfileData.myStash myStashData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
    for (int iter = 0; iter < myStashData.swishBagSlotStatus.Length; iter++)
      if (myStashData.swishBagSlotStatus[iter] == OccupiedString)
        occupiedslot++;
    return (myStashData.swishBagSlotStatus.Length - occupiedslot);
  }

  public void OnDashboardDownloadCompleted()
  {
  }

  public void OnFocusAPICompleted()
  {
    CancelInvoke();
    Invoke("StartEngine", 0.2f);
  }

  public void OnTimerUpdation(TimeSpan[] timeSpanArray)
  {
  }

  public void OnDashboardDownloaded_ApplicationFocus()
  {
  }

  /// <summary>
  /// Only the first occupied slot is freed. The timer restarts if it had stopped because every slot
  /// was full.
  /// </summary>
  void ResetSlot()
  {
    for (int iter = 0; iter < Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.swishBagSlotStatus.Length; iter++)
      if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.swishBagSlotStatus[iter] == OccupiedString)
      {
        Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.swishBagSlotStatus[iter] = string.Empty;
        break;
      }
    if (!IsInvoking("IncreaseTimer"))
      InvokeRepeating("IncreaseTimer", 0f, 1f);
    hasEmptySlot();
  }
  
  /// <summary>
  /// Only the first slot not marked Occupied is filled per call.
  /// </summary>
  void OccupySlot()
  {
    for (int iter = 0; iter < Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.swishBagSlotStatus.Length; iter++)
      if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.swishBagSlotStatus[iter] != OccupiedString)
      {
        Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.swishBagSlotStatus[iter] = OccupiedString;
        swishingEnabled = true;
        break;
      }
    EnableSlotUI(true);
  }

  void ShowSlotStatus()
  {
  }

  #region UI
  SwishBagZone mZone
  {
    get
    {
      if (_mZone == null)
      {
        _mZone = GetComponent<SwishBagZone>();
      }
      return _mZone;
    }
  }

  void EnableSlotUI(bool status)
  {
    // The timer shows while no slot is filled and progress shows once one is; progress stays
    // hidden while the claim button is visible.
    mZone.Timer.SetActive(!status);
    mZone.ProgressObj.SetActive(status);
    if (mZone.BagClaimButton.IsActive())
      mZone.ProgressObj.SetActive(false);
    if (status)
    {
      int crntSwishCount = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Swishes;
      int maxSwishCount = Singleton<ItemsDataManager>.Instance.swishBagDataClass.ReturnSwishBagData().criteria;
      // The text caps at the criterion but the fill does not. With 12 swishes and a criterion of
      // 10, the text reads "10/10" and the fill is 1.2, which the Image clamps to full.
      mZone.ProgressText.text = (crntSwishCount <= maxSwishCount ? crntSwishCount : maxSwishCount) + @"/" + maxSwishCount;
      mZone.FG.fillAmount = crntSwishCount /(float)maxSwishCount;
    }
  }

  void showTimer()
  {
    // Remaining seconds are formatted by size. For example, 3725 shows "1H 02M", 125 shows "2M
    // 05S" and 45 shows "45S".
    int ts = (int)(hoursMaxMultiplierInSecond - myTimer);

    int hours = ts / 3600;
    ts = ts % 3600;
    int min = ts / 60;
    ts = ts % 60;
    int sec = ts % 60;
    if (hours > 0)
      mZone.Timer.text = hours.ToString("0") + "H " + min.ToString("00") + "M";
    else if (min > 0)
      mZone.Timer.text = min.ToString() + "M " + sec.ToString("00") + "S";
    else
      mZone.Timer.text = sec.ToString() + "S";
  }

  public void showCurrentSwishStatus()
  {
    if(swishingEnabled)
    {
      int crntSwishCount = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Swishes;
      int maxSwishCount = Singleton<ItemsDataManager>.Instance.swishBagDataClass.ReturnSwishBagData().criteria;
      ProfileData.userGamedata data = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData;

      mZone.ProgressText.text = (crntSwishCount <= maxSwishCount ? crntSwishCount : maxSwishCount) + @"/" + maxSwishCount;
      mZone.FG.fillAmount = crntSwishCount / (float)maxSwishCount;
      // Reaching the criterion arms the claim only once, because claimLocked blocks repeat calls
      // until the bag is claimed.
      if (crntSwishCount >= maxSwishCount && !claimLocked)
      {
        
        claimLocked = true;
        MakeBagReadyToClaim();
        // When exactly one slot is empty, swishing is turned off here, and that decides whether
        // ResetSwishCount later zeroes the swishes or carries them over.
        if(GetNoOfEmptySlot()==1)
          swishingEnabled = false;
        
        mZone.ProgressObj.SetActive(false);
        mZone.ProgressText.text = "0/"+ maxSwishCount;
        mZone.FG.fillAmount = 0;
        mZone.BagClaimButton.SetActive(true);
        mZone.MakeGrayScale(true);
        // The click hides the button, removes this listener, claims the bag, restores colour and
        // unlocks the next claim.
        mZone.BagClaimButton.onClick.AddListener(() =>
        {
          mZone.BagClaimButton.SetActive(false);
          mZone.BagClaimButton.onClick.RemoveAllListeners();
          ClaimBag();
          mZone.MakeGrayScale(false);
          claimLocked=false;
        });        
      }
    }
  }

  void MakeBagReadyToClaim()
  {
  }

  void ClaimBag()
  {
    RewardBagType reward = RewardBagType.SwishBag;
    Singleton<UIManager>.Instance.gameUIManager.shopManager.claimBag(reward.ToString(), -1);
    Singleton<BagManager>.Instance.saveBagInBackend(reward.ToString(), 1);
    // ResetSlot runs hasEmptySlot first, so ResetSwishCount sees swishingEnabled after the slot is
    // freed. For example, freeing the only occupied slot disables swishing and zeroes the count.
    ResetSlot();
    ResetSwishCount();
    showCurrentSwishStatus();
    Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
  }
  void ResetSwishCount()
  {
    if(!swishingEnabled)
    {
      Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Swishes = 0; 
    }
    else
    {
      int swishCount = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Swishes;
      int maxSwishCount = Singleton<ItemsDataManager>.Instance.swishBagDataClass.ReturnSwishBagData().criteria;
      // Swishes beyond the criterion carry over; for example, 13 swishes with a criterion of 10
      // leaves 3.
      Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Swishes = swishCount - maxSwishCount; 
      showCurrentSwishStatus();
    }
  }

  void InitializeSlotValue()
  {
    mZone.ProgressText.text = "0/"+ Singleton<ItemsDataManager>.Instance.swishBagDataClass.ReturnSwishBagData().criteria;
    mZone.FG.fillAmount = 0;
  }
  #endregion
  #region Cheats

  /// <summary>
  /// Adds 5 swishes only while swishing is enabled, then re-evaluates the claim state.
  /// </summary>
  public void MakeDemoSwishes()
  {
    if (swishingEnabled)
    {
      int swishCount = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Swishes;

      Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Swishes = swishCount + 5;
      showCurrentSwishStatus();
    }
  }
  #endregion
}
