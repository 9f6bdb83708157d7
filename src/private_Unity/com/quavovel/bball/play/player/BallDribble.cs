using UnityEngine;

namespace com.quavovel.util
{
	/*
	 The ball a player dribbles: hidden while his shot ball is in the air, on fire while his boost is on.
	 */
	public class BallDribble : BMonoBehaviour
	{
		// The flame effect around the ball.
		public GameObject fireVfx;

		private bool isOnFire = false;

		public void hideDribbleBall(float time)
		{
			setBallVisible(false);
			CancelInvoke("showDribbleBall");
			Invoke("showDribbleBall", time);
		}

		void showDribbleBall()
		{
			setBallVisible(true);
		}

		public void setDribbleBallOnFire(bool onFire)
		{
			isOnFire = onFire;
			setBallVisible(GetComponent<MeshRenderer>() == null || GetComponent<MeshRenderer>().enabled);
		}

		private void setBallVisible(bool visible)
		{
			MeshRenderer ballRenderer = GetComponent<MeshRenderer>();
			if (ballRenderer != null)
			{
				ballRenderer.enabled = visible;
			}
			if (fireVfx != null)
			{
				fireVfx.SetActive(visible && isOnFire);
			}
		}
	}
}
