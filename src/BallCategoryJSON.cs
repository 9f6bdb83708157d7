/*
 * Serializable upgrade table for one card type: each LevelData entry gives the card count, cost
 * and currency needed to upgrade.
 */
using UnityEngine;
using System;
using com.quavovel.bball.util;

[Serializable]
public class BallCategory
{
    public CardType cardType;
    public LevelData[] levelsData;

    [Serializable]
    public class LevelData
    {
        public int cardsForUpg;
        public int costForUpg;
        public CurrencyType currencyType;
    }

}
