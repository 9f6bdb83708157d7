/*
 * Fills one haul card with a sprite and a count; a reset clears the count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using com.quavovel.util;
using com.quavovel.bball.util;

namespace com.quavovel.bball.vfx
{
	// A small card of the "card haul" shown once a bag is open.
	public class EndCardZone : BZone
	{
		public SpriteRenderer itemImage;
		public Text countText;

		public void setData(Sprite sprite, int count, RewardTypeForBag rewardType)
		{
			itemImage.sprite = sprite;
			bool currency = rewardType == RewardTypeForBag.SoftCurrency || rewardType == RewardTypeForBag.HardCurrency;
			// Currency shows as a gain and items as a multiple, so 1500 coins read "+1,500" and 3
			// balls read "x3"; a count of 0 formats to nothing, leaving only the sign.
			countText.text = (currency ? "+" : "x") + count.ToString("#,#", CultureInfo.InvariantCulture);
		}

		public override void resetZoneState()
		{
			countText.text = string.Empty;
		}
	}
}
