/*
 * Fades the attached Text's alpha from its current value to 1 or 0 over fadeTime seconds as a
 * coroutine, then calls the optional onComplete.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
	/*
	 Fades its Text in (alpha to 1) or out (alpha to 0) over fadeTime seconds.
	 */
	[RequireComponent(typeof(Text))]
	public class FadeInOutText : BMonoBehaviour
	{
		public float fadeTime = 0.25f;

		/// <summary>
		/// Returns the iterator without running it; nothing fades until the caller passes it to
		/// StartCoroutine.
		/// </summary>
		public IEnumerator startFadeIn(Action onComplete)
		{
			return fade(1f, onComplete);
		}

		public IEnumerator startFadeOut(Action onComplete)
		{
			return fade(0f, onComplete);
		}

		IEnumerator fade(float targetAlpha, Action onComplete)
		{
			Text text = GetComponent<Text>();
			float startAlpha = text.color.a;
			float elapsed = 0f;
			// Mathf.Lerp clamps its factor, so a last step that pushes elapsed past fadeTime still
			// gives the target alpha.
			while (elapsed < fadeTime)
			{
				elapsed += Time.deltaTime;
				setAlpha(text, Mathf.Lerp(startAlpha, targetAlpha, elapsed / fadeTime));
				yield return null;
			}
			// Sets the exact target; with fadeTime 0 or less the loop is skipped and only this
			// runs.
			setAlpha(text, targetAlpha);
			if (onComplete != null)
			{
				onComplete();
			}
		}

		void setAlpha(Text text, float alpha)
		{
			Color color = text.color;
			color.a = alpha;
			text.color = color;
		}
	}
}
