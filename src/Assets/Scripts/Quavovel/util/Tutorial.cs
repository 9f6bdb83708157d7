/*
 * Tutorial setting: enabled, disabled or generic; ENABLED is default zero.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum Tutorial
	{
		ENABLED, DISABLED, GENERIC
	}
}
