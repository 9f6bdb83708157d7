using System;
using UnityEngine;
using com.quavovel.bball.util;

/// <summary>
/// This class defines the persistant data structure for the ingame content.
/// </summary>

[Serializable]
public class InGameBagRewards
{
    public string myName;
    public BagTier[] bagTier;
    public RewardBagType rewardBagType;
    public RarityPredictionInfoInBag rarityPrediction;
    /// <summary>
    /// Hours as a float, so 0.5 means thirty minutes and 24 a day.
    /// </summary>
    public float UnlockTime_Hour;
	public int EarlyOpenCost;
}
