using UnityEngine;

/// <summary>
/// Bag reward info for a ball card.
/// </summary>

public class BallRewardInfo : BagRewardsInfo
{
    #region DEFINE_NEW_VALUE
    /// <summary>
    /// Separate from the base class's BallType_No, so each must be set on its own.
    /// </summary>
    private int ballType = 0;
    #endregion DEFINE_NEW_VALUE

    #region ACCESS_PROPERTY
    public int BallType
    {
        get { return ballType; }
        set { ballType = value; }
    }
    #endregion ACCESS_PROPERTY
}
