/*
 * Notified when the update popup is displayed.
 */
namespace com.quavovel.bball.listener
{
	public interface IUpdatePopupListener
	{
		void onUpdatePopupDisplay ();
	}
}
