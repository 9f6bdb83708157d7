/*
 * UI listener told which bottom panel toggle was clicked.
 */
using com.quavovel.bball.util;

namespace com.quavovel.bball.ui
{
	public interface IBottomPanelClickListener : IUIListener
	{
		void onClickListener (ToggleBottom btn);
	}
}
