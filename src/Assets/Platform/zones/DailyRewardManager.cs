using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.zone;

namespace com.quavovel.bball.manager
{
    /*
     * The daily lockers of the stash: which locker is the next one to open.
     * The index is kept in PlayerPrefs (PrefsConsts.LAST_DAILY_REWARD_LOCKER_OPENED) and goes round the lockers.
     */
    public class DailyRewardManager : BMonoBehaviour
    {
        public int getActiveLockerIndex()
        {
            return PlayerPrefs.GetInt(PrefsConsts.LAST_DAILY_REWARD_LOCKER_OPENED, 0) % lockerCount();
        }

        // Opens the active locker: returns the number of the opened locker (index + 1), the next one becomes active.
        public int incrementActiveLockerIndex()
        {
            int opened = getActiveLockerIndex() + 1;
            PlayerPrefs.SetInt(PrefsConsts.LAST_DAILY_REWARD_LOCKER_OPENED, opened % lockerCount());
            return opened;
        }

        int lockerCount()
        {
            DailyRewardZone zone = GetComponent<DailyRewardZone>();
            if (zone != null && zone.Lockers != null && zone.Lockers.Length > 0)
            {
                return Mathf.Min(zone.Lockers.Length, HashId.openLocker.Length);
            }
            return HashId.openLocker.Length;
        }
    }
}
