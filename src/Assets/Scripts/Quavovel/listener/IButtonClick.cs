/*
 * Button callbacks: one with the clicked button's name, one when a button loses all listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;

namespace com.quavovel.bball.listener
{
	public interface IButtonClick
	{
		void AnyButtonClicked (string buttonName);

		void AllListenerRemoved (Button button);
	}
}
