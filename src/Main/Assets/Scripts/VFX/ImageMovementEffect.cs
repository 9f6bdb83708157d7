using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using com.quavovel.util;

namespace com.quavovel.bball.VFX
{
	/*
	 One flying image of an EffectManager burst: waits its turn while growing to scaleTo,
	 then flies to the target (at flowSpeed, fast enough to arrive within timeToReachTarget)
	 shrinking to finalScale, reports the hit and removes itself.
	 */
	public class ImageMovementEffect : BMonoBehaviour
	{
		public void setData(Vector3 target, Vector2 finalScale, Vector2 scaleTo, float timeToReachTarget, float waitingTime, int flowSpeed, UnityAction onReached)
		{
			StartCoroutine(moveToTarget(target, finalScale, scaleTo, timeToReachTarget, waitingTime, flowSpeed, onReached));
		}

		IEnumerator moveToTarget(Vector3 target, Vector3 finalScale, Vector3 scaleTo, float timeToReachTarget, float waitingTime, int flowSpeed, UnityAction onReached)
		{
			Vector3 startScale = transform.localScale;
			float elapsed = 0f;
			while (elapsed < waitingTime)
			{
				elapsed += Time.deltaTime;
				transform.localScale = Vector3.Lerp(startScale, scaleTo, elapsed / waitingTime);
				yield return null;
			}
			transform.localScale = scaleTo;

			float distance = Vector3.Distance(transform.localPosition, target);
			float speed = Mathf.Max(flowSpeed, distance / Mathf.Max(timeToReachTarget - waitingTime, 0.05f));
			while (transform.localPosition != target)
			{
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, speed * Time.deltaTime);
				float travelled = distance > 0f ? 1f - Vector3.Distance(transform.localPosition, target) / distance : 1f;
				transform.localScale = Vector3.Lerp(scaleTo, finalScale, travelled);
				yield return null;
			}

			if (onReached != null)
			{
				onReached();
			}
			Destroy(gameObject);
		}
	}
}
