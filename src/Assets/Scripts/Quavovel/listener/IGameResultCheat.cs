/*
 * Lets a caller force the current game to a win or a loss.
 */
namespace com.quavovel.bball.listener
{
	public interface IGameResultCheat
	{
		void winGameByCheat ();

		void loseGameByCheat ();
	}
}
