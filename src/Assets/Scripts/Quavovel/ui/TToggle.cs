using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using com.quavovel.bball.util;
using com.quavovel.util;

namespace com.quavovel.bball.ui
{
	/*
	 The game's toggle: a tap plays the button sound (unless switched off) and, when a
	 screen has taken the tap over with onButtonClick, runs that instead of toggling.
	 */
	public class TToggle : Toggle
	{
		public bool shouldPlayButtonSound = true;
		public Action onButtonClick;

		public override void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			if (shouldPlayButtonSound)
			{
				Singleton<GameAudioManager>.Instance.playGenericSound(Resources.Load(GameConstants.ACCEPT_SOUND) as AudioClip);
			}
			if (onButtonClick != null)
			{
				onButtonClick();
				return;
			}
			base.OnPointerClick(eventData);
		}
	}
}
