/*
 * Listener called when audio volume should be reapplied; no value is passed.
 */
using UnityEngine;

namespace com.quavovel.bball.listener
{
	public interface AudioChangeListener
	{
		void setVolume ();
	}
}
