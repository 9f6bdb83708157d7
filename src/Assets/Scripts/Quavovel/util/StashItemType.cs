/*
 * Powers of two from 1 to 8; no member equals the default 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum StashItemType
	{
		PLAYER = 1,
		BALL = 2,
		GEAR = 4,
		NULL = 8
	}
}
