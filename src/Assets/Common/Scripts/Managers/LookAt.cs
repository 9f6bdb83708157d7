using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
	// Keeps its object facing target (e.g. a VFX facing the camera).
	public class LookAt : BMonoBehaviour
	{
		public Transform target;

		void LateUpdate()
		{
			if (target != null)
			{
				transform.LookAt(target);
			}
		}
	}
}
