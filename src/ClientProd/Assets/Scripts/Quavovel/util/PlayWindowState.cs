/*
 * NOT_STARTED and NEW_GAME alias CAN_START, so all three are 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum PlayWindowState
	{
		CAN_START,
		CANNOT_START,
		IN_PROG,
		OVER,
		NOT_STARTED = CAN_START, NEW_GAME = CAN_START
	}
}
