/*
 * Serializable ball shop tuning: per-rarity currency and cost arrays, a float reset hour and two
 * integer weightages.
 */
using com.quavovel.bball.util;
using UnityEngine;

[System.Serializable]
public class BallShopDataAB
{
    [System.Serializable]
    public struct RarityCost
    {
        public CardType rarityType;
        public CurrencyType currency;
        public int[] costs;
    };

    public RarityCost[] rarityCost;
    public float resetHour;
    public int equippedBallWeightage;
    public int lesserCardReqBallWeightage;
}
