using com.quavovel.util;

namespace com.quavovel.bball.api
{
	// Marks the manager that talks to the game server.
	public interface IAPIManager : IManager
	{
	}
}
