/*
 * Slot states numbered 0 to 4, with EMPTY as the zero default.
 */
namespace com.quavovel.bball.util
{
	public enum SlotStatus
	{
		EMPTY,READY,CLAIMED,LOCKED,UNLOCKED
	}
}
