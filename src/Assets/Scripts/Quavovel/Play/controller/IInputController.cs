/*
 * Callback contract an input source drives: shot start, detection with force, finish with force
 * and angle, four directions, joystick position and swipes.
 */
using UnityEngine;
using com.quavovel.bball.util;

namespace com.quavovel.bball.play.controller
{
	public interface IInputController
	{
		void onShootDetection (float force);

		void onShootDetectionFinish (float force,float angle);

		void onLeftDetection ();

		void onRightDetection ();

		void onUpDetection ();

		void onDownDetection ();

		void joystickPosition (float x,float y);

		void onShootDetectionStart ();

		void setCurrentPlayer (bool value);

        void onSwipeDetection(UserInput.SwipeDirection direction);
	}
}
