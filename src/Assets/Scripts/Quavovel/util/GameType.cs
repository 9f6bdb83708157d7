/*
 * Match kinds: single player, multiplayer, bot, or NONE at 3.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum GameType
	{
		SINGLE_PLAYER,
		MULTIPLAYER,
		BOT,
		NONE
	}
}
