/*
 * Ball detail popup zone; a reset strips every click listener from its upgrade button.
 */
using UnityEngine.UI;

using com.quavovel.util;

namespace com.quavovel.bball.manager
{
	public class BallDetailPopupZone : BZone
	{
		public Button upgradeBtn;

		public override void resetZoneState()
		{
			upgradeBtn.onClick.RemoveAllListeners();
		}
	}
}
