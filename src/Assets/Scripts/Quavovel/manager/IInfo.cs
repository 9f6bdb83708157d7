namespace com.quavovel.util
{
	// Marks the view-model (*Info) classes a manager's updateInfo is given.
	public interface IInfo
	{
	}
}
