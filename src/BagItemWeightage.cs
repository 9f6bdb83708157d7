/*
 * Serializable bag-content weights: a 0–100 percentage, weighted ball card types, and weighted
 * gear card types, each listing its gears with a minimum arena level.
 */
using UnityEngine;
using System;
using com.quavovel.bball.util;

[Serializable]
public class BagItemWeightage{
    /// <summary>
    /// Range only limits the inspector slider; values that come from code or loaded data are not
    /// clamped.
    /// </summary>
    [Range(0,100)]
    public int gcCardFillPercentage;
    public weightageInfo[] ballWeightage;
    public weightageInfoForGear[] gearWeightage;

    [Serializable]
    public class weightageInfo
    {
        public int weightage;
        public CardType type;
    }
    [Serializable]
    public class weightageInfoForGear
    {
        public CardType gearType;
        public int weightage;
        public gearInfo[] totalGears;
    }
    [Serializable]
    public class gearInfo
    {
        public string gearName;
        public string gearId;
        public int minArenaLevel;
        public com.quavovel.bball.util.GearType type;
    }
}
