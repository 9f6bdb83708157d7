/*
 * UI message listener for tutorial events.
 */
using UnityEngine;
using com.quavovel.bball.util;

namespace com.quavovel.bball.listener
{
	public interface ITutEventListener : UIMsgEventListener
	{
		void onMsgEvent (TutEvents msg);
	}
}
