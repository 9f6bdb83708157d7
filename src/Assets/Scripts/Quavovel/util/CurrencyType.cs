/*
 * Currency kinds: soft, hard, real money, or none at value 3.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum CurrencyType
	{
		SOFT, HARD,REAL_MONEY,NONE
	}
}
