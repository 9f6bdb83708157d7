/*
 * Achievement hooks for shots, economy, game end and tournaments. CurrencyManager.subtractCurrency
 * calls handleEconomicalAchievements with SpendCred or SpendDiamond and the amount spent.
 */
using com.quavovel.bball.util;

namespace com.quavovel.util
{
	public interface IAchievementController
	{
		void handleInGameAchievements (ShotType shotType, int currentStreak, GameMode gameMode, int Score = 0);

		void handleEconomicalAchievements (InGameAchievements achievementType, int intToPass = 0);

		void handleGameEndAchievements (InGameAchievements achievementType = InGameAchievements.BeatOpponents);

		void handleTournamentAchievements (InGameAchievements achievementType);
	}
}
