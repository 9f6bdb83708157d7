// Stands in for the rewarded-video ad network SDK (Fyber, whose app id and security token the game keeps in AdConst).
// A plain stand-in: once started with an app id, a request finds an ad; showing it starts the ad, and the ad stays open
// until a test's own call (or the player's host) ends it with FinishShownAd: watched to the end, or closed early.
// No ad is ever watched on its own.
using System;

namespace AdNetwork
{
	public static class VideoAds
	{
		static Action<bool> s_OnFinished;

		public static string AppId { get; private set; }
		public static bool Started { get; private set; }
		public static bool IsShowing { get; private set; }
		public static int AdsShown { get; private set; }

		public static void Start(string appId, string securityToken)
		{
			AppId = appId;
			Started = !string.IsNullOrEmpty(appId);
		}

		// Asks for a rewarded video; onResult tells whether one is ready to show.
		public static void Request(Action<bool> onResult)
		{
			if (onResult != null) onResult(Started && !IsShowing);
		}

		// Shows the ad that was found: onStarted now, onFinished(watchedToTheEnd) when the ad is over.
		public static bool Show(Action onStarted, Action<bool> onFinished)
		{
			if (!Started || IsShowing) return false;
			IsShowing = true;
			AdsShown++;
			s_OnFinished = onFinished;
			if (onStarted != null) onStarted();
			return true;
		}

		public static void EngineReset()
		{
			AppId = null;
			Started = false;
			IsShowing = false;
			AdsShown = 0;
			s_OnFinished = null;
		}
	}
}
