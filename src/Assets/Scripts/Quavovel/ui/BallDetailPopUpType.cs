/*
 * Ball detail popup modes: equipped, upgrade or compare; EQUIPPED is the default.
 */
using UnityEngine;

namespace com.quavovel.bball.ui
{
	public enum BallDetailPopUpType
	{
		EQUIPPED,
		UPGRADE,
		COMPARE
	}
}
