/*
 * Builds the request bodies for the Auth-based calls. Each class derives from Auth and runs its
 * base constructor first, then sets Action to the call's name and fills its public fields.
 * Numbers, enums and bools are turned into strings, so every field of these requests holds text.
 * The match requests read the current match id, game type, last played arena and rival id from the
 * socket, game, dashboard and rival singletons when they are built, so they must be created while
 * those singletons hold the match in question. The store receipt class stands apart: it is a plain
 * serializable record with no Action.
 */
using UnityEngine;
using System;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;

namespace com.quavovel.bball.api
{
	/* u/matchdetails/save */
	public class MatchDetailsClass : Auth
	{
		public string matchID;
		public string gameType;
		public string arenaID;
		public string rivalID;

		public MatchDetailsClass() : base()
		{
			// The match id is taken from the socket manager's match data at construction, not
			// passed in.
			matchID = Singleton<SocketManager>.Instance.mpdata.M_ID;
			gameType = BManager<GameManager>.Instance.getGameType().ToString();
			// Concatenating with string.Empty turns the stored arena value into its text form; the
			// same idiom is used for the scores and ratings below.
			arenaID = string.Empty + DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
			rivalID = Singleton<RivalData>.Instance.UID;
		}

		/// <summary>
		/// Being nested and derived, it gets the four match fields and the base constructor that
		/// fills them, and only adds its own action name.
		/// </summary>
		public class MatchDetails_Start : MatchDetailsClass
		{
			public MatchDetails_Start() : base()
			{
				Action = "MATCH_START";
			}
		}

		public class MatchDetails_End : MatchDetailsClass
		{
			public string userScore;
			public string rivalScore;
			public string userShotsTaken;
			public string userSuccessfulShots;
			public string rivalShotsTaken;
			public string rivalSuccessfulShots;
			public string userElo;
			public string rivalElo;
			public string userQuit;
			public string rivalQuit;

			/// <summary>
			/// Scores and shot counts come from the two scoreboards passed in, while both ELO
			/// ratings are read from the dashboard and the rival singleton when the object is
			/// built.
			/// </summary>
			public MatchDetails_End(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard, bool userQuit, bool rivalQuit) : base()
			{
				Action = "MATCH_END";
				userScore = string.Empty + userScoreboard.score;
				rivalScore = string.Empty + rivalScoreboard.score;
				userShotsTaken = string.Empty + userScoreboard.shotsTaken;
				userSuccessfulShots = string.Empty + userScoreboard.successfulShots;
				rivalShotsTaken = string.Empty + rivalScoreboard.shotsTaken;
				rivalSuccessfulShots = string.Empty + rivalScoreboard.successfulShots;
				userElo = string.Empty + DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
				rivalElo = string.Empty + Singleton<RivalData>.Instance.ER;
				// bool.ToString gives "True" or "False"; ToLower turns them into "true" or
				// "false".
				this.userQuit = userQuit.ToString().ToLower();
				this.rivalQuit = rivalQuit.ToString().ToLower();
			}
		}
	}

	/* u/purchase/save : what was spent on which item */
	public class SAVE_ITEM_MATRICS : Auth
	{
		public string currencyType;
		public string amount;
		public string ItemName;
		public string Category;

		public SAVE_ITEM_MATRICS(CurrencyType currencyType, float amount, string ItemName, string Category) : base()
		{
			Action = "SAVE_ITEM";
			// The enum member's name is sent, not its number.
			this.currencyType = currencyType.ToString();
			this.amount = amount.ToString();
			this.ItemName = ItemName;
			this.Category = Category;
		}
	}

	/* marchtoglory/getlist */
	public class M2GUnivListAPIParams : Auth
	{
		public string schoolID;

		public M2GUnivListAPIParams() : base()
		{
			Action = "M2G_UNIV_LIST";
			schoolID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId;
		}
	}

	/* convert_stash : sends a stash of the old format to be converted */
	public class NewStashRequestInfo : Auth
	{
		public ProfileData.myStash MyStash;

		public NewStashRequestInfo(ProfileData.myStash myStash) : base()
		{
			Action = "CONVERT_STASH";
			MyStash = myStash;
		}
	}

	/* adm/pushNotification */
	public class PushNotificationInfo : Auth
	{
		public string deviceToken;
		public string pushStatus;
		public string firebaseToken;

		public PushNotificationInfo(string deviceToken, string pushStatus, string firebaseToken) : base()
		{
			// The action is the name of the PUT_DEVICE_KEY enum member rather than a literal as in
			// the other requests.
			Action = RequestType.PUT_DEVICE_KEY.ToString();
			this.deviceToken = deviceToken;
			this.pushStatus = pushStatus;
			this.firebaseToken = firebaseToken;
		}
	}

	/// <summary>
	/// The store receipt of a purchase, as kept for the fraud check.
	/// </summary>
	[Serializable]
	public class iTunesPurchaseReceipt
	{
		public string product_id;
		public string amount;
		public string currency;
		public string quantity;
		public string TransactionID;
	}
}
