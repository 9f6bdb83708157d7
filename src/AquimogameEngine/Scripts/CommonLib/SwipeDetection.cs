using System.Collections.Generic;
using UnityEngine;

namespace com.quavovel.util {
	/*
	 Detects horizontal and vertical swipes on the screen (menus) and tells the ISwipeDetection
	 listeners; switched off while a UI interaction screen is open.
	 */
	public class SwipeDetection : Singleton<SwipeDetection> {
		public enum SwipeDirection {
			Left, Right, Up, Down
		}

		// A swipe is at least this part of the screen's width long.
		private const float MIN_SWIPE_SCREEN_FRACTION = 0.1f;

		public bool on = true;
		public List<ISwipeDetection> swipeListenerList = new List<ISwipeDetection>();

		private bool touchStarted = false;
		private Vector3 touchStartPosition;

		void Update() {
			if(!on) {
				touchStarted = false;
				return;
			}
			if(Input.GetMouseButtonDown(0)) {
				touchStarted = true;
				touchStartPosition = Input.mousePosition;
			} else if(touchStarted && Input.GetMouseButtonUp(0)) {
				touchStarted = false;
				Vector3 delta = Input.mousePosition - touchStartPosition;
				if(delta.magnitude >= Screen.width * MIN_SWIPE_SCREEN_FRACTION) {
					SwipeDirection direction;
					if(Mathf.Abs(delta.x) >= Mathf.Abs(delta.y)) {
						direction = delta.x < 0 ? SwipeDirection.Left : SwipeDirection.Right;
					} else {
						direction = delta.y < 0 ? SwipeDirection.Down : SwipeDirection.Up;
					}
					foreach(ISwipeDetection listener in swipeListenerList.ToArray()) {
						listener.onSwipe(direction);
					}
				}
			}
		}
	}
}
