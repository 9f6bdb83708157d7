using System.Collections.Generic;
using com.quavovel.util;
using com.quavovel.bball.play.controller;

namespace com.quavovel.bball.manager
{
	/*
	 Passes the swipe direction UserInput measures on each touch to the input listeners.
	 */
	public class SwipeController : Singleton<SwipeController>
	{
		public List<IInputController> inputListeners = new List<IInputController>();

		public void onSwipeDetection(UserInput.SwipeDirection direction)
		{
			foreach (IInputController listener in inputListeners.ToArray())
			{
				listener.onSwipeDetection(direction);
			}
		}
	}
}
