using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;

namespace com.quavovel.util
{
	/*
	 Base of every view (Zone): holds the references its manager reads.
	 */
	public abstract class BZone : BMonoBehaviour, IZone
	{
		public abstract void resetZoneState();

		// false: back to the zone's start state; true: the zone is shown again as it is.
		public virtual void refreshZoneState(bool state)
		{
			if (!state)
			{
				resetZoneState();
			}
		}

		// Places the 3D avatar and the camera for this zone.
		public virtual void setAvatarAndCamAttributes()
		{
			BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarAndCameraAttributes(this);
		}
	}
}
