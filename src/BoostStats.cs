/*
 * Serializable boost settings: two integer values and a float duration.
 */
using System;

[Serializable]
public class BoostStats
{
    public int boostStat;
    public int boostFeelPoints;
    public float boostDuration;
}
