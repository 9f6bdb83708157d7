/*
 * Serializable match-result tuning referenced by BotData: integer factor arrays, float win/loss
 * thresholds split by real or bot opponents, and tentative match counts against each.
 */
using System;

[Serializable]
public class UserResultFactor
{
    public int[] UserWinFactor;
    public int[] UserLooseFactor;
    public int[] BalanceFactor;
    public int[] FlowFactor;
}

[Serializable]
public class UserResultThreshold
{
    public float lossThresholdWithReal;
    public float winThresholdWithReal;
    public float lossThresholdWithBot;
    public float lossHighThresholdWithBot;
    public float winThresholdWithBot;
}

[Serializable]
public class UserTentativeMatchInfo
{
    public int MatchCountAgainstReal;
    public int MatchCountAgainstBot;
}
