/*
 * Card rarity, COMMON to EPIC, plus UNDEFINED at value 3.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum CardType
	{
        COMMON, RARE,EPIC,UNDEFINED
	}
}
