/*
 * Pairs a shop item type and a name with the entries sold under it. The type and entries are
 * read-only and come from serialized data.
 */
using UnityEngine;
using System;

using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.util;

namespace com.quavovel.bball.data {
[Serializable]
public class ShopCategory {
	public string name;
	[SerializeField] private ShopItemType type;
	[SerializeField] private ShopCategoryData[] shopCatData;

	public ShopItemType Type {
		get{ return type;}
	}

	public ShopCategoryData[] ShopCatData {
		get{ return shopCatData;}
	}
}
}
