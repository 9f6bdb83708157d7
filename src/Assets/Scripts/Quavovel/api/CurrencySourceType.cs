namespace com.quavovel.bball.api
{
	// Where currency came from, as reported to the currency tracking API.
	public enum CurrencySourceType
	{
		NULL,
		IN_APP,
		DAILYBONUS,
		VIDEO_AD,
		CREDBOOST,
		BAGS,
		ACHIEVEMENTS,
		GAME_END_REWARD,
		ARENA_SELECTION_REWARD,
		TOURNAMENT_REWARD,
		M2G_REWARD,
		M2G_LEADERBOARD_REWARD,
		FB_GIFT,
		PROMOTIONS,
		CRED_MADNESS_PROMO,
		FTUE_LEVELUPCREDS
	}
}
