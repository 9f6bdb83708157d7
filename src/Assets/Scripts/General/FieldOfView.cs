using UnityEngine;

namespace com.quavovel.util
{
	// The camera field of view wanted when the camera sits at this object's position.
	public class FieldOfView : BMonoBehaviour
	{
		public float FOV = 60f;
	}
}
