/*
 * Sends each of the four directional events to every registered IInputController in list order,
 * keeping no state between calls.
 */
using System.Collections.Generic;
using com.quavovel.util;
using com.quavovel.bball.play.controller;

namespace com.quavovel.bball.manager
{
	/*
	 Passes the directional swipes UserInput detects during play to the input listeners.
	 */
	public class UIController : Singleton<UIController>
	{
		/// <summary>
		/// An entry added twice receives each event twice, since nothing removes duplicates.
		/// </summary>
		public List<IInputController> inputListeners = new List<IInputController>();

		public void onLeftDetection()
		{
			// A copy is iterated so that a listener may leave the list mid-dispatch.
			foreach (IInputController listener in inputListeners.ToArray())
			{
				listener.onLeftDetection();
			}
		}

		public void onRightDetection()
		{
			foreach (IInputController listener in inputListeners.ToArray())
			{
				listener.onRightDetection();
			}
		}

		public void onUpDetection()
		{
			foreach (IInputController listener in inputListeners.ToArray())
			{
				listener.onUpDetection();
			}
		}

		public void onDownDetection()
		{
			foreach (IInputController listener in inputListeners.ToArray())
			{
				listener.onDownDetection();
			}
		}
	}
}
