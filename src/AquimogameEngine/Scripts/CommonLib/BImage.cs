using UnityEngine.UI;

namespace com.quavovel.util
{
	// The game's Image: placed where a screen needs it as its own type.
	public class BImage : Image
	{
	}
}
