/*
 * UI message listener that receives coach message events.
 */
using UnityEngine;
using com.quavovel.bball.util;

namespace com.quavovel.bball.listener
{
	public interface ICoachMsgEventListener : UIMsgEventListener
	{
		void onMsgEvent (CoachMsgEvents msg);
	}
}
