/*
 * Switches branding on or off; both calls take no arguments.
 */
namespace com.quavovel.bball.listener
{
	public interface IBrandingStatus
	{
		void enableBranding ();

		void disableBranding ();
	}
}
