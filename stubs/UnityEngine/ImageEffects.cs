// Stands in for Unity Standard Assets' UnityStandardAssets.ImageEffects.BlurOptimized (a camera image effect; the game only
// switches it on and off through Behaviour.enabled; nothing is drawn here).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode, RequireComponent(typeof(Camera))]
	public class BlurOptimized : MonoBehaviour
	{
		[Range(0, 2)] public int downsample = 1;
		[Range(0.0f, 10.0f)] public float blurSize = 3.0f;
		[Range(1, 4)] public int blurIterations = 2;
		public Shader blurShader;
	}
}
