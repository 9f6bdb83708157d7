/*
 * Shows each reward bag slot as empty, ready, unlocking, locked or unlocked, from the list
 * BagManager returns. Rendering runs shortly after the component is enabled and again after the
 * focus API completes, through the dashboard listener registered in Start. A bag's unlock end is
 * its parsed unlockStartTimer plus the bag type's unlock hours, compared against the current
 * server time. While any bag is unlocking, every other waiting bag shows as locked.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.listener;
using com.quavovel.util;
using System;
using System.Collections.Generic;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;

public class SlotRewardedBagManager : BManager, IDashboard
{
    [SerializeField]
    public Transform[] slots;
    /// <summary>
    /// Expected to hold at least as many entries as there are slot transforms, since slots are
    /// indexed into it.
    /// </summary>
    IList<SlotRewardedBagInfo> data;

    private void OnEnable()
    {
        // Delayed briefly rather than run inside OnEnable.
        Invoke("ShowRewardedSlots", 0.01f);
    }

    private void Start()
    {
        // Registers for dashboard callbacks; only OnFocusAPICompleted acts on them.
        Singleton<AllListeners>.Instance.dashboardListener.Add(this);
    }

    public void OnDashboardDownloadCompleted()
    {

    }

    public void OnDashboardDownloaded_ApplicationFocus()
    {

    }

    public void OnTimerUpdation(TimeSpan[] timeSpanArray)
    {

    }

    public void OnFocusAPICompleted()
    {
        Debug.Log("OnFocusAPI called from SlotBag");
        Invoke("ShowRewardedSlots", 0.2f);
    }

    public void ShowRewardedSlots()
    {
        data = new List<SlotRewardedBagInfo>();
        // isAnySlotInProgress reads this field, so it must be set first.
        data = Singleton<BagManager>.Instance.StartShowingSlots();

        bool isAnySlotIsInProgress = isAnySlotInProgress();

        for (int i = 0; i < slots.Length; i++)
        {
            // Empty slots get index -1 and no data.
            if (data[i].rewardBagType != RewardBagType.None)
            {
                bool slotStateIsReady = isSlotReadyForClaim(data[i]);
                bool slotInProgress = isThisSlotInProgress(data[i]);

                SlotZone slotzone = slots[i].GetComponent<SlotZone>();
                // Ready is tested first, so a bag whose end equals the server time exactly shows
                // ready even though the in-progress test would also pass. For example, start 10:00
                // plus 3 hours ends 13:00, and at 12:00 the bag shows as unlocking.
                if (slotStateIsReady)
                {
                    slotzone.setData(SlotStatus.READY, i, data[i]);
                }
                else if (slotInProgress)
                {
                    slots[i].GetComponent<SlotZone>().setData(SlotStatus.CLAIMED, i, data[i]);
                }
                else if (isAnySlotIsInProgress)
                {
                    slots[i].GetComponent<SlotZone>().setData(SlotStatus.LOCKED, i, data[i]);
                }
                else
                {
                    slots[i].GetComponent<SlotZone>().setData(SlotStatus.UNLOCKED, i, data[i]);
                }
            }
            else
            {
                slots[i].GetComponent<SlotZone>().setData(SlotStatus.EMPTY, -1, null);
            }
        }
    }

    /// <summary>
    /// A null or empty start time means unlocking never began.
    /// </summary>
    private bool isSlotReadyForClaim(SlotRewardedBagInfo i)
    {
        bool srReady = false;
        DateTime cur_server_time, unlockEndTime = default(DateTime);



        if (i.unlockStartTimer == null || i.unlockStartTimer == string.Empty)
        {
            srReady = false;
        }
        else
        {
            DateTime.TryParse(i.unlockStartTimer, out unlockEndTime);
            cur_server_time = Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime();

            float unlockingTimeHr = Singleton<BagManager>.Instance.UnlockTimeHour(i.rewardBagType);
            // The unlock length depends on the bag type.
            unlockEndTime = unlockEndTime.AddHours(unlockingTimeHr);

            if (unlockEndTime <= cur_server_time)
            {
                srReady = true;
            }
        }

        return srReady;
    }

    /// <summary>
    /// Same end-time calculation as the ready check, but true while the end is still now or later.
    /// </summary>
    private bool isThisSlotInProgress(SlotRewardedBagInfo i)
    {
        bool srProgress = false;
        DateTime cur_server_time, unlockEndTime = default(DateTime);

        if (i.unlockStartTimer == null || i.unlockStartTimer == string.Empty)
        {
            srProgress = false;
        }
        else
        {
            Debug.LogError("***** " + i.unlockStartTimer + "  " + unlockEndTime);
            DateTime.TryParse(i.unlockStartTimer, out unlockEndTime);
            cur_server_time = Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime();

            float unlockingTimeHr = Singleton<BagManager>.Instance.UnlockTimeHour(i.rewardBagType);
            unlockEndTime = unlockEndTime.AddHours(unlockingTimeHr);

            if (unlockEndTime >= cur_server_time)
            {
                srProgress = true;
            }
        }

        return srProgress;
    }

    /// <summary>
    /// Stops at the first bag still unlocking; only null start times are skipped, and an empty
    /// string fails to parse and counts as long finished.
    /// </summary>
    private bool isAnySlotInProgress()
    {
        bool srProgress = false;
        DateTime cur_server_time, unlockEndTime = default(DateTime);

        if (data == null)
        {
            srProgress = false;
            return false;
        }
        foreach (SlotRewardedBagInfo i in data)
        {
            if (i.unlockStartTimer == null)
            {
                srProgress = false;
            }
            else
            {
                // A failed parse leaves the minimum date, so the bag is treated as not in
                // progress.
                DateTime.TryParse(i.unlockStartTimer, out unlockEndTime);
                cur_server_time = Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime();

                float unlockingTimeHr = Singleton<BagManager>.Instance.UnlockTimeHour(i.rewardBagType);
                unlockEndTime = unlockEndTime.AddHours(unlockingTimeHr);

                if (unlockEndTime >= cur_server_time)
                {
                    srProgress = true;
                    break;
                }
            }
        }

        return srProgress;
    }
}
