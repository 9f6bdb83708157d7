/*
 * POINTS is 0, DIAMONDS 1, then BOOST 2 and NONE 3 by default numbering.
 */
namespace com.quavovel.bball.util
{
	public enum BackBoardBonusType
	{
		POINTS = 0,
		DIAMONDS = 1,
		BOOST,
		NONE
	}
}
