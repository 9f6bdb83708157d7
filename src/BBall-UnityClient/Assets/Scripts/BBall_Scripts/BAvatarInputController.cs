using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.play.controller;

namespace com.quavovel.bball.util
{
	/*
	 Base of the components that drive an avatar from input: the user's touches and motion
	 (PlayerInputController) or the rival's bot and network shots (PlayerInputControllerAi).
	 The input controllers (GestureController, KeyController, SwipeController, UIController)
	 call it as an IInputController; each avatar overrides what it reacts to.
	 */
	public abstract class BAvatarInputController : BMonoBehaviour, IInputController
	{
		public abstract void setCurrentPlayer(bool value);

		public abstract void onShootDetectionStart();

		public abstract void onShootDetection(float force);

		public abstract void onShootDetectionFinish(float force, float angle);

		public abstract void performShootAction(float positionX, float positionY, float force, float angle, ShotOutcome shotOutcome);

		public abstract void performShootAction(ShootInfo shootInfo);

		// a shot received from the other player's game
		public virtual void onShootDetectionFinish(ShootInfo shootInfo)
		{
			performShootAction(shootInfo);
		}

		// joystick movement is for the user's avatar only
		public virtual void joystickPosition(float x, float y)
		{
		}

		// swipes and arrow keys steer menus, not avatars
		public void onLeftDetection()
		{
		}

		public void onRightDetection()
		{
		}

		public void onUpDetection()
		{
		}

		public void onDownDetection()
		{
		}

		public void onSwipeDetection(UserInput.SwipeDirection direction)
		{
		}
	}
}
