using UnityEngine;
using System;
using System.Globalization;
using com.quavovel.util;
using com.quavovel.bball.util;

namespace com.quavovel.bball.api
{
	/// <summary>
	/// The player's dashboard: the profile and the server's state of the week, as the server sends it on login
	/// (partly again with the server time), kept in PlayerPrefs "Dashboard_Info".
	/// </summary>
	[Serializable]
	public class DashboardInfo
	{
		public const string LAST_UPDATED_FORMAT = "MM-dd-yyyy HH:mm:ss";

		public string AC;
		public string ServerTime;
		public string LastUpdated;
		public string weekReset = "false";
		public string WeekElapsedTime = "0.00:00:00";
		public string PeriodElapsedTime = "0.00:00:00";
		public string Division;
		public string OldDivision;
		public int previousLeagueID;
		public bool isOldFBuser;
		public UpdateInfo updateInfo = new UpdateInfo();
		public userCourtData UserCourtData = new userCourtData();
		public ThreePCInfo threePC = new ThreePCInfo();
		public ProfileData UserProfileData = new ProfileData();
		public AssetData AssetBundleData;

		public bool isWeekReset
		{
			get { return weekReset != null && weekReset.Equals("true"); }
		}

		/// <summary>
		/// Reloads the dashboard kept on the device.
		/// </summary>
		public void init()
		{
			string savedInfo = PlayerPrefs.GetString(APIPrefsKey.DASHBOARD_INFO);
			if (!string.IsNullOrEmpty(savedInfo))
			{
				JsonUtility.FromJsonOverwrite(savedInfo, this);
			}
		}

		/// <summary>
		/// Takes a dashboard the server sent, keeps it on the device and, if asked, tells the dashboard listeners.
		/// </summary>
		public void update(string json, bool notifyListeners)
		{
			JsonUtility.FromJsonOverwrite(json, this);
			if (!string.IsNullOrEmpty(AC))
			{
				PlayerPrefs.SetString(APIPrefsKey.ACKey, AC);
			}
			save(true);
			if (notifyListeners)
			{
				Singleton<AllListeners>.Instance.dashboardListener.ForEach(x => x.OnDashboardDownloadCompleted());
			}
		}

		/// <summary>
		/// Keeps the dashboard on the device; synced = the server holds this same state (just sent or just received),
		/// as of LastUpdated.
		/// </summary>
		public void save(bool synced = false)
		{
			PlayerPrefs.SetString(APIPrefsKey.DASHBOARD_INFO, JsonUtility.ToJson(this));
			if (synced && !string.IsNullOrEmpty(LastUpdated))
			{
				PlayerPrefs.SetString(APIPrefsKey.LastUpdated, LastUpdated);
			}
		}

		/// <summary>
		/// True when the server holds a newer state of the profile than the one last synced from this device.
		/// </summary>
		public bool checkTimeStamp_OnlineLatest()
		{
			DateTime online, local;
			if (!DateTime.TryParseExact(LastUpdated, LAST_UPDATED_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out online))
			{
				return false;
			}
			if (!DateTime.TryParseExact(PlayerPrefs.GetString(APIPrefsKey.LastUpdated, string.Empty), LAST_UPDATED_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out local))
			{
				return true;
			}
			return online > local;
		}

		/// <summary>
		/// Sets the asset bundle urls from the url list (AssetBundleInfoAndroid).
		/// </summary>
		public void updateAssetBundleURL(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return;
			}
			AssetBundleData = JsonUtility.FromJson<AssetData>(json);
		}

		public int TOTAL_MATCHES()
		{
			return UserProfileData.UserGameData.Wins + UserProfileData.UserGameData.Losses;
		}

		public bool isSwipeModeEnabled()
		{
			return UserProfileData.UserStats.SWIPE_MODE_ENABLED;
		}

		public bool isFTUE_Enabled()
		{
			return UserProfileData.UserStats.FTUE == 1;
		}

		[Serializable]
		public class UpdateInfo
		{
			public string ForceUpdate = "0";
			public string Description = string.Empty;
			public string Version = string.Empty;
		}

		[Serializable]
		public class ThreePCInfo
		{
			public string LAServerTime;
			public ThreePCliveEventTimeClass threePCliveEventTime;
		}

		/// <summary>
		/// Where each asset bundle is, relative to APIConst.ASSETBUNDLE_URL_PREFIX, ending in "/bundle_Ver:N".
		/// </summary>
		[Serializable]
		public class AssetData
		{
			public string PromotionsUrl;
			public string PlayerAvatarURL;
			public string PlayerFemaleAvatarURL;
			public string UniversityLogos;
			public string ArenaBgURL;
			public string BgURL;
			public string BallsUrl;
			public GearsURL gearsURL;
			public ScriptableObjectsURL scriptableObjectsURL;
			public string[] UniversityURLs;

			public string getUniversityBundleURL(int assetBundleArrayId)
			{
				return UniversityURLs[assetBundleArrayId];
			}

			[Serializable]
			public class GearsURL
			{
				public string CasualGearsURL;
			}

			[Serializable]
			public class ScriptableObjectsURL
			{
				public string ItemsDataURL;

				public string itemsDataURL
				{
					get { return ItemsDataURL; }
				}
			}
		}
	}
}
