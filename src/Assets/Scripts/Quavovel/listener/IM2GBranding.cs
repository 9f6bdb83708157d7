/*
 * Turns M2G branding on or off; neither call takes arguments.
 */
namespace com.quavovel.bball.listener
{
	public interface IM2GBranding
	{
		void enableM2GBranding ();

		void disableM2GBranding ();
	}
}
