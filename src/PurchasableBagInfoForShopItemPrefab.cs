/*
 * MonoBehaviour holding a purchasable bag's price and a list of prize ranges. Each range names a
 * reward type, gives Min/Max bounds for its value and its ball power, and carries a bool set flag.
 */
using UnityEngine;
using System;
using com.quavovel.bball.util;
using com.quavovel.bball.data;

namespace com.quavovel.bball.data
{
	[Serializable]
	public class purchasableBagInfoForShop:MonoBehaviour
	{
	    public Prizes_Range[] prizes_Range;
	    public PriceInfo priceInfo;

	    [Serializable] 
		public struct Prizes_Range {//Min Cred, gearProbability, ballPowerGranted
	        public RewardTypeForBag rewardType;
            public Ranges value;
            public Ranges ballPower;
	        public bool set;
	    }
	    [Serializable]
	    public struct Ranges
	    {
	        public int Max;
	        public int Min;
	    }
	}
}
