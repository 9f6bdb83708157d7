/*
 * PLAYER aliases USER, so both are 0; RIVAL is 1.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum PlayerType
	{
		USER, RIVAL,
		PLAYER = USER
	}
}
