/*
 * Callbacks an implementer receives when an ad starts, ends or is quit.
 */
namespace com.quavovel.util
{
	public interface IAdStatus
	{
		void OnAdStart ();

		void OnAdEnd ();

		void OnAdQuit ();
	}
}
