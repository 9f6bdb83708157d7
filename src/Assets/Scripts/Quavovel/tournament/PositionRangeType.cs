namespace com.quavovel.bball.tournament
{
	// Another name of a positionRangeType member.
	public static class PositionRangeType
	{
		public const positionRangeType PERCENT = positionRangeType.percentage;
	}
}
