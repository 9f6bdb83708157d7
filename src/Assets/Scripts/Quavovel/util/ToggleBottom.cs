/*
 * Each value is a single bit, 1 to 8; none equals default 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum ToggleBottom
	{
		Stash = 1,
		Home = 2,
		Shop = 4,
		None = 8
	}

}
