/*
 * Loader UI listener: show, hide, and update with progress and text.
 */
namespace com.quavovel.bball.listener
{
	public interface ILoader : IListener
	{
		void showLoader ();

		void hideLoader ();

		void updateLoader (float progress, string text);
	}
}
