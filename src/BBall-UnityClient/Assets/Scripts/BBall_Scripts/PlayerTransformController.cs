using System.Collections.Generic;
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.util
{
	/*
	 Turns a player (about the vertical axis) to face his rotation target: the camera in the
	 menus, the hoop in a game; not while one of the screens that hold the player still is shown.
	 */
	public class PlayerTransformController : BMonoBehaviour
	{
		private const float ROTATION_SPEED = 8f;

		public List<GameObject> playerNoRotateScreens = new List<GameObject>();

		private Transform rotationTarget;
		private bool playerShouldFaceTarget = false;

		public void setRotationTarget(Transform target)
		{
			rotationTarget = target;
		}

		public void setPlayerShouldFaceTargetBool(bool value)
		{
			playerShouldFaceTarget = value;
		}

		void LateUpdate()
		{
			if (!playerShouldFaceTarget || rotationTarget == null)
			{
				return;
			}
			foreach (GameObject screen in playerNoRotateScreens)
			{
				if (screen != null && screen.activeInHierarchy)
				{
					return;
				}
			}

			Vector3 direction = rotationTarget.position - transform.position;
			direction.y = 0f;
			if (direction.sqrMagnitude < 0.0001f)
			{
				return;
			}
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), ROTATION_SPEED * Time.deltaTime);
		}
	}
}
