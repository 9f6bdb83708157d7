using UnityEngine;

namespace com.quavovel.bball.zone
{
	// The tilted colour gradient drawn over a screen's background.
	public class Gradient_WithTilt : MonoBehaviour
	{
	}
}
