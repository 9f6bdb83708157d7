/*
 * Keeps the user's Facebook friends, play-with-friend challenges and gift data in one singleton.
 * Friend lists are built from Graph-style JSON into FriendList entries. Display names arrive
 * separately into parallel name lists, which the lookups index by the same position. Challenges
 * travel as named messages over SocketManager's online-tracker socket. An incoming challenge marks
 * the user busy and shows a toast whose buttons call back here, and an outgoing one schedules a
 * cancel after a timeout. Invites and gifts go through FB.AppRequest, and received gifts are
 * fetched from the dashboard and matched to app friends for names and pictures.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Events;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util;
using com.quavovel.util;

public class FBFriendManager : Singleton<FBFriendManager>
{
	[Serializable]
	public class FriendList
	{
		/// <summary>
		/// Filled with a string both by the JSON parse and by the gift sender data.
		/// </summary>
		public object userName;

		public string userId;

		public string pictureUrl;

		public bool isPicutureSilhouette;

		/// <summary>
		/// Not set by the JSON parse here, so lookups return whatever has been assigned, possibly
		/// null.
		/// </summary>
		public Texture profilePic;

		/// <summary>
		/// Only filled for gift senders, together with type.
		/// </summary>
		public string quantity;

		public string type;
	}

	[Serializable]
	public class FBGifts
	{
		[Serializable]
		public class Gifts
		{
			public string quantity;

			public string senderNickName;

			public string receiverID;

			public string type;

			public string senderID;
		}

		public string status;

		public string statusMsg;

		/// <summary>
		/// Target of JsonUtility.FromJsonOverwrite in getNsetGiftSenderData. The constructor makes
		/// it non-null before the first response.
		/// </summary>
		public List<Gifts> gifts;

		public FBGifts()
		{
			gifts = new List<Gifts>();
		}
	}

	public enum FriendType
	{
		UsingApp,
		Inviteable
	}

	/// <summary>
	/// Key names in the Graph friend JSON. The parsing methods below use the same literals inline.
	/// </summary>
	public const string Data = "data";

	public const string User_ID = "id";

	public const string UserName = "name";

	public const string Picture = "picture";

	public const string URL = "url";

	public const string IsSilhouette = "is_silhouette";

	public FriendList test;

	public List<FriendList> friendList_UsingApp = new List<FriendList>();

	public List<FriendList> friendList_Inviteable = new List<FriendList>();

	public List<string> friendList_Online = new List<string>();

	public List<FriendList> giftSenderList = new List<FriendList>();

	/// <summary>
	/// Parallel to friendList_Inviteable: index i holds the name of entry i, filled by
	/// saveFriendNamesNonAppUsers.
	/// </summary>
	public List<string> nonAppFriendNames = new List<string>();

	/// <summary>
	/// Parallel to friendList_UsingApp: index i holds the name of entry i, filled by
	/// saveFriendNamesAppUsers.
	/// </summary>
	public List<string> appFriendNames = new List<string>();

	/// <summary>
	/// Parallel to giftSenderList. An entry is null when its sender is not found among app friends.
	/// </summary>
	public List<string> giftSenderNames = new List<string>();

	/// <summary>
	/// In NONE mode the user cannot answer incoming challenges. The toast's buttons are disabled
	/// and the challenge declines itself after autoDeclineTimeout seconds.
	/// </summary>
	public PwfChallengeDeclineMode pwfChalDeclineMode = PwfChallengeDeclineMode.NONE;

	public float checkOnlineFriendInterval = 10f;

	/// <summary>
	/// Seconds before an unanswerable challenge toast declines itself.
	/// </summary>
	private float autoDeclineTimeout = 2f;

	private string currentChallengeID = string.Empty;

	private string currentArena = string.Empty;

	/// <summary>
	/// Seconds an outgoing challenge waits before all challenges are cancelled.
	/// </summary>
	private float challengeTimeout = 10f;

	/// <summary>
	/// Backing flag for isUserBusy, set while a received challenge toast is pending.
	/// </summary>
	private bool isChallengePending;

	public static bool pwfActive;

	public bool firstChallengeShown;

	private FBGifts fbGifts = new FBGifts();

	/// <summary>
	/// Toast instance from the latest showChallengeToast, which autoDeclineChallenge acts on.
	/// </summary>
	public GameObject challengeToast;

	/// <summary>
	/// Finds the index in friendList_UsingApp and returns the name at that index in appFriendNames.
	/// Both lists must therefore be in the same order, with appFriendNames at least as long.
	/// Returns null when the ID is absent.
	/// </summary>
	public string GetFriendName_UsingApp(string thisUserId)
	{
		for (int i = 0; i < friendList_UsingApp.Count; i++)
		{
			if (friendList_UsingApp[i].userId == thisUserId)
			{
				return appFriendNames[i];
			}
		}
		Debug.Log("No Userid Found");
		return null;
	}

	/// <summary>
	/// Same index lookup as above, pairing friendList_Inviteable with nonAppFriendNames.
	/// </summary>
	public string GetFriendName_Inviteable(string thisUserId)
	{
		for (int i = 0; i < friendList_Inviteable.Count; i++)
		{
			if (friendList_Inviteable[i].userId == thisUserId)
			{
				return nonAppFriendNames[i];
			}
		}
		Debug.Log("No Userid Found");
		return null;
	}

	/// <summary>
	/// Returns null both when the ID is absent and when its picture has not been assigned yet.
	/// </summary>
	public Texture GetFriendProfilePic_UsingApp(string thisUserId)
	{
		for (int i = 0; i < friendList_UsingApp.Count; i++)
		{
			if (friendList_UsingApp[i].userId == thisUserId)
			{
				return friendList_UsingApp[i].profilePic;
			}
		}
		Debug.Log("No Userid Found");
		return null;
	}

	public Texture GetFriendProfilePic_Inviteable(string thisUserId)
	{
		for (int i = 0; i < friendList_Inviteable.Count; i++)
		{
			if (friendList_Inviteable[i].userId == thisUserId)
			{
				return friendList_Inviteable[i].profilePic;
			}
		}
		Debug.Log("No Userid Found");
		return null;
	}

	/// <summary>
	/// Rebuilds the app friend list from the JSON's data array. It then starts picture downloads
	/// and refreshes gift senders, whose pictures and names are looked up from this list.
	/// </summary>
	public void InitializeFriendList_UsingApp(JSONObject jsonData)
	{
		friendList_UsingApp.Clear();
		for (int i = 0; i < jsonData.GetField("data").Count; i++)
		{
			FriendList friendList = new FriendList();
			// ToString on a JSON string keeps its quotes, which Trim removes.
			friendList.userId = jsonData.GetField("data")[i].GetField("id").ToString().Trim('"');
			friendList.userName = jsonData.GetField("data")[i].GetField("name").ToString().Trim('"');
			friendList.isPicutureSilhouette = (bool)jsonData.GetField("data")[i].GetField("picture").GetField("data").GetField("is_silhouette");
			friendList.pictureUrl = jsonData.GetField("data")[i].GetField("picture").GetField("data").GetField("url").ToString()
				.Trim('"');
			// Removes the backslashes left by escaped slashes in the URL.
			friendList.pictureUrl = friendList.pictureUrl.Replace("\\", string.Empty);
			friendList_UsingApp.Add(friendList);
		}
		Singleton<ProfilePictureDownloadManager>.Instance.DownloadFriendProfilePicture_UsingApp();
		getNsetGiftSenderData(delegate(string result)
		{
		});
	}

	/// <summary>
	/// Same parsing as the app list, but it starts the inviteable picture downloads and does not
	/// refresh gifts.
	/// </summary>
	public void InitializeFriendList_Invitable(JSONObject jsonData)
	{
		friendList_Inviteable.Clear();
		for (int i = 0; i < jsonData.GetField("data").Count; i++)
		{
			FriendList friendList = new FriendList();
			friendList.userId = jsonData.GetField("data")[i].GetField("id").ToString().Trim('"');
			friendList.userName = jsonData.GetField("data")[i].GetField("name").ToString().Trim('"');
			friendList.isPicutureSilhouette = (bool)jsonData.GetField("data")[i].GetField("picture").GetField("data").GetField("is_silhouette");
			friendList.pictureUrl = jsonData.GetField("data")[i].GetField("picture").GetField("data").GetField("url").ToString()
				.Trim('"');
			friendList.pictureUrl = friendList.pictureUrl.Replace("\\", string.Empty);
			friendList_Inviteable.Add(friendList);
		}
		Singleton<ProfilePictureDownloadManager>.Instance.DownloadFriendProfilePicture_Inviteable();
	}

	/// <summary>
	/// Replaces nonAppFriendNames with the name of each entry in the response's data array, in
	/// response order. A missing name adds an empty string, so positions stay aligned.
	/// </summary>
	public void saveFriendNamesNonAppUsers(string result)
	{
		nonAppFriendNames.Clear();
		Dictionary<string, object> dictionary = Json.Deserialize(result) as Dictionary<string, object>;
		List<object> list = new List<object>();
		list = (List<object>)dictionary["data"];
		int count = list.Count;
		Debug.Log("NON app users, _friendCount ... " + count);
		for (int i = 0; i < count; i++)
		{
			string dataValueForKey = getDataValueForKey((Dictionary<string, object>)list[i], "id");
			string dataValueForKey2 = getDataValueForKey((Dictionary<string, object>)list[i], "name");
			nonAppFriendNames.Add(dataValueForKey2);
			Debug.Log(i + "/" + count + " " + nonAppFriendNames[i]);
		}
	}

	/// <summary>
	/// Same as above for app users, filling appFriendNames.
	/// </summary>
	public void saveFriendNamesAppUsers(string result)
	{
		appFriendNames.Clear();
		Dictionary<string, object> dictionary = Json.Deserialize(result) as Dictionary<string, object>;
		List<object> list = new List<object>();
		list = (List<object>)dictionary["data"];
		int count = list.Count;
		Debug.Log("App Users, _friendCount ... " + count);
		for (int i = 0; i < count; i++)
		{
			string dataValueForKey = getDataValueForKey((Dictionary<string, object>)list[i], "id");
			string dataValueForKey2 = getDataValueForKey((Dictionary<string, object>)list[i], "name");
			appFriendNames.Add(dataValueForKey2);
			Debug.Log(i + "/" + count + " " + appFriendNames[i]);
		}
	}

	/// <summary>
	/// Returns an empty string when the key is absent. A present value that is not a string fails
	/// the cast.
	/// </summary>
	private string getDataValueForKey(Dictionary<string, object> dict, string key)
	{
		object value;
		if (dict.TryGetValue(key, out value))
		{
			return (string)value;
		}
		return string.Empty;
	}

	/// <summary>
	/// Clears only the two friend lists. The name lists and gift data are left as they are.
	/// </summary>
	public void ResetData()
	{
		friendList_UsingApp.Clear();
		friendList_Inviteable.Clear();
	}

	/// <summary>
	/// Ignored while another received challenge is pending, so only one is handled at a time.
	/// </summary>
	public void showChallengeToast(string challengeID, string arenaStr, string senderID)
	{
		if (!isUserBusy())
		{
			GoogleAnalyticsManager.Instance.LogScreen("Play Request Shown");
			// Tells the online tracker the user is busy before the toast is built.
			setUserBusy(true);
			currentChallengeID = challengeID;
			currentArena = arenaStr;
			string userName = GetFriendName_UsingApp(senderID);
			Texture friendProfilePic_UsingApp = GetFriendProfilePic_UsingApp(senderID);
			ArenaSelection arenaData = Singleton<ItemsDataManager>.Instance.arenaDataClass.ReturnArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, int.Parse(arenaStr));
			string title = arenaData.title;
			int count = arenaData.coinCost.count;
			// The prize shown is twice the arena's coin entry cost: an entry of 50 shows a prize
			// of 100.
			int num = count * 2;
			challengeToast = UnityEngine.Object.Instantiate(Singleton<UIManager>.Instance.fbPWFChallengeUIManager.gameObject);
			// Passing false keeps the prefab's local layout under the canvas instead of its world
			// position.
			challengeToast.transform.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform, false);
			challengeToast.GetComponent<FBPWFChallengeUIManager>().SetData(userName, title, count + string.Empty, num + string.Empty, friendProfilePic_UsingApp);
			// In NONE mode SetData has disabled the buttons, so the challenge declines itself
			// after autoDeclineTimeout.
			if (pwfChalDeclineMode == PwfChallengeDeclineMode.NONE)
			{
				Invoke("autoDeclineChallenge", autoDeclineTimeout);
			}
		}
	}

	private void autoDeclineChallenge()
	{
		// Goes through the toast so it plays its exit animation before the decline is sent.
		challengeToast.GetComponent<FBPWFChallengeUIManager>().OnChallengeDeclined();
	}

	/// <summary>
	/// Uses the arena and challenge ID stored by showChallengeToast.
	/// </summary>
	public void onChallengeAccepted()
	{
		ArenaSelection arenaData = Singleton<ItemsDataManager>.Instance.arenaDataClass.ReturnArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, int.Parse(currentArena));
		int softCurrency = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency;
		int count = arenaData.coinCost.count;
		// With too little soft currency it declines, resets the challenge mode to normal, returns
		// to the home screen and opens the cred boost offer.
		if (count > softCurrency)
		{
			Singleton<M2GManager>.Instance.playSlideDownAnimation();
			onChallengeDeclined();
			BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
			Singleton<UIManager>.Instance.gameUIManager.SetActive(true);
			Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(true);
			Singleton<UIManager>.Instance.gameUIManager.switchToHome(true);
			Singleton<UIManager>.Instance.gameUIManager.mZone.topBar.mObj.SetActive(true);
			Singleton<UIManager>.Instance.gameUIManager.credboostManager.OnCredBoostClick();
		}
		else
		{
			GoogleAnalyticsManager.Instance.LogScreen("Play Request Accepted");
			sendFriendlyMatchConfirmation(currentChallengeID);
		}
	}

	public void onChallengeDeclined()
	{
		// Clears the busy flag so the next challenge can be shown, then rejects the stored
		// challenge.
		setUserBusy(false);
		GoogleAnalyticsManager.Instance.LogScreen("Play Request Rejected");
		declineChallengeRequest(currentChallengeID);
	}

	/// <summary>
	/// Scheduled by ChallegeOnlineFriend. It cancels every outgoing challenge and makes the friend
	/// UI responsive again.
	/// </summary>
	private void cancelChallengeAfterTimeout()
	{
		Singleton<SocketManager>.Instance.sendMessage(Singleton<SocketManager>.Instance.socketOnlineTracker, "Friend_Challenge_Cancel_ALL");
		Singleton<UIManager>.Instance.fbPWFUImanager.MakeResponsiveUI();
	}

	/// <summary>
	/// Rejects the stored challenge without clearing the busy flag or logging.
	/// </summary>
	public void declineChallenge()
	{
		declineChallengeRequest(currentChallengeID);
	}

	/// <summary>
	/// Keeps the local flag and the status sent to the online tracker in step.
	/// </summary>
	public void setUserBusy(bool isBusy)
	{
		isChallengePending = isBusy;
		if (isBusy)
		{
			Singleton<SocketManager>.Instance.sendMessage(Singleton<SocketManager>.Instance.socketOnlineTracker, "I_AM_BUSY");
		}
		else
		{
			Singleton<SocketManager>.Instance.sendMessage(Singleton<SocketManager>.Instance.socketOnlineTracker, "I_AM_NOT_BUSY");
		}
	}

	public bool isUserBusy()
	{
		return isChallengePending;
	}

	public void declineChallengeRequest(string challengeID)
	{
		string socketInfoData = Singleton<SocketManager>.Instance.getSocketInfoData(challengeID);
		Singleton<SocketManager>.Instance.sendMessage(Singleton<SocketManager>.Instance.socketOnlineTracker, "Friend_Challenge_Rejected", socketInfoData);
	}

	/// <summary>
	/// Sends a challenge with an empty challenge ID and the friend's FB ID. It then schedules a
	/// cancel in challengeTimeout seconds unless cancelTimeoutInvoke stops it first.
	/// </summary>
	public void ChallegeOnlineFriend(string friendFbID)
	{
		GoogleAnalyticsManager.Instance.LogScreen("Play request sent");
		string socketInfoData = Singleton<SocketManager>.Instance.getSocketInfoData(string.Empty, friendFbID);
		Singleton<SocketManager>.Instance.sendMessage(Singleton<SocketManager>.Instance.socketOnlineTracker, "Friend_Challenge", socketInfoData);
		Debug.LogError("[Data" + socketInfoData);
		Invoke("cancelChallengeAfterTimeout", challengeTimeout);
	}

	/// <summary>
	/// Stops the pending timeout cancel. Without this call, cancelChallengeAfterTimeout still runs.
	/// </summary>
	public void cancelTimeoutInvoke()
	{
		CancelInvoke("cancelChallengeAfterTimeout");
	}

	public void sendFriendlyMatchConfirmation(string challengeID)
	{
		string socketInfoData = Singleton<SocketManager>.Instance.getSocketInfoData(challengeID);
		Singleton<SocketManager>.Instance.sendMessage(Singleton<SocketManager>.Instance.socketOnlineTracker, "Friend_Challenge_Accepted", socketInfoData);
	}

	/// <summary>
	/// Sends a Facebook app request with no action type, filters or recipient limit. The callback
	/// only logs the outcome.
	/// </summary>
	public void InviteFriends(List<string> inviteRecipient)
	{
		string title;
		string message;
		string text = string.Empty;
		title = "Play basketball with me!";
		message = "Basketball Game ! Check it out.";
		FB.AppRequest(message, inviteRecipient, null, null, null, text, title, InviteFrndsCallback);
	}

	private void InviteFrndsCallback(IAppRequestResult result)
	{
		Debug.Log("AppRequestCallback " + result.RawResult);
		if (result.Error != null)
		{
			Debug.LogError(result.Error);
			return;
		}
		Debug.Log(result.RawResult);
		object value;
		// A cancelled key is logged as a cancel. Otherwise a did_complete key without a request
		// key is logged as success.
		if (result.ResultDictionary.TryGetValue("cancelled", out value))
		{
			Debug.Log("Request cancelled");
		}
		else if (!result.ResultDictionary.TryGetValue("request", out value) && result.ResultDictionary.TryGetValue("did_complete", out value))
		{
			Debug.Log("Request Successful");
		}
	}

	public void SendGift(List<string> giftRecipient)
	{
		string id = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData.ID;
		// Passes "10" as the request's data payload.
		FB.AppRequest("Here's is Free Coins for Collge Basketball MVP! Play with me!", giftRecipient, null, null, null, "10", "Send Free Coins for Basketball", delegate(IAppRequestResult result)
		{
			Debug.Log("Result" + result);
		});
	}

	public void AskGift(string id)
	{
		string id2 = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData.ID;
		List<string> susInvited = new List<string> { id };
		// Sends an ASKFOR request to the single given friend, with the user's own FB ID as the
		// object ID.
		FB.AppRequest("Here, take this life!", OGActionType.ASKFOR, id2, susInvited, "this is just testing data", "Send a life to your friend", delegate(IAppRequestResult result)
		{
			Debug.Log("Result" + result);
		});
	}

	/// <summary>
	/// Fetches gifts from the dashboard and rebuilds giftSenderList and giftSenderNames with
	/// matching indexes. It then updates the gift button with the gift count and passes the raw
	/// result to onComplete.
	/// </summary>
	public void getNsetGiftSenderData(UnityAction<string> onComplete)
	{
		Singleton<DashboardManager>.Instance.getGift(delegate(string result)
		{
			// Cleared first, so a response without a gifts array leaves no entries from the
			// previous fetch.
			fbGifts.gifts.Clear();
			JsonUtility.FromJsonOverwrite(result, fbGifts);
			Singleton<FBFriendManager>.Instance.giftSenderList.Clear();
			Singleton<FBFriendManager>.Instance.giftSenderNames.Clear();
			for (int i = 0; i < fbGifts.gifts.Count; i++)
			{
				FriendList friendList = new FriendList();
				friendList.userId = fbGifts.gifts[i].senderID;
				friendList.userName = fbGifts.gifts[i].senderNickName;
				friendList.quantity = fbGifts.gifts[i].quantity;
				friendList.type = fbGifts.gifts[i].type;
				// Picture and name come from the app friend list, so they are null for senders not
				// found there.
				friendList.profilePic = Singleton<FBFriendManager>.Instance.GetFriendProfilePic_UsingApp(fbGifts.gifts[i].senderID);
				Singleton<FBFriendManager>.Instance.giftSenderList.Add(friendList);
				Singleton<FBFriendManager>.Instance.giftSenderNames.Add(Singleton<FBFriendManager>.Instance.GetFriendName_UsingApp(fbGifts.gifts[i].senderID));
			}
			Singleton<UIManager>.Instance.gameUIManager.CheckGiftButtonStatus(fbGifts.gifts.Count);
			onComplete(result);
		});
	}

	/// <summary>
	/// When Facebook is logged out it cancels any scheduled call of itself, which stops the
	/// polling. Otherwise it asks the tracker for online friends.
	/// </summary>
	public void checkOnlineFriends()
	{
		if (!Singleton<FacebookManager>.Instance.IsFBLoggedIn())
		{
			CancelInvoke("checkOnlineFriends");
		}
		else
		{
			Singleton<SocketManager>.Instance.sendMessage(Singleton<SocketManager>.Instance.socketOnlineTracker, "Friend_Get_Online_Friends");
		}
	}
}
