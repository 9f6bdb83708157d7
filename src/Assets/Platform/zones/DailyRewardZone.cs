/*
 * Holds an Inspector-filled array of locker objects and nothing else.
 */
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.zone
{
    public class DailyRewardZone : BMonoBehaviour
    {
        public GameObject[] Lockers;
    }
}
