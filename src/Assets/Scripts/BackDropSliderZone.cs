/*
 * Holds the inspector-assigned backdrop materials, images, camera and tuning values that
 * BackDropSlider reads through its mZone property.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackDropSliderZone : MonoBehaviour {
	public Material stashBgMat, shopBgMat;
	public Image stashBgImage, shopBgImage, homeBgImage, threePCLoadingBgImage;
	public Camera backDropCamera;
	public float speed, timeInterval;

}
