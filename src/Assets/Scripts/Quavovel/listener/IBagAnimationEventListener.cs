/*
 * Receives start and end notices of the stash bag claim animation.
 */
using UnityEngine;

namespace com.quavovel.bball.listener
{
	public interface IBagAnimationEventListener
	{
		void stashBagClaimAnimationStarted ();

		void stashBagClaimAnimationEnded ();
	}
}
