/*
 * Tournament prize entries: each Prize spans minRange to maxRange, tagged by PositionRangeType as
 * percentage or position, and names its reward bag, item and amounts.
 */
using UnityEngine;
using com.quavovel.bball.util;

namespace com.quavovel.bball.tournament
{
	[System.Serializable]
	public struct Prize
	{
		public string _Name;
		public int minRange;
		public int maxRange;
		public positionRangeType PositionRangeType;
		public RewardBagType winBag;
		public ShopItemType prizeItem;
		public int currencyCount;
		public string bagName;
		public int bagCount;
		public float rewardPercentage;

		public ArenaInclusion arenaInclusion;

		[System.Serializable]
		public struct ArenaInclusion
		{
			public bool include;
			public int arena;
		}
	}

	public enum positionRangeType
	{
		percentage,
		position
	}

	/// <summary>
	/// RankInLeaderboard starts at 10, so NONE, UP and DOWN are 10, 11 and 12, and the zero default
	/// matches none of them.
	/// </summary>
	internal enum RankInLeaderboard
	{
		NONE = 10,
		UP = 11,
		DOWN = 12
	}
}
