/*
 * Platforms for AB: iOS at 0, Android at 1.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum platformsForAB
	{
		iOS,
		Android
	}
}
