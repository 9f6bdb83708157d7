/*
 * Shot results: normal, success, or a miss short, long, left or right.
 */
namespace com.quavovel.bball.util
{
	public enum ShotOutcome
	{
		NORMAL, SUCCESS,MISS_SHORT,MISS_LONG,MISS_LEFT,MISS_RIGHT
	}
}
