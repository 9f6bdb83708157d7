/*
 * Card lock and found states; LOCKED is the zero default.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum CardState
	{
		LOCKED,
		UNLOCKED_CARD_NOTFOUND,
		UNLOCKED_BUT_NOT_TAPPED,
		UNLOCKED_CARD_FOUND,
		EMBIGIOUS_CARD
	}
}
