/*
 * Builds a CHECK_NEXTROUND request carrying the current user's ID, and defines RoundEligibleInfo,
 * which holds a status string and a current-round eligibility flag.
 */
using System;
using UnityEngine;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.util;

public class ThreePCCheckRoundEligible : Auth
{
	public ThreePCCheckRoundEligible() {
		this.Action = "CHECK_NEXTROUND";
		this.userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
	}
}

[System.Serializable]
public class RoundEligibleInfo
{
	public string status;
	public bool eligibleForCurrRound;	
}
