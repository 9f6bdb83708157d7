/*
 * Serializable league rank thresholds for promotion and demotion.
 */
namespace com.quavovel.bball.tournament
{
	[System.Serializable]
	public struct LeagueLimits
	{
		public int minPromotionRank;
		public int minDemotionRank;
	}
}
