/*
 * Serializable reward definition: card and slot totals, guaranteed cards per card type, gear
 * cards, a cred min/max range, diamonds and a gear drop percentage.
 */
using UnityEngine;
using System;
using com.quavovel.bball.util;

[Serializable]
public class Reward{
	public int totalCards;
	public int totalSlots;
	public GuaranteedCards[] guaranteedCards;
	public int gearCards;
	public int credMin;
	public int credMax;
	public int diamond;
	[Tooltip("Mention in percentage")] public int GearDrop_Percentage;
	[Serializable]
	public class GuaranteedCards{
		public int NoOfCards;
		public CardType cardTYpe;
	}
}
