/*
 * Purchase categories: UNIV, packs, hard currency or soft currency.
 */
using UnityEngine;

namespace com.quavovel.bball.api
{
	public enum PurchaseType
	{
		UNIV,
		PACKS,
		HARD_CURRENCY,
		SOFT_CURRENCY
	}
}
