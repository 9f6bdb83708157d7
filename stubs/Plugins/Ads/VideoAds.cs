// Stands in for the rewarded-video ad network SDK (Fyber, whose app id and security token the game keeps in AdConst).
// A plain stand-in: once started with an app id, a request finds an ad; showing it starts the ad, which plays for
// AdSeconds (unscaled time, on the frame loop) and then ends watched to the end, as when the user watches it through.
using System;
using UnityEngine;

namespace AdNetwork
{
	public static class VideoAds
	{
		public const float AdSeconds = 3f;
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
			var player = new GameObject("VideoAd");
			UnityEngine.Object.DontDestroyOnLoad(player);
			player.AddComponent<AdPlayer>();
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

		// The ad on screen: ends it once it has played.
		class AdPlayer : MonoBehaviour
		{
			float played;

			void Update()
			{
				played += Time.unscaledDeltaTime;
				if (played < AdSeconds) return;
				Destroy(gameObject);
				IsShowing = false;
				Action<bool> done = s_OnFinished;
				s_OnFinished = null;
				if (done != null) done(true);
			}
		}
	}
}
