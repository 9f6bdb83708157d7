/*
 * UNDEFINED aliases NULL, both 6; JERSEY is the zero default.
 */
namespace com.quavovel.bball.util
{
	public enum GearItemType
	{
		JERSEY,
		SHORTS,	
		SHOES,
		BALLS,
		SOFTCURRENCY,
 		HARDCURRENCY,
		NULL,
		UNDEFINED = NULL
	}
}
