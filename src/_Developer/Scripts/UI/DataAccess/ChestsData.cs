/*
 * Holds an ordered array of reward bag types and no logic.
 */
using com.quavovel.bball.util;
using UnityEngine;

public class BagCycleData
{
    public RewardBagType[] rewardBagType;
}
