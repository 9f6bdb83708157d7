/*
 * Download progress callbacks: started, percentage progress, and completion with the URL.
 */
namespace com.quavovel.bball.listener
{
	public interface IDownloadListener
	{
		void downloadingStarted ();

		void downloadingComplete (string url);

		void downloadingGoingOn (float percentage);
	}
}
