namespace com.quavovel.bball.listener
{
	// Base of the listeners of on-screen message events (coach, home screen, tutorial).
	public interface UIMsgEventListener
	{
	}
}
