namespace com.quavovel.bball.util
{
	/**
	 * Starting For First Time: NOT_STARTED_YET
	 * Before Starting Round 1 :WAITING_NXT_ROUND
	 * Round2: ROUND_INPROG
	 * Before Starting Round 3   :WAITING_NXT_ROUND
	 * Round 3   :ROUND_IN_PROG
	 * Event Over :EVENT_OVER
	 * 
	 * Lost At Any Round: EVENT_OVER
	 */
	public enum ThreePCEventMode
	{
		/// <summary>
		/// NOT_STARTED_YET is 0, so an unset mode means not started.
		/// </summary>
		NOT_STARTED_YET,
		ROUND_INPROG,
		WAITING_NXT_ROUND,
		EVENT_OVER,
		LEVEL_NOT_CLEARED
	}

}
