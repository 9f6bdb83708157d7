using UnityEngine;

namespace com.quavovel.bball.data
{
/// <summary>
/// Serializable so Unity can save and edit the five reward arrays.
/// </summary>
[System.Serializable]
public struct BankShotType
{
    public int[] Diamonds_5;    //rewards for bankshots: 5 diamonds
    public int[] Diamonds_2;    // 2 diamonds.
    public int[] Diamonds_1;    // 1 diamonds.
    public int[] BoostFiller;    // + 5% boost
    public int[] Points_3;    // 3 points for the bankshot event
}
}
