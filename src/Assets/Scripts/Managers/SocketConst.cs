/*
 * Defines the socket connection names, WebSocket addresses, event action names and in-game message
 * tags used by the multiplayer and play-with-friends code. SocketRequestInfo builds a matchmaking
 * request in one go: player appearance and rating go into Features, bot and quick-match choices
 * into Preferences, and a friend preference is built from the DashboardManager profile at
 * construction time. IamOnlineActiondData copies the current Facebook access token when it is
 * created. The remaining classes are plain serializable shapes with no behaviour.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.data;
using com.quavovel.bball.util;
using com.quavovel.bball.api;



namespace com.quavovel.bball.api
{
	/// <summary>
	/// Fields declared static but not const can be reassigned at runtime, while the const ones are
	/// fixed at compile time.
	/// </summary>
	public class SocketConst
	{
		public static string PUBLIC_DNS = "PublicServerSocket";
		public const string Monitor_DNS = "MonitorDns";
		public static string MULTIPLAYER_HUB_DNS = "MPHubSocket";
		/// <summary>
		/// The query string selects protocol revision 4 of the socket.io engine and forces a direct
		/// WebSocket transport.
		/// </summary>
		public static string PUBLIC_URL = "wss://203.0.113.10:3000/socket.io/?EIO=4&transport=websocket";
	    public const string MULTIPLAYER_MONITOR_URL = "wss://monitor.example/socket.io/?EIO=4&transport=websocket";
		public static string MULTIPLAYER_HUB_URL = "wss://hub.example/socket.io/?EIO=4&transport=websocket";
		
		public static string ACTION_OPEN = "open";
		public static string ACTION_ERROR = "error";
		public static string ACTION_CLOSE = "close";
		public static string ACTION_LEAVE = "Leave";
		public static string ACTION_JOIN = "Join";
		public static string ACTION_FIND = "Find";
		public static string ACTION_TELL = "Tell";
		public static string ACTION_SHOOT = "Shoot";
		public static string ACTION_BLOCK = "Block";
		public static string ACTION_MOVE = "Move";
		public static string ACTION_CHAT = "Chat";
		public static string ACTION_READY_TO_PLAY = "ReadyToPlay";
		public static string ACTION_OTHER = "Other";
		public static string ACTION_LISTEN = "Listen";
		public static string ACTION_LISTEN_SHOOT = "ListenShoot";
		public static string ACTION_LISTEN_BLOCK = "ListenBlock";
		public static string ACTION_LISTEN_MOVE = "ListenMove";

		/// <summary>
		/// ACTION_LISTEN_* names pair with the plain action names above, one name to send an event
		/// and one to listen for it.
		/// </summary>
		public static string ACTION_LISTEN_OTHER = "ListenOther";
		public static string ACTION_LISTEN_REMATCH = "ListenRematch";
		public static string ACTION_LISTEN_REMATCH_RESPONSE = "RematchResponse";
		
		public static string ACTION_LISTEN_CHAT = "ListenChat";
		public static string ACTION_LISTEN_READY_TO_PLAY = "ListenReadyToPlay";
		
		public static string ACTION_HUB_CIRCLE_CLOSED = "HUBCircleClosed";
		public static string ACTION_HUB_CIRCLE_FOUND = "HUBCircleFound";
		public static string ACTION_SERVER_CIRCLE_FOUND = "CircleFound";
		public static string ACTION_SERVER_CIRCLE_CLOSED = "CircleClosed";
		public static string ACTION_YOU_LEFT = "YouLeft";
		public static string ACTION_PLAYER_LEFT = "PlayerLeft";
		public static string ACTION_REMATCH = "Rematch";
		public static string ACTION_NEW_PLAYER_JOINED = "NewPlayerJoined";
		public static string ACTION_ALINK_MESSAGE="AlinkMessage";
		public static string ACTION_ALINK_DISCONNECTED="AlinkDisconnected";
		/// <summary>
		/// Payload values for a rematch answer, as opposed to event names.
		/// </summary>
		public static string REMATCH_TASK_ACCEPT = "accept";
		public static string REMATCH_TASK_DECLINE = "decline";
		public const string ACTION_Friend_Challenge = "Friend_Challenge";
		public const string ACTION_Friend_Challenge_Accepted = "Friend_Challenge_Accepted";
		public const string ACTION_Friend_Challenge_Rejected = "Friend_Challenge_Rejected";
		public const string ACTION_Friend_Challenge_Cancelled = "Friend_Challenge_Cancel_ALL";
		public const string ACTION_Friend_Get_Pending_Challenge = "Friend_Get_Pending_Challenge";
		public const string ACTION_Friend_Get_Accepted_Challenge = "Friend_Get_Accepted_Challenge";
		public const string ACTION_PWF_Challenge = "PWF_Challenge";
		public const string ACTION_PWF_Challenge_Accepted = "PWF_Challenge_Accept";
		public const string ACTION_PWF_Challenge_Rejected = "PWF_Challenge_Reject";
		public const string ACTION_PWF_Challenge_Cancelled = "PWF_Challenge_Cancelled";
		public const string ACTION_PWF_Challenge_Friend_Busy = "PWF_Challenge_Friend_Busy";
		public const string ACTION_PWF_Response_Pending_Challenge = "PWF_Response_Pending_Challenge";
		public const string ACTION_PWF_Response_Accepted_Challenge = "PWF_Response_Accepted_Challenge";

		public const string ACTION_Friend_Get_Online_Friends = "Friend_Get_Online_Friends";
		public const string ACTION_Current_Online_Friend = "Current_Online_Friend";
		public const string ACTION_I_AM_ONLINE="I_AM_ONLINE";

		public const string ACTION_PWF_I_AM_BUSY = "I_AM_BUSY";
		public const string ACTION_PWF_I_AM_NOT_BUSY = "I_AM_NOT_BUSY";

	

		/// <summary>
		/// Both messages begin with a space, so a name placed directly before them stays separated.
		/// </summary>
		public static string PWF_DECLINE_MSG = " DECLINED YOUR REQUEST!";
		public static string PWF_BUSY_MSG = " ALREADY HAS A CHALLENGE PENDING!";


		/// <summary>
		/// Tags carried inside the "Other" action for score sync, ending a game, the last shot,
		/// boosts and shot position.
		/// </summary>
		public static string OTHER_MSG_SCORE = "msg_score_sync";
		public static string OTHER_MSG_ASK_RIVAL_SCORE = "msg_rival_score_ask";
		public static string OTHER_MSG_GAME_KILL = "msg_game_kill";
	    public static string OTHER_MSG_LAST_SHOT_START = "msg_last_shot_start";
	    public static string OTHER_MSG_LAST_SHOT_END = "msg_last_shot_end";
		public static string OTHER_MSG_BOOST = "msg_boost_active";
		public static string BACKBOARD_BONUS_TIMER = "backboard_bonus_timers";
		public static string SHOT_POSITION_INDEX = "shot_position_index";

	}

	/// <summary>
	/// Matchmaking request payload. Its fields are public so a serializer can read them.
	/// </summary>
	[System.Serializable]
	public class SocketRequestInfo{
			//For find
			public string CID;
			[System.Serializable]
			public class Features
			{
				public string UN;
				public string CH;
				public string AR;
				public int PL;
				public string SC;
				public string UID;
				public string DN;
				public string NN;
				public int ER;
				public string sbID;
				public int BL;
				public string J_Id;
				public string P_Id;
				public string S_Id;
				public string SKIN;
				public int AVATAR;
				public int SHOOT_MODE;
				public string proPic_URL;
				/// <summary>
				/// Flags are sent as strings. isM2GMatch defaults to "N" and is overwritten by the
				/// full constructor, while boostTapCount keeps "0" unless it is set later.
				/// </summary>
				public string isM2GMatch = "N";
				public int mFee;
				public string boostTapCount = "0";
			}
			[System.Serializable]
			public class Preferences{
				public string UN;
				public Bot bot;
				public int quickMatch;
				/// <summary>
				/// Creating Bot here guarantees `bot` is non-null, which the full constructor
				/// relies on when it writes picBot and botID.
				/// </summary>
				public Preferences()
				{
					bot = new Bot();
				}
			}
			[System.Serializable]
			public class Bot
			{
				public int picBot;
				public int botID;
			}
			public Preferences preferences;
			public Features features;
			//For find end
			public SendDataToFriend.Preference preference;
			public string challengeID;
			/// <summary>
			/// Leaves features, preferences and preference all null.
			/// </summary>
			public SocketRequestInfo()
			{
			}
			/// <summary>
			/// Fills every Features field except boostTapCount. It also fills Preferences, builds
			/// the friend preference and stores the challenge ID. prefferredUniv must not be null
			/// because its Length is read; the empty default leaves preferences.UN null. Note the
			/// mapping: chllng goes to CH, univ to UN and shortsId to P_Id.
			/// </summary>
			public SocketRequestInfo(string cid, string univ, string arena, string chllng, int level,string scanCode, string uid, string dns, string nn, int eloRating, string selectedBallID, string jerseyId, string shortsId, string shoesId, string skin, int avatar, int shootMode, string proPic_URL, string _isM2GMatch, int matchFees, int picBot, int botID, int ballLevel, int quickMatch, string prefferredUniv="" , string challID = "", string frndFbID = "")
			{
				
				this.features	=	new Features();
					this.features.UN = univ;
					this.features.AR = arena;
					this.features.CH = chllng;
					this.features.PL = level;
					this.features.SC = scanCode;
					this.features.UID = uid;
					this.features.DN = dns;
					this.CID = cid;
					this.features.NN = nn;
					this.features.ER = eloRating;
					this.features.sbID = selectedBallID;
					this.features.J_Id = jerseyId;
					this.features.P_Id = shortsId;
					this.features.S_Id = shoesId;
					this.features.SKIN = skin;
					this.features.AVATAR = avatar;
					this.features.SHOOT_MODE = shootMode;
					this.features.proPic_URL = proPic_URL;
					this.features.isM2GMatch = _isM2GMatch;
					this.features.mFee = matchFees;
					this.features.BL = ballLevel;

				this.preferences	=	new Preferences();
					preferences.bot.picBot = picBot;
					preferences.bot.botID = botID;
					preferences.quickMatch = quickMatch;
					if(prefferredUniv.Length>0) preferences.UN = prefferredUniv;
				
				// Reads the user's Facebook ID and last played arena from the DashboardManager
				// singleton. The dashboard info, profile, Facebook profile and stats must all be
				// loaded before this point, or the chain throws.
				this.preference = new SendDataToFriend.Preference(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData.ID,frndFbID,Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena.ToString());
				this.challengeID = challID;
			}
	}
}
namespace com.quavovel.bball.api
{
	[System.Serializable]
	public class IamOnlineActiondData
	{
		public string fbID;
		public string fb_access_token;
		/// <summary>
		/// Must run after a Facebook login, since it reads the current access token. The token
		/// string is copied at construction, so a later token refresh does not update this object.
		/// </summary>
		public IamOnlineActiondData (string fbID)
		{
			this.fbID = fbID;
			this.fb_access_token = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
			
		}
	}
}
namespace com.quavovel.bball.api
{
	/// <summary>
	/// Friend challenge record: two player fields, the arena, an ID, a challenge ID and a DN value.
	/// </summary>
	[System.Serializable]
	public class GetDataForFriendChallenge{
		public string P1;
		public string P2;
		public string Arena;
		public string _id;
		public string CID;
		public string DN;
	}

	/// <summary>
	/// Online friend list; Facebook.active holds an array of strings.
	/// </summary>
	[System.Serializable]
	public class OnlineActiveFriend{
		public class Facebookl{
			public string[] active;
		}
		
		public  Facebookl Facebook;
	}
}
