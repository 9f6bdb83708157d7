/*
 * Shot kinds; none is the zero default, then bank, rim and flawless.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum ShotType
	{
		none,  BankShot,RimShot,FlawlessShot
	}
}
