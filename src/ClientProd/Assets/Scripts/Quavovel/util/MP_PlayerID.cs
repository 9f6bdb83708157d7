/*
 * Player1, PLAYER1 and PLAYER_1 all alias P1 at 0; P2 is 1.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum MP_PlayerID
	{
		P1, P2,
		Player1 = P1, PLAYER1 = P1, PLAYER_1 = P1
	}
}
