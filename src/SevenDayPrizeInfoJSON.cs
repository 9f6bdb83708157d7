/*
 * Serializable prize for one day: item type, bag type and amount.
 */
using UnityEngine;
using com.quavovel.bball.util;

[System.Serializable]
public class SevenDayPrizeInfo {
	public ShopItemType itemType;
	public RewardBagType bagType;
	public int amount;
}
