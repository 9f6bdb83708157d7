/*
 * Keeps a list of IInputController listeners and forwards both shot gesture events to each of them
 * in list order, with force and angle passed through unchanged.
 */
using System.Collections.Generic;
using com.quavovel.util;
using com.quavovel.bball.play.controller;

namespace com.quavovel.bball.manager
{
	/*
	 Passes the shooting gesture UserInput detects (flick or swipe) to the input listeners.
	 */
	public class GestureController : Singleton<GestureController>
	{
		public List<IInputController> inputListeners = new List<IInputController>();

		public void onShootDetectionStart()
		{
			// Looping over a copy lets a listener unregister during its own callback.
			foreach (IInputController listener in inputListeners.ToArray())
			{
				listener.onShootDetectionStart();
			}
		}

		public void onShootDetectionFinish(float force, float angle)
		{
			foreach (IInputController listener in inputListeners.ToArray())
			{
				listener.onShootDetectionFinish(force, angle);
			}
		}
	}
}
