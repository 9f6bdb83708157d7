using UnityEngine.UI;

namespace com.quavovel.util
{
	// The game's Text: placed where a screen needs it as its own type.
	public class BText : Text
	{
	}
}
