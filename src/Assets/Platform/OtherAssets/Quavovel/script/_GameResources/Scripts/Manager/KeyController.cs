/*
 * Sends each input event to every registered IInputController in list order; nothing is stored or
 * filtered, so the listeners alone decide what a force, a side or a joystick position does.
 */
using System.Collections.Generic;
using com.quavovel.util;
using com.quavovel.bball.play.controller;

namespace com.quavovel.bball.manager
{
	/*
	 Passes the keys and the on-screen joystick UserInput reads to the input listeners.
	 */
	public class KeyController : Singleton<KeyController>
	{
		/// <summary>
		/// Listeners add and remove themselves here; an entry added twice is called twice per
		/// event.
		/// </summary>
		public List<IInputController> inputListeners = new List<IInputController>();

		public void onShootDetection(float force)
		{
			foreach (IInputController listener in inputListeners.ToArray())
			{
				listener.onShootDetection(force);
			}
		}

		public void onLeftDetection()
		{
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

		public void joystickPosition(float x, float y)
		{
			foreach (IInputController listener in inputListeners.ToArray())
			{
				listener.joystickPosition(x, y);
			}
		}
	}
}
