using System;
using System.Globalization;
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.zone;
using com.quavovel.bball.api;
using com.quavovel.bball.util;

namespace com.quavovel.bball.manager
{
    /*
     * The daily lockers of the stash: which locker is the next one to open, and when it opens for free.
     * The index is kept in PlayerPrefs (PrefsConsts.LAST_DAILY_REWARD_LOCKER_OPENED) and goes round the lockers; a locker
     * opens for free on a day after the last one opened (PrefsConsts.DAILY_REWARD_LOCKER_OPENED_DAY, the server's date).
     * Before its day a tap on it offers to open it early for diamonds (OpenLockerEarlyManager).
     */
    public class DailyRewardManager : BMonoBehaviour
    {
        // the open-early popup
        public GameObject openLockerEarlyPopUp;

        DailyRewardZone _mZone;
        public DailyRewardZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<DailyRewardZone>();
                }
                return _mZone;
            }
        }

        void Start()
        {
            for (int i = 0; i < mZone.Lockers.Length; i++)
            {
                // Each listener gets its own copy of the index; capturing i itself would hand
                // every locker the value the loop ends with.
                int locker = i;
                mZone.Lockers[i].GetComponent<Receive3DTouch>().touchEvent.AddListener(() => onLockerTouched(locker));
            }
        }

        // After the log-in (GameManager.onAutoLoginDone, the server's time known): the day's locker, if it has come, is
        // announced (the new-locker popup).
        public void startEngine()
        {
            if (isActiveLockerAvailable())
            {
                Singleton<UIManager>.Instance.gameUIManager.showNewLockerAvailable();
            }
        }

        // A tap on the next locker: on its day it opens in the stash, before it the open-early popup shows.
        void onLockerTouched(int index)
        {
            // Only the next locker reacts; taps on the others do nothing.
            if (index != getActiveLockerIndex())
            {
                return;
            }
            if (isActiveLockerAvailable())
            {
                Singleton<UIManager>.Instance.stashManager.openMiniGame();
                return;
            }
            Transform popUp = (Instantiate(openLockerEarlyPopUp) as GameObject).transform;
            popUp.SetParentReset(Singleton<UIManager>.Instance.gameUIManager.mZone.gamePanel);
        }

        public int getActiveLockerIndex()
        {
            // The modulo keeps a stored index in range when the locker count has shrunk; with no
            // key stored, locker 0 is active.
            return PlayerPrefs.GetInt(PrefsConsts.LAST_DAILY_REWARD_LOCKER_OPENED, 0) % lockerCount();
        }

        // The locker opened last, whose bag the bag claim popup offers.
        public int getOpenedLockerIndex()
        {
            // Adding the count first keeps the sum non-negative: with 5 lockers and locker 0
            // active, this gives 4.
            return (getActiveLockerIndex() + lockerCount() - 1) % lockerCount();
        }

        // Opens the active locker: returns the number of the opened locker (index + 1), the next one becomes active
        // (free from the next day) and the opened locker's bag is offered (the bag claim popup).
        public int incrementActiveLockerIndex()
        {
            int opened = getActiveLockerIndex() + 1;
            // With 5 lockers and locker 4 active, 5 is returned and 0 is stored.
            PlayerPrefs.SetInt(PrefsConsts.LAST_DAILY_REWARD_LOCKER_OPENED, opened % lockerCount());
            PlayerPrefs.SetString(PrefsConsts.DAILY_REWARD_LOCKER_OPENED_DAY, today());
            GameManager.Instance.bagType = BagType.D.ToString(); // the claim names the locker's bag (a level-up names its own)
            Singleton<EnvironmentManager>.Instance.mZone.stash3D.enableBagClaimPopUp();
            return opened;
        }

        // The active locker's day has come (on the first launch the day starts: its locker opens the next day).
        bool isActiveLockerAvailable()
        {
            if (!PlayerPrefs.HasKey(PrefsConsts.DAILY_REWARD_LOCKER_OPENED_DAY))
            {
                PlayerPrefs.SetString(PrefsConsts.DAILY_REWARD_LOCKER_OPENED_DAY, today());
            }
            // Both sides are fixed-width year-month-day text, so ordinal order is date order; only
            // a strictly later day counts.
            return string.CompareOrdinal(today(), PlayerPrefs.GetString(PrefsConsts.DAILY_REWARD_LOCKER_OPENED_DAY)) > 0;
        }

        static string today()
        {
            return Convert.ToDateTime(Singleton<DashboardManager>.Instance.dashboardInfo.ServerTime).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        int lockerCount()
        {
            // Callers take the stored index modulo this count, so it has to stay above zero.
            if (mZone != null && mZone.Lockers != null && mZone.Lockers.Length > 0)
            {
                return Mathf.Min(mZone.Lockers.Length, HashId.openLocker.Length);
            }
            return HashId.openLocker.Length;
        }
    }
}
