/*
 * Game lifecycle callbacks for start, end and quit.
 */
namespace com.quavovel.bball.listener
{
	public interface IGameStatus
	{
		void OnGameStart ();

		void OnGameEnd ();

		void OnGameQuit ();
	}
}
