/*
 * Ticket energy kinds: three tickets or unlimited.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum EnergyType
	{
		Tickets_3, Tickets_Unlimited   
	}
}
