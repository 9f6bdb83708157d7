/*
 * Sync categories, plus serializable ThreePC reward percentage settings and round data.
 */
namespace com.quavovel.bball.api{
	public enum Sync_Type {
		/// <summary>
		/// The trailing comma after Promotions is allowed in C# and adds no member.
		/// </summary>
		UserStats, UserGameData, Achievement,UserStash,Promotions,
	}

	[System.Serializable]
	public struct ThreePCRewardsParams
	{
		public int prizePoolPercentage;
		public int credPercentage;
		public int epicCardPercentage;
		public int rareCardPercentage;
		public int commonCardPercentage;
	}

	[System.Serializable]
	public struct ThreePCRoundData
	{
		public string roundName;
	}
}
