/*
 * Special card kinds; none is the zero default and Epic_Wild the only other.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum SpecialCard
	{
		none,Epic_Wild
	}
}
