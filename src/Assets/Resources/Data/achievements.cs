/*
 * Serializable achievement data: name and text, a panel identity, and partitions pairing a
 * criteria value with a reward.
 */
using UnityEngine;
using com.quavovel.bball.util;

namespace com.quavovel.bball.data
{
	[System.Serializable]
	public struct Achievements 
	{
		public string Name;
		public string Description;

		public Identity AchievementPanelIdentity;

		[System.Serializable]
		public struct Identity{
			public string Name;
			/// <summary>
			/// Multiline gives this field a multi-line text box in the Unity inspector.
			/// </summary>
			[Multiline]
			public string Description;
		}

		public AchievementPartitions[] achievementPartitions;

		[System.Serializable]
		public struct AchievementPartitions
		{
			public int criteria;                  
			public RewardBagType rewardBag;
			public  ShopItemType itemType;
			public int amount;
		}
	}
}
