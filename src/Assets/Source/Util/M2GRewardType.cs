/*
 * REWARDBAGS aliases BAGS at 0; the semicolon after the enum is legal.
 */
namespace com.quavovel.bball.util {
	public enum M2GRewardType {
		BAGS,
		SOFTCURRENCY,
		HARDCURRENCY,
		NONE,
		REWARDBAGS = BAGS }
	;
}
