/*
 * Bag aliases BAG at 0; PACK is 1 and OTHERS 2.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum BagPackType
	{
        BAG, PACK, OTHERS,
        Bag = BAG
	}
}
