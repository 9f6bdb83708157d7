/*
 * Cred is 1 and Diamond 2; no member equals the default 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum ToggleTop
	{
		Cred=1, Diamond=2
	}
}
