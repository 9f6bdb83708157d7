/*
 * While enabled, turns off 3D touch checking and swipe detection on their singletons, and turns
 * both back on when disabled.
 */
using UnityEngine;

using com.quavovel.util;

namespace com.quavovel.bball.manager
{  
	public class UIInteractionManager : BManager
	{
		public UIInteractionManager()
		{
		}

		public void OnEnable()
		{
			Singleton<Touch3DManager>.Instance.check3DTouch = false;
			Singleton<SwipeDetection>.Instance.on = false;
		}

		public void OnDisable()
		{
			Singleton<Touch3DManager>.Instance.check3DTouch = true;
			Singleton<SwipeDetection>.Instance.on = true;
		}
	}
}
