using UnityEngine.UI;

namespace com.quavovel.util
{
	// The game's Slider: placed where a screen needs it as its own type.
	public class BSlider : Slider
	{
	}
}
