using com.quavovel.bball.util;

namespace com.quavovel.util
{
	public interface IAchievementController
	{
		void handleEconomicalAchievements (InGameAchievements achievementType, int intToPass = 0);

		void handleGameEndAchievements (InGameAchievements achievementType = InGameAchievements.BeatOpponents);

		void handleTournamentAchievements (InGameAchievements achievementType);
	}
}
