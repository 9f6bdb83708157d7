/*
 * Receives formatted timer text with a low-time flag, and a timer-finished notice.
 */
using com.quavovel.util;

namespace com.quavovel.bball.listener
{
	public interface IGamePlayTimerController
	{
		void OnUpdateTimer (string timeToDisplay, bool lowTimeAlert);

        void OnTimerFinished();
    }
}
