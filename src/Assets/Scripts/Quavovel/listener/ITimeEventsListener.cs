/*
 * Callbacks for a live event's state change and its timers, which arrive as one string or as
 * string arrays.
 */
namespace com.quavovel.util
{
	public interface ITimeEventsListener
	{
		void onEventStateChange (ThreePCEventData eventState);

		void updatePlayWindowEndTimer (string timer);

		void updateCurrEventStartTimers (string[] startTimers);

		void updateCurrEventEndTimers (string[] endTimers);

		void updateNxtEventStartTimers (string[] startTimers);

		void updateNxtEventEndTimers (string[] endTimers);
	}
}
