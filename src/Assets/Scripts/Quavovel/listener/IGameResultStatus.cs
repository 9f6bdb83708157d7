/*
 * Game result callbacks; win and lose get both scoreboards, while the draw handler returns a bool
 * to its caller.
 */
using com.quavovel.bball.ui;

namespace com.quavovel.bball.listener
{
	public interface IGameResultStatus
	{
		void OnUserWin (ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard);

		void OnUserLoose (ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard);

		bool OnUserDraw ();
	}
}
