/*
 * Builds a request with action GET3PC and the current dashboard user's ID.
 */
using UnityEngine;
using com.quavovel.bball.api;
using System;
using com.quavovel.bball.util;
using com.quavovel.util;

public class GetThreePCLeaderboard : Auth
{
	public GetThreePCLeaderboard () {
		this.Action = "GET3PC";
		this.userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
	}
}
