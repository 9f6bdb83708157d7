/*
 * Play contexts; AROUND_THE_WORLD is 0 and THREE_POINTER is 7.
 */
namespace com.quavovel.bball.util
{
	public enum Challenge
	{
		AROUND_THE_WORLD, UI, ONE_ON_ONE, TWO_ON_TWO, PRACTICE, TUTORIAL,PROFILE_CHANGE,THREE_POINTER  
	}
}
