namespace com.quavovel.bball.tournament
{
	// Another name of a positionRangeType member.
	public static class RangeType
	{
		public const positionRangeType CUMULATIVEPERCENTILE = positionRangeType.percentage;
	}
}
