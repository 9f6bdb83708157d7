/*
 * Flick aliases Gesture, so both are 1; Swipe is 0.
 */
namespace com.quavovel.bball.util
{
	
	public enum ShootMode
	{
		Swipe,
		Gesture,
		Flick = Gesture
	}
}
