using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.ui
{
	// The cred and diamond counters of the top panel; each is also a button to the shop.
	public class TopZone : BZone
	{
		public Text cred;
		public Text Diamond;

		public override void resetZoneState()
		{
			reset();
		}

		// Back to the normal state after a screen or an animation disabled the counters.
		public void reset()
		{
			cred.enabled = true;
			Diamond.enabled = true;
			setButtonEnabled(cred, true);
			setButtonEnabled(Diamond, true);
		}

		void setButtonEnabled(Text counter, bool status)
		{
			Button button = counter.GetComponent<Button>();
			if (button != null)
			{
				button.enabled = status;
			}
		}
	}
}
