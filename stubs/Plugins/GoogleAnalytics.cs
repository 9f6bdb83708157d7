// Stands in for the Google Analytics Plugin for Unity (GoogleAnalyticsV3 and its hit builders, global namespace):
// a plain analytics stand-in. The tracker component sets GoogleAnalyticsV3.instance when it wakes, as the plugin's;
// hits are kept in memory (Hits) instead of being sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static GoogleAnalyticsV3 instance = null;

	public readonly List<string> Hits = new List<string>();

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(AppViewHitBuilder builder)
	{
		Hits.Add("screen:" + builder.GetScreenName());
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Hits.Add("event:" + builder.GetEventCategory() + "/" + builder.GetEventAction());
	}
}

public class AppViewHitBuilder
{
	string screenName = string.Empty;

	public AppViewHitBuilder SetScreenName(string screenName) { this.screenName = screenName; return this; }
	public string GetScreenName() { return screenName; }
}

public class EventHitBuilder
{
	string eventCategory = string.Empty;
	string eventAction = string.Empty;

	public EventHitBuilder SetEventCategory(string eventCategory) { this.eventCategory = eventCategory; return this; }
	public string GetEventCategory() { return eventCategory; }
	public EventHitBuilder SetEventAction(string eventAction) { this.eventAction = eventAction; return this; }
	public string GetEventAction() { return eventAction; }
}
