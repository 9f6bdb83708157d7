/*
 * Shop item categories; None sits at 4, before SPECIAL_BAGS at 5.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum ShopItemType
	{
		PACKS,BAGS,CREDS,DIAMONDS,None,SPECIAL_BAGS
	}
}
