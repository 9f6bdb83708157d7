/*
 * Serializable wrapper around FbGiftData, which pairs a quantity with a currency type.
 */
using UnityEngine;
using System;
using com.quavovel.bball.util;

[Serializable]
public class FbFriendsData {
    public FbGiftData fbGiftData;
}

[Serializable]
public class FbGiftData {
    public int quantity;
    public CurrencyType currencyType;
}
