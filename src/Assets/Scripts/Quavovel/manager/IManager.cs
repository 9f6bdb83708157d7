namespace com.quavovel.util
{
	// Marks the game's managers.
	public interface IManager
	{
	}
}
