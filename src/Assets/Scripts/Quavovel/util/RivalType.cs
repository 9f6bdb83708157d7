/*
 * The kinds of rival a match can have: BOT or REAL.
 */
namespace com.quavovel.bball.util
{
	public enum RivalType
	{
		BOT,
		REAL
	}
}
