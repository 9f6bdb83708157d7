using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum BonusType
	{
		BACKBOARD_ON,      //backboard just lit up
		BACKBOARD_OFF,     //backboard just went off
		BACKBOARD_EARNED,  //backboard earned
		NET_ON,            //net just lit up
		NET_OFF,           //net just went off
		NET_EARNED,         //net earned
		/// <summary>
		/// STREAK has no on, off or earned form like backboard and net.
		/// </summary>
		STREAK
	}
}
