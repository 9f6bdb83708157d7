/*
 * Arena picker callbacks by index, plus arena change start and loading completion.
 */
namespace com.quavovel.bball.listener
{
	public interface IArena
	{
		void onMoveLeft (int index);

		void onMoveRight (int index);

		void onArenaSelected (int index);

		void onChangedArenaLoadingCompleted ();

		void onArenaChangedStarted ();
	}
}
