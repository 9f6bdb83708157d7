/*
 * Drives one upgrade card through its show. InitializeBallValues parks it at hiddenPos with an
 * empty tier text and bar. The setData coroutine sets the sprite and tier, slides the card in,
 * then grows the bar. AnimatePos slides it out, clears it and deactivates it. IncreaseAnimateSpeed
 * scales every later slide and bar step.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;

namespace com.quavovel.bball.vfx
{
	/*
	 The ball-upgrade card of the bag screen: shows the ball a wild card upgraded (its sprite,
	 tier and card progress), slides in from hiddenPos to shownPos, and out again when the
	 next card comes.
	 */
	public class BU_CardClaimZone : BZone
	{
		public Image ballImage;
		public Text ballLevel;
		public Image progressFill;
		public Transform shownPos;
		public Transform hiddenPos;
		public float slideTime = 0.4f;

		/// <summary>
		/// Multiplier on Time.deltaTime for slides and bar fill: at 1 a slide lasts slideTime and
		/// an empty bar fills completely in one second; at 2, both take half as long.
		/// </summary>
		float animateSpeed = 1f;

		public void InitializeBallValues()
		{
			animateSpeed = 1f;
			transform.position = hiddenPos.position;
			resetZoneState();
		}

		public IEnumerator setData(BallInfo data, int index)
		{
			ballImage.sprite = data.ballSprite != null ? data.ballSprite : BallArchitectureManager.Instance.getBallSprite(index);
			ballLevel.text = "TIER " + data.level;
			yield return slide(hiddenPos, shownPos);
			float progress = BallArchitectureManager.Instance.getProgressionForCurrentBallLevel(index);
			// Only grows the bar: if the fill already stands at or above progress, the loop is
			// skipped and the fill is set straight to progress after it.
			while (progressFill.fillAmount < progress)
			{
				progressFill.fillAmount = Mathf.MoveTowards(progressFill.fillAmount, progress, Time.deltaTime * animateSpeed);
				yield return null;
			}
			progressFill.fillAmount = progress;
		}

		public IEnumerator AnimatePos()
		{
			yield return slide(shownPos, hiddenPos);
			resetZoneState();
			gameObject.SetActive(false);
		}

		public void IncreaseAnimateSpeed(float speed)
		{
			animateSpeed = speed;
		}

		IEnumerator slide(Transform from, Transform to)
		{
			float elapsed = 0f;
			while (elapsed < slideTime)
			{
				elapsed += Time.deltaTime * animateSpeed;
				transform.position = Vector3.Lerp(from.position, to.position, elapsed / slideTime);
				yield return null;
			}
			transform.position = to.position;
		}

		public override void resetZoneState()
		{
			ballLevel.text = string.Empty;
			progressFill.fillAmount = 0f;
		}
	}
}
