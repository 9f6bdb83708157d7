/*
 * Serializable record of a rewarded bag: its type, the arena it was received on, and its unlock
 * start time as text.
 */
using UnityEngine;
using System;
using com.quavovel.bball.data;
using com.quavovel.bball.util;

[Serializable]
public class SlotRewardedBagInfo {
    public RewardBagType rewardBagType;
    public int receivedOnArena;
    public string unlockStartTimer;
}
