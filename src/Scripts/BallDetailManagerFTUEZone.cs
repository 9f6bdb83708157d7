/*
 * Fills the tutorial ball popup from a BallInfo: the sprite, the upper-cased heading, the level
 * and three stat bars. Each bar's fill is the available stat divided by its highest, clamped to
 * 0..1, and the locked badge follows isLocked.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.ui
{
	// The tutorial popup that introduces the player's ball: picture, name, level and stats.
	public class BallDetailManagerFTUEZone : BZone
	{
		public Image ballImage;
		public Text ballName;
		public Text level;
		public Image speed;
		public Image accuracy;
		public Image streak;
		public GameObject lockedBadge;

		public void setInfo(BallInfo info, bool isLocked)
		{
			ballImage.sprite = info.ballSprite;
			ballName.text = info.heading.ToUpper();
			level.text = info.level.ToString();
			speed.fillAmount = ratio(info.availableSpeed, info.highestSpeed);
			accuracy.fillAmount = ratio(info.availableAccuracy, info.highestAccuracy);
			streak.fillAmount = ratio(info.availableStreak, info.highestStreak);
			lockedBadge.SetActive(isLocked);
		}

		float ratio(float value, float highest)
		{
			// For example, 3 of 5 gives 0.6 and 7 of 5 clamps to 1. A highest of 0 or less gives
			// an empty bar instead of a division by zero.
			return highest > 0 ? Mathf.Clamp01(value / highest) : 0f;
		}

		public override void resetZoneState()
		{
		}
	}
}
