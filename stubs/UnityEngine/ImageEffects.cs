// Stands in for Unity Standard Assets' UnityStandardAssets.ImageEffects.BlurOptimized (a camera image effect; the game only
// switches it on and off through Behaviour.enabled; nothing is drawn here).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode, RequireComponent(typeof(Camera))]
	public class BlurOptimized : MonoBehaviour
	{
	}
}
