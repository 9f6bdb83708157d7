/*
 * Coach moods: ANGRY is 0, HAPPY is 1.
 */
namespace com.quavovel.bball.util
{
	public enum CoachMoods
	{
		ANGRY, HAPPY
	}
}
