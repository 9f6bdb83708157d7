using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum MP_PlayerID
	{
		P1, P2
	}
}
