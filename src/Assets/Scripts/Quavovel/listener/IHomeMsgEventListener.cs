/*
 * UI message listener for home screen display events.
 */
using UnityEngine;
using com.quavovel.bball.util;

namespace com.quavovel.bball.listener
{
	public interface IHomeMsgEventListener : UIMsgEventListener
	{

		void onMsgEvent (HomeScreenMsgEvents msg);
	}
}
