/*
 * Declares the serializable settings of the ThreePC mode: match fees, free retries, unlock level,
 * play window, per-round data and rewards, and happy-hour times with notification IDs. All of
 * these are plain public fields with no logic.
 */
using com.quavovel.bball.util;
using CWB.Core;
using System;
using UnityEngine;

namespace com.quavovel.bball.api
{
    [Serializable]
    public class ThreePCParameters
    {
        public data.PriceInfo HHFirstMatchFee;
        public data.PriceInfo normalMatchFee;
        public int freeRetries;
        public int unlockLevel;
        public double playWindowInSecs;

        public ThreePCRoundReward[] midRoundWinRewards;
        public ThreePCRoundData[] roundsData;
        public ThreePCRewardsParams rewardParams;

        public string[] happyHourStartTimes;
        public string[] happyHourEndTimes;
        public NotificationIDs[] hhNotificationIds;
    }
}

[Serializable]
public class ThreePCRoundReward
{
    public RewardBagType bagType;
    public float discountPercentage;
}
