/*
 * While this popup is enabled, the popup view's canvas renders as a screen-space overlay;
 * disabling or destroying the popup puts that canvas back into screen-space camera mode.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.manager;
using com.quavovel.util;
public class FacebookLoginPopUp : MonoBehaviour 
{
	public Button LaterBtn;
	public Button LoginBtn;

	void OnEnable ()
	{
		// Overlay mode draws the canvas over the whole screen without needing a camera.
		Singleton<UIManager>.Instance.uiStashBallManager.mZone.popupView.gameObject.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceOverlay;
	}
	
	void OnDisable ()
	{
		Singleton<UIManager>.Instance.uiStashBallManager.mZone.popupView.gameObject.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
	}
	
	void OnDestroy ()
	{
		Singleton<UIManager>.Instance.uiStashBallManager.mZone.popupView.gameObject.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
	}
}
