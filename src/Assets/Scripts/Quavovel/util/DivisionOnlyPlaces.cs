/*
 * SHOW_LEAGUE_OVERVIEW aliases GAME_END, so both equal 0.
 */
namespace com.quavovel.bball.util
{
	public enum DivisionOnlyPlaces
	{
        GAME_END
       ,LEAGUE_COMPLETED
       ,SHOW_LEAGUE_OVERVIEW = GAME_END
	}
}
