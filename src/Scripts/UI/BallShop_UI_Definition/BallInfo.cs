/*
 * Serializable shop card data: BallShopInfo adds a currency, a card type and a BallInfo to the
 * card count and two costs it inherits from BallShopSqueezeInfo.
 */
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;

[System.Serializable]
public class BallShopInfo : BallShopSqueezeInfo, IInfo
{
    public CurrencyType currencyType;
    public CardType cardType;
    public BallInfo ballInfo;
}

[System.Serializable]
public class BallShopSqueezeInfo
{
    public int cardLeft;
    public int singleCost;
    public int completeCost;
}
