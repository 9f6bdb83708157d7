/*
 * Serializable payload for a SYNC_3PCDATA request. The constructor fills the user ID and XP from
 * the dashboard profile, reads AC from PlayerPrefs, and copies the caller's nickname, picture URL,
 * score, match count and accuracy as strings. The entryFee argument is stored in prize, and the
 * currency becomes a label: HARD gives "Diamond" and any other value gives "Cred".
 */
using UnityEngine;
using com.quavovel.bball.api;
using System;
using com.quavovel.bball.util;
using com.quavovel.bball.challenge;
using com.quavovel.util;

[Serializable]
public class ThreePCSyncInfo{
	[SerializeField]private string Action = "SYNC_3PCDATA";
	[SerializeField]private string userID;
	[SerializeField]private string nickName;
	[SerializeField]private string pic_URL;
	[SerializeField]private string score;
	[SerializeField]private string AC;
	[SerializeField]private string prize;
	[SerializeField]private string matchCount;
	[SerializeField]private string prizeCurrency;
	[SerializeField]private string accuracy;
	[SerializeField]private string xp; 
	
	public ThreePCSyncInfo (string nickName, string pic_url, string score, string entryFee, CurrencyType entryFeeCurrency, string matchCount, string accuracy) {
		userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
		AC = PlayerPrefs.GetString("AC_Key");
		
		this.pic_URL = pic_url;
		this.nickName = nickName;
		this.score = score;
		this.prize = entryFee;
		this.matchCount = matchCount;
		this.prizeCurrency = (entryFeeCurrency == CurrencyType.HARD) ? "Diamond" : "Cred";
		this.accuracy = accuracy;

		this.xp = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.XP.ToString();
	}
}
