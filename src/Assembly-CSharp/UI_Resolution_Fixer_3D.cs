/*
 * On Start, multiplies the local scale by the current aspect ratio divided by DefaultResolution's;
 * for example, a 1920×1080 default on a 2560×1080 screen scales by about 1.33.
 */
using System.Runtime.CompilerServices;
using com.quavovel.util;
using UnityEngine;

public class UI_Resolution_Fixer_3D : BMonoBehaviour
{
	public Vector2 DefaultResolution;

	// Use this for initialization
	void Start () {
            Vector2 resolution = new Vector2(Screen.width, Screen.height);
            float desired_ratio = DefaultResolution.x/DefaultResolution.y;
            float current_ratio = resolution.x/resolution.y;
            float scaleHeight = current_ratio / desired_ratio;
            gameObject.transform.localScale *= scaleHeight;
	}
}
