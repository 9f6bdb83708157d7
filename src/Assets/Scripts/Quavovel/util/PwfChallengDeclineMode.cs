/*
 * Pwf challenge decline modes: AUTO, MANUAL or NONE.
 */
namespace com.quavovel.bball.util
{
	public enum PwfChallengeDeclineMode
	{
		AUTO, MANUAL, NONE
	}
}
