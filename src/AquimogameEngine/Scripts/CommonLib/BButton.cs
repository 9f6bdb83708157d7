using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using com.quavovel.bball.listener;
using com.quavovel.bball.util;

namespace com.quavovel.util
{
	/*
	 The game's button: a tap plays its sound (splAudioClip, else the common button sound)
	 and tells the button-click listeners which button was tapped, then runs onClick.
	 */
	public class BButton : Button
	{
		public AudioClip splAudioClip;

		public override void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
			{
				playSound();
				new List<IButtonClick>(Singleton<AllListeners>.Instance.anyButtonClickListener).ForEach(x => x.AnyButtonClicked(name));
			}
			base.OnPointerClick(eventData);
		}

		public void playSound()
		{
			AudioClip clip = splAudioClip != null ? splAudioClip : Resources.Load(GameConstants.ACCEPT_SOUND) as AudioClip;
			Singleton<GameAudioManager>.Instance.playGenericSound(clip);
		}

		// Tells the button-click listeners that this button's onClick listeners were removed.
		public void AllListenerRemoved(BButton button)
		{
			new List<IButtonClick>(Singleton<AllListeners>.Instance.anyButtonClickListener).ForEach(x => x.AllListenerRemoved(button));
		}
	}
}
