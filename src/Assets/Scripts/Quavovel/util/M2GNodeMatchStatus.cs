/*
 * M2G node states: locked, unlocked or played; LOCKED is default.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum M2GNodeMatchStatus
	{
		LOCKED,UNLOCKED,PLAYED
	}
}
