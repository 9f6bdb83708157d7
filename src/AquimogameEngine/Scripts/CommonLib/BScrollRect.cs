using UnityEngine.UI;

namespace com.quavovel.util
{
	// The game's ScrollRect: placed where a screen needs it as its own type.
	public class BScrollRect : ScrollRect
	{
	}
}
