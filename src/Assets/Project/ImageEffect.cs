/*
 * Full-screen post effect: blits each rendered camera image through mat into the destination.
 */
using UnityEngine;
using com.quavovel.util;

public class ImageEffect: BMonoBehaviour
{
	public Material mat;
	[ExecuteInEditMode]
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		Graphics.Blit (source, destination, mat);
	}
}
