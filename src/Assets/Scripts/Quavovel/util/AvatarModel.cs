/*
 * MALE is 0, FEMALE is 1, and OTHER is set to -1.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum AvatarModel
	{
		MALE,
		FEMALE,
		OTHER=-1
	}
}
