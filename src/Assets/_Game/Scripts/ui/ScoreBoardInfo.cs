/*
 * Holds one match's scoreboard counters, score, streaks and boost state as public fields with no
 * logic of its own, behind the IInfo interface.
 */
using com.quavovel.util;

namespace com.quavovel.bball.ui {
	public class ScoreBoardInfo : IInfo
	{

		public int successfulShots;
		public int missedShots;
		public int successfulBlocks;
		public int unSuccessfulBlocks;
		public int shotsTaken;
		public int swishes;
		public int bankshots;
		public int rimShots;
		public int currentStreak ;
		public int maxStreak;
		public int boostTapCount;
		public int score;
		public int boostPoint;
		public bool isDualBoostOn;
		public int shotCount;

	

	}
}
