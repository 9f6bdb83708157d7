/*
 * Bot win chance categories; SURE_WIN is the zero default.
 */
namespace com.quavovel.bball.util
{
	public enum BotWinChance
	{
		SURE_WIN, SURE_LOSE, TENTATIVE
	}
}
