/*
 * Serializable data for buyable bag packs, each with a price and bag type, and for bag tiers, each
 * holding a chance value and a reward list.
 */
using System;
using com.quavovel.bball.util;

namespace com.quavovel.bball.data
{
    [Serializable]
    public class BagPack
    {
        public string name;
        public string id;
        public PriceInfo priceInfo;
        public RewardBagType rewardBagType;
    }
}

[Serializable]
public class BagTier
{
    public string name;
    public int chance;
    public Reward[] reward;
}
