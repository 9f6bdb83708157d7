using System;
using System.Collections;
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
	/*
	 Slides its object from startPos to endPos (reverse: back from endPos to startPos),
	 easing in and out; speed1To10 sets how fast (1 slow .. 10 fast).
	 */
	public class SmoothLerp : BMonoBehaviour
	{
		public Transform startPos;
		public Transform endPos;
		[Range(0.1f, 10f)]
		public float speed1To10 = 5f;

		public IEnumerator startSliding(Action onComplete, bool reverse = false)
		{
			Transform from = reverse ? endPos : startPos;
			Transform to = reverse ? startPos : endPos;
			float progress = 0f;
			transform.position = from.position;
			while (progress < 1f)
			{
				progress = Mathf.Clamp01(progress + Time.deltaTime * speed1To10);
				transform.position = Vector3.Lerp(from.position, to.position, Mathf.SmoothStep(0f, 1f, progress));
				yield return null;
			}
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
