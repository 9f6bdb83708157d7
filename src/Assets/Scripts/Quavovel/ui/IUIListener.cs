namespace com.quavovel.bball.ui
{
	// Marks the listeners of UI screens.
	public interface IUIListener
	{
	}
}
