/*
 * Gear-specific bag reward that extends BagRewardsInfo with an id, an item type, a gear type, a
 * rarity, and progress through a gear set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.bball.util;

public class GearRewardInfo : BagRewardsInfo
{
    private string id = string.Empty;
    private GearItemType gearItemType = GearItemType.UNDEFINED;
    private GearType gearType;
    private CardType gearRarityType = CardType.UNDEFINED;
    public int itemsCollectedInThisSet;
    /// <summary>
    /// Starts null, so a list must be assigned before anything is added to it.
    /// </summary>
    public List<GearItemType> collectedGearItemType;
    /// <summary>
    /// Separate from the field behind the Type property, and myName is separate from the inherited
    /// Name; each pair has to be set on its own.
    /// </summary>
    public GearItemType thisGearItemType = GearItemType.UNDEFINED;
	public string myName;
    public string Id
    {
        get { return id; }
        set { id = value; }
    }

    public GearItemType Type
    {
        get { return gearItemType; }
        set { gearItemType = value; }
    }

    public GearType GearType
    {
        get { return gearType; }
        set { gearType = value; }
    }

    public CardType GearRarityType
    {
        get { return gearRarityType; }
        set { gearRarityType = value; }
    }
}
