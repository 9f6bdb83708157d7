using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum PlayWindowState
	{
		CAN_START,
		CANNOT_START,
		IN_PROG,
		OVER
	}
}
