/*
 * Asks the stash UI to add a ball power entry.
 */
using UnityEngine;

namespace com.quavovel.bball.listener
{
	public interface IStashBallPower
	{
		void addBallPowerInStashUI ();
	}
}
