using UnityEngine.UI;

namespace com.quavovel.bball.manager
{
	// The game's Scrollbar: placed where a screen needs it as its own type.
	public class BScrollbar : Scrollbar
	{
	}
}
