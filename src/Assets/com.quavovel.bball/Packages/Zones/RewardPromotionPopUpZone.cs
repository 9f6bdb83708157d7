/*
 * Holds a reward promotion popup's root, its credit-madness objects and two price layouts, normal
 * and offer, where the offer layout adds an earlier price. setPanel toggles the credit-madness
 * objects.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using com.quavovel.util;

public class RewardPromotionPopUpZone : BZone 
{
	[System.Serializable]
	public struct NormalHolder
	{
		public GameObject mObj;
		public Text credInfoText;
		public Text description;
		public Text discountedPrice;
		public Text inAppPrice;
	}

	[System.Serializable]
	public struct OfferHolder
	{
		public GameObject mObj;
		public Text credInfoText;
		public Text description;
		public Text earlierPrice;
		public Text discountedPrice;
		public Text inAppPrice;
	}

	public GameObject mObj; 
	public GameObject[] credMadness;

	public OfferHolder offerHolder;
	public NormalHolder normalHolder;

	public void setPanel(bool status)
	{
		// Sets every element to status; an empty array does nothing and an unassigned element
		// throws.
		for (int i = 0; i < credMadness.Length; i++) {
			credMadness [i].SetActive (status);
		}
	}

	public override void resetZoneState ()
	{
		
	}

}
