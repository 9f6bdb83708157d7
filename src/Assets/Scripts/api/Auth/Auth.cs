using UnityEngine;
using System;
using com.quavovel.bball.util;

namespace com.quavovel.bball.api
{
	/// <summary>
	/// Base of every request sent to the game server. The server picks the operation from Action and
	/// the player from userID (or, for a guest that has none yet, from the device id).
	/// </summary>
	[Serializable]
	public class Auth
	{
		public string Action;
		public string emailID;
		public string password;
		public string nickName;
		public string RefferalCode;
		public string userTimeZone;
		public string loginType;
		public string userID;
		public string deviceID;

		public Auth()
		{
			if (string.IsNullOrEmpty(GameConstants.DEVICE_ID))
			{
				GameConstants.DEVICE_ID = SystemInfo.deviceUniqueIdentifier;
			}
			deviceID = GameConstants.DEVICE_ID;
			userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
		}
	}

	/// <summary>
	/// Status part of a server answer ("1" = successful).
	/// </summary>
	[Serializable]
	public class StatusInfo
	{
		public string status;
		public string statusMsg;
	}
}
