/*
 * In each LateUpdate, fits this camera's viewport to the screen box between the topLeft and
 * bottomRight markers as the source camera sees them. It sets orthographicSize to that box's
 * height fraction times fullSize and disables the camera while topLeft is inactive.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera			sourceCamera;
	public Transform		topLeft;
	public Transform		bottomRight;
	public float			fullSize = 1f;
	Camera			mCam;

	public UIViewport (){}
	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if(topLeft.gameObject.activeInHierarchy){
				Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// Screen y grows upward, so bottomRight gives the origin y. Example: topLeft at
				// (100,500) and bottomRight at (300,200) on a 1000×1000 screen give rect (0.1,
				// 0.2, 0.2, 0.3).
				Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height,
					(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);

				float val = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != val) mCam.orthographicSize = val;
				mCam.enabled = true;
			}else{
				mCam.enabled = false;
			}
		}
	}
}
