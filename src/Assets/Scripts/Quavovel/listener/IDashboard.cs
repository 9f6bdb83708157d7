/*
 * Callbacks for a finished dashboard download and a completed focus API call.
 */
namespace com.quavovel.util
{
	public interface IDashboard
	{
		void OnDashboardDownloadCompleted ();

		void OnFocusAPICompleted ();
	}
}
