/*
 * JERSEYS aliases University, so both are 0; Casual is 1.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum GearType
	{
		University,Casual,
		JERSEYS = University
	}
}
