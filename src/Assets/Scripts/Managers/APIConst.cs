/*
 * Central table of server endpoints, asset locations, preference keys, analytics labels and other
 * fixed strings. The static `environment` field drives every environment-dependent getter. Each
 * getter re-reads it on every call, copies the matching DEV or PROD constant into its backing
 * field and returns it, so changing `environment` at runtime takes effect on the next read.
 * Relative endpoint properties append a path to BASE_URL, so they follow the same switch. KEY, IV
 * and the nested Encrypt properties instead compute their value on first access and then keep
 * returning the cached result.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.data;
using com.quavovel.bball.api;
using Facebook.Unity;
using System;
using System.Text;

namespace com.quavovel.bball.api
{
	public class APIConst
	{
		public const string ASSETBUNDLE_LIST_URL = "AssetBundle/aburl_list_and";
		/// <summary>
		/// Read by every environment-dependent getter in this class and by
		/// APIFileName.DASHBOARD_INFO; defaults to PROD. A value that is neither DEV nor PROD
		/// leaves each backing field holding whatever it held last, starting from the initial
		/// values below.
		/// </summary>
		public static BuildEnvironment environment = BuildEnvironment.PROD;
		/// <summary>
		/// Initial values matter only while `environment` is neither DEV nor PROD. Base URL and
		/// items data start at their PROD constants, while the gear and university branding fields
		/// start at their DEV constants.
		/// </summary>
		private static string _BASE_URL = PROD_URL;
		private static string _GEAR_URL = DEV_GEAR_URL;
		private static string _UNIVBRANDING_URL = DEV_UNIVBRANDING_URL;
		private static string _BASE_ITEMSDATA = PROD_ITEMSDATA;
		/// <summary>
		/// Re-selects the name on each read and stores it in _BASE_ITEMSDATA before returning it.
		/// For example, DEV yields "ItemsData" and PROD yields "ItemsDataProd2".
		/// </summary>
		public static string ITEMSDATA_FILENAME
		{
			get 
			{
				if(environment==BuildEnvironment.DEV)
				{
					_BASE_ITEMSDATA=DEV_ITEMSDATA;
				}
				else if(environment==BuildEnvironment.PROD)
				{
					_BASE_ITEMSDATA=PROD_ITEMSDATA;
				}
				return _BASE_ITEMSDATA;
			}
		}
		private const string LOCAL_URL = "http://192.168.100.81/thecage/public/";
		
		private const string DEV_URL = "https://dev.api.example/";
		private const string DEV_AB_URL = "https://dev-assets.example/bBall_2K_16/";
		/// <summary>
		/// Starts at the DEV asset bundle location. Like the other backing fields, it is
		/// overwritten on the first read of ASSETBUNDLE_URL_PREFIX under DEV or PROD.
		/// </summary>
		private static string _BASE_ASSETBUNDLE_URL = DEV_AB_URL;
		
		
		
		
		private const string DEV_ITEMSDATA = "ItemsData";
		
		/// <summary>
		/// Asset bundle location prefix, chosen from `environment` in the same way as BASE_URL.
		/// </summary>
		public static string ASSETBUNDLE_URL_PREFIX
		{
			get 
			{
				
				if (environment == BuildEnvironment.DEV) {
					_BASE_ASSETBUNDLE_URL = DEV_AB_URL;
				} else if (environment == BuildEnvironment.PROD) {
					_BASE_ASSETBUNDLE_URL = PROD_AB_URL;
				}
	
				return _BASE_ASSETBUNDLE_URL;
			}
			// The assigned value is discarded. The setter only re-derives the backing field from
			// `environment`, exactly as the getter does, so assignment cannot point bundles at a
			// different host.
			set 
			{
				if (environment == BuildEnvironment.DEV) {
					_BASE_ASSETBUNDLE_URL = DEV_AB_URL;
				} else if (environment == BuildEnvironment.PROD) {
					_BASE_ASSETBUNDLE_URL = PROD_AB_URL;
				}
			}
		}
		
		private const string PROD_URL = "https://api.example/";
		private const string PROD_AB_URL = "http://media.example/bBall_2k_16_st/";
		private const string PROD_ITEMSDATA = "ItemsDataProd2";
		public static string BASE_URL
		{
			get 
			{
				if (environment == BuildEnvironment.DEV) {
					_BASE_URL = DEV_URL;
				} else if (environment == BuildEnvironment.PROD) {
					_BASE_URL = PROD_URL;
				}
				
				return _BASE_URL;
			}
		}

		private const string DEV_GEAR_URL = "https://dev-assets.example/bBall_2K_16/Gears/";
		private const string PROD_GEAR_URL = "http://media.example/bBall_2K_16/Gears/";
		/// <summary>
		/// Gear asset folder, switched by `environment`; the getter also writes the chosen value
		/// into _GEAR_URL.
		/// </summary>
		public static string GEAR_URL
		{
			get 
			{
				if (environment == BuildEnvironment.DEV) {
					_GEAR_URL = DEV_GEAR_URL;
				} else if (environment == BuildEnvironment.PROD) {
					_GEAR_URL = PROD_GEAR_URL;
				}
				
				return _GEAR_URL;
			}
		}
		
		private const string DEV_UNIVBRANDING_URL = "https://dev-assets.example/bBall_2K_16/UniversityBranding/";
		private const string PROD_UNIVBRANDING_URL = "http://media.example/bBall_2K_16/UniversityBranding/";
		/// <summary>
		/// University branding asset folder, switched by `environment` in the same way as GEAR_URL.
		/// </summary>
		public static string UNIVBRANDING_URL
		{
			get 
			{
				if (environment == BuildEnvironment.DEV) {
					_UNIVBRANDING_URL = DEV_UNIVBRANDING_URL;
				} else if (environment == BuildEnvironment.PROD) {
					_UNIVBRANDING_URL = PROD_UNIVBRANDING_URL;
				}
				
				return _UNIVBRANDING_URL;
			}
		}

		private static byte[] _IV;
		/// <summary>
		/// The base64 text is decoded, turned into a UTF-8 string and back into bytes, and the
		/// result is cached in _IV. Later reads return the same array instance, so a caller that
		/// modifies the returned array changes it for every other caller too.
		/// </summary>
		public static byte[] IV
		{
			get
			{
				string IV_str64 = "Q0JNVlAtU3RhbmRJbi1JVg==";
				_IV = _IV ?? Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(Convert.FromBase64String(IV_str64)));
				return _IV;
			}
		}
		
		private static byte[] _KEY;
		/// <summary>
		/// Built and cached like IV: decoded once on first read, then the same byte array is
		/// returned on every later read.
		/// </summary>
		public static byte[] KEY
		{
			get
			{
				string KEY_str64 = "Q29sbGVnZUJhc2tldGJhbGxNVlAtU3RhbmRJbktleTE=";
				_KEY = _KEY ?? Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(Convert.FromBase64String(KEY_str64)));
				return _KEY;
			}
		}

		/// <summary>
		/// Each endpoint below is rebuilt on every read from the current BASE_URL, so it follows a
		/// change of `environment` without any refresh step.
		/// </summary>
		public static string Registration_URL
		{
			get
			{
				return  BASE_URL+ "u/reg";
			}
		}
		public static string SOCIAL_REG_URL
		{
			get
			{
				return  BASE_URL+ "s/registraion";
			}
		}
		public static string LOGIN_URL
		{
			get
			{
				return  BASE_URL+ "u/login";
			}
		}
		public static string DASHBOARD_URL
		{
			get
			{
				return  BASE_URL+ "adm/dash";
			}
		}		
		public static string FORGOT_PASSWORD_URL
		{
			get
			{
				return  BASE_URL+ "u/forgotpassword";
			}
		}
		public static string RESEND_ACTIVATION_URL
		{
			get
			{
				return  BASE_URL+ "u/resendactivation";
			}
		}
		public static string SYNC_DATA_URL
		{
			get
			{
				return  BASE_URL+ "adm/dash/u/sync";
			}
		}
		public static string SYNC_PURCHASED_ORDER_URL
		{
			get
			{
				return  BASE_URL+ "adm/u/orders";
			}
		}
		public static string IAP_BENEFITS_CONFIRM_URL
		{
			get
			{
				// Unlike most paths here, this one begins with a slash and is appended to BASE_URL
				// unchanged.
				return  BASE_URL+ "/order/markcomplete";
			}
		}
		public static string TOURNAMENT_URL
		{
			get
			{
				return BASE_URL+"tour/leaderBoard";
			}
		}
		public static string M2G_SYNC_LEADERBOARD_URL
		{
			get
			{
				return BASE_URL+"marchtoglory/syncleaderboard";
			}
		}
		public static string M2G_GET_LEADERBOARD_URL
		{
			get
			{
				return BASE_URL+"marchtoglory/getleaderboard";
			}
		}
		public static string M2G_GET_PREVIOUS_LEADERBOARD_URL
		{
			get
			{
				return BASE_URL+"marchtoglory/getprevleaderboard";
			}
		}
		public static string M2G_GET_USERINFO_URL
		{
			get
			{
				return BASE_URL+"marchtoglory/getuserinfo";
			}
		}
		public static string GET_MATCHDETAILS_URL
		{
			get
			{
				return  BASE_URL+ "u/matchdetails/save";
			}
		}

		public static string GET_FTUESCREENSMETRICS_URL
		{
			get
			{
				return  BASE_URL+ "u/ftuescreens/save";
			}
		}

		public static string GET_M2GUNIVLIST_URL
		{
			get
			{
				return  BASE_URL+ "/marchtoglory/getlist";
			}
		}

		public static string GET_SAVEITEMS_URL
		{
			get
			{
				return  BASE_URL+ "u/purchase/save";
			}
		}

		/// <summary>
		/// Returns the same address as SYNC_DATA_URL; promotions and dashboard sync share one
		/// endpoint.
		/// </summary>
		public static string GET_PROMOTIONS_SYNC_URL
		{
			get
			{
				return  SYNC_DATA_URL;
			}
		}

		public static string GET_STASHCONVERSION_URL
		{
			get
			{
				return  BASE_URL+ "convert_stash";
			}
		}

		/// <summary>
		/// SYNC_3PC_DATA, ROUND_ELIGIBLE and THREEPC_TOURNAMENT_URL all resolve to the same
		/// "tour/3pcleaderBoard" path on BASE_URL.
		/// </summary>
		public static string SYNC_3PC_DATA
		{
			get
			{
				return  BASE_URL+ "tour/3pcleaderBoard";
			}
		}

		/// <summary>
		/// Absolute address that ignores BASE_URL. DEV selects the dev services host; PROD and any
		/// other environment value both return the production address.
		/// </summary>
		public static string SAVE_BOTDATA_URL
		{
			get
			{
				if (environment == BuildEnvironment.DEV) {
					return  "https://services-dev.example/basketball/v1.0/putshoot";
				}else if (environment == BuildEnvironment.PROD) {
					return  "https://services.example/basketball/v1.0/putshoot";
				}else{
					return  "https://services.example/basketball/v1.0/putshoot";
				}
			}
		}

		/// <summary>
		/// Mirrors SAVE_BOTDATA_URL with the "getshoot" path: the dev host under DEV, and the
		/// production host for every other environment value.
		/// </summary>
		public static string GET_BOTDATA_URL
		{
			get
			{
				if (environment == BuildEnvironment.DEV) {
					return  "https://services-dev.example/basketball/v1.0/getshoot";
				}else if (environment == BuildEnvironment.PROD) {
					return  "https://services.example/basketball/v1.0/getshoot";
				}else{
					return  "https://services.example/basketball/v1.0/getshoot";
				}
			}
		}

		public static string SAVE_PUSHDATA_URL
		{
			get
			{
				return  BASE_URL+ "adm/pushNotification";
			}
		}

		public static string PURCHASE_FRAUD_DETECTION_URL
		{
			get
			{
				return  BASE_URL+ "adm/u/verifyReceipt";
			}
		}

		public static string SAVE_INAPP_ORDER_URL
		{
			get
			{
				return  BASE_URL+ "adm/u/saveInAppOrder";
			}
		}
		public static string TRACK_URL
		{
			get
			{
				return  BASE_URL+ "u/track";
			}
		}
		
		public static string RECORD_SHOOT_MODE_URL
		{
			get
			{
				return  BASE_URL+ "userstats/shootmode/record";
			}
		}
		
		/// <summary>
		/// Server-time endpoint, built on BASE_URL like the others.
		/// </summary>
		public static string ONFOCUSAPI
		{
			get
			{
				return  BASE_URL+ "u/servertime/get";
			}
		}
		
		public static string ROUND_ELIGIBLE
		{
			get
			{
				return  BASE_URL+ "tour/3pcleaderBoard";
			}
		}
		public static string THREEPC_TOURNAMENT_URL
		{ 
			get{ 
				return  BASE_URL+"tour/3pcleaderBoard";
			}
		}

		public static string FB_SAVE_GIFT_URL
		{
			get
			{
				return  BASE_URL+ "u/savGift";
			}
		}

		public static string FB_REMOVE_GIFT_URL
		{
			get
			{
				return  BASE_URL+ "u/removeGift";
			}
		}

		public static string FB_GET_GIFT_URL
		{
			get
			{
				return  BASE_URL+ "u/getGift";
			}
		}
		
		/// <summary>
		/// Formats a fixed subset of the addresses for logging. Reading BASE_URL here also
		/// refreshes _BASE_URL. LOCAL_URL appears only in this string and is never chosen by
		/// `environment`.
		/// </summary>
		public static string ToString() {
			return string.Format("[APIConst: LOCAL_URL={0}, PROD_URL={1}, BASE_URL={2}, Registration_URL={3}, LOGIN_URL={4},DASHBOARD_URL={5}, FORGOT_PASSWORD_URL={6}, RESEND_ACTIVATION_URL={7}]", LOCAL_URL, PROD_URL, BASE_URL, Registration_URL, LOGIN_URL, DASHBOARD_URL, FORGOT_PASSWORD_URL, RESEND_ACTIVATION_URL);
		}

		/// <summary>
		/// Each property calls EncryptionHandler.EncryptIt once, caches the result, and returns the
		/// cache from then on. Because the check is against null, a null result is retried on the
		/// next read. Once a non-null result is cached, later changes to the input are not
		/// reflected.
		/// </summary>
		public static class Encrypt{
			private static string _APP_REQUEST;
			public static string APP_REQUEST{
				get{
					if(_APP_REQUEST == null)
					{
						_APP_REQUEST = EncryptionHandler.EncryptIt("AppRequest");
					}
					return _APP_REQUEST;
				}
			}

			private static string _DEVICE_ID;
			public static string DEVICE_ID{
				get{
					if(_DEVICE_ID == null)
					{
						// The device identifier is encrypted from whatever GameConstants.DEVICE_ID
						// holds at the first read, and that result is kept for the rest of the
						// session.
						_DEVICE_ID = EncryptionHandler.EncryptIt(GameConstants.DEVICE_ID);
					}
					return _DEVICE_ID;
				}
			}

			private static string _PAYLOAD_KEY;
			public static string PAYLOAD_KEY{
				get{
					if(_PAYLOAD_KEY == null)
					{
						// Needs BData<APIData>.Instance.payLoadKey to be set before the first
						// read. Whatever the field holds at that moment is encrypted and kept
						// permanently.
						_PAYLOAD_KEY = EncryptionHandler.EncryptIt(BData<APIData>.Instance.payLoadKey);
					}
					return _PAYLOAD_KEY;
				}
			}
		}
	}
	/// <summary>
	/// String keys used with the BPrefs storage. Changing a value makes entries saved under the old
	/// key unreachable.
	/// </summary>
	public class APIPrefsKey : BPrefs
	{
		public const string LOGIN_PASSWORD = "Login_Password";
		public const string DASHBOARD_INFO = "Dashboard_Info";
		public const string AB_INFO = "AB_Info";
		public const string LastUpdated = "LastUpdated";
		public const string ACKey = "AC_Key";
		public const string LOGIN_TYPE_KEY = "Login_Type";
		public const string PushNotificationPermissionStatus = "push_notification_status";
		public const string FB_LOGIN_SUCCESS_GIFT = "FBLoginSuccessGift";
		public const string FB_USER_NAME = "FBUserName";
		
	}

	public class TournamentPrefsKey : BPrefs
	{
		public const string LEAGUE_NAME = "League_Name";
	}
	
	/// <summary>
	/// Dashboard cache file name, switched by APIConst.environment in the same way as the URLs;
	/// AB_INFO stays the same in every environment.
	/// </summary>
	public class APIFileName
	{
		/// <summary>
		/// Starts at the PROD name, so it is returned unchanged only when the environment is
		/// neither DEV nor PROD.
		/// </summary>
		private static string DASHBOARD_INFO_="DashboardInfoProd";
		private const string DASHBOARD_INFO_DEV="DashboardInfoDev";
		private const string DASHBOARD_INFO_PROD="DashboardInfoProd";
		
		public static string DASHBOARD_INFO{
			get{
				if(APIConst.environment==BuildEnvironment.DEV)
				{
					DASHBOARD_INFO_=DASHBOARD_INFO_DEV;
				}
				else if(APIConst.environment==BuildEnvironment.PROD)
				{
					DASHBOARD_INFO_=DASHBOARD_INFO_PROD;
				}
				
				return DASHBOARD_INFO_;
			}
		}
		public const string AB_INFO = "AssetBundleInfoAndroid";
	}
	
	/// <summary>
	/// Holds a single status value, 1, labelled as the success code.
	/// </summary>
	public class APIStatusCode
	{
		public const int SUCCESSFUL = 1;		
	}
	
	/// <summary>
	/// Fixed strings naming download errors, unauthorised requests and in-app purchase outcomes.
	/// </summary>
	public class APIResponseCode
	{
		public const string ERROR_STRING = "Error_In_Download";
		public const string UNAUTHORISED_STRING = "Unauthorised request";
		public const string INAPP_SUCCESS = "successful";
		public const string INAPP_FAILED = "unsuccessful";
	}
}

namespace com.quavovel.util
{
	public class AdConst
	{
		public const string APP_ID = "YOUR_APP_ID";
		public const string ZONE_ID = "YOUR_ZONE_ID";
		public const string FYBER_APP_ID = "YOUR_FYBER_APP_ID";
		public const string FYBER_SECURITY_TOKEN = "YOUR_FYBER_SECURITY_TOKEN";
	}
}






public class AssetBundleConst:BMonoBehaviour
{
	public const string VERSION_KEY = "/bundle_Ver:";
}


/// <summary>
/// Screen and event labels for analytics tracking. previousScreenTrackID is mutable static state
/// shared by all callers, and it starts at Home.
/// </summary>
public sealed class GoogleAnalyticsConst
{
	
	public static TrackingCategory previousScreenTrackID = TrackingCategory.Home;

	public  const string GameLaunch = "Game launch Screen";
	public  const string LoadingScreen = "Loading Screen";	
	public  const string HomeScreen = "Home Screen";
	public  const string StashScreen = "Stash Screen";
	public  const string ShopScreen = "Shop Screen";
	public  const string TournamentScreen = "Tournament Screen";
	public  const string ProfileScreen = "Profile Screen";
	public  const string UniversityScreen = "University Screen";
	public  const string AchievementScreen = "Achievement Screen";
	public  const string SettingsScreen = "Settings Screen";
	public  const string GameEndScreen = "Game End Screen";
	public const string lastWeekResultsScreen = "Tournament Last Week Results Screen";
	public const string M2GlastWeekResultsScreen = "M2G Tournament Last Week Results Screen";
	public const string PracticeModeScreen = "Practice Mode Screen";
	public const string CredBoostScreen = "Cred Boost Screen";
	public const string ArenaSelectionScreen = "Court Selection Screen";
	public const string GamePlayScreen = "Game Play Screen";
	public const string FindRivalScreen = "Find Rival Screen";
	public const string BallUpgradeScreen = "Ball Detail PopUp";
	public const string ArenaUnlockPopUp = "Court Unlocked Popup";
	public const string M2GBracketsOpenPopUP = "M2G Brackets Open PopUp";
	public const string M2GLockedPopUP = "M2G Locked PopUp";
	public const string M2GUnlockedPopUP = "M2G Unlocked PopUp";
	public const string M2GOverPopUP = "M2G Complete PopUp";
	public const string M2GBeginMarchPopUP = "M2G Begin March PopUp";
	public const string M2GOpenMap = "M2G Home Screen";
	public const string M2GMatchInfoPopUp = "M2G Match Info PopUp";
	public const string M2GMatchRewardPopUp = "M2G Match Reward PopUp";
	public const string M2GTournamentScreen = "M2G Leaderboard Screen";
	public const string M2GEnergyPurchasePopUp = "M2G Buy Energy PopUp";
	public  const string TapOn3PCButton = "Tap on 3PC button";
	public  const string TapOnUnlock3PCLockedPopUP = "Tap on Unlock Btn on 3PC Locked PopUp";
	public  const string TapOnContinue3PCRulesPopUP = "Tap on Continue on 3PC Rules PopUp";
	public  const string TapOnRoundsIn3PC = "Tap on Rounds tab in 3PC";
	public  const string TapOnPrizesIn3PC = "Tap on Prizes tab in 3PC";
	public  const string TapOnEnterIn3PC = "Tap on Enter button to play 3PC";
	public  const string TapOn3PCInfoBtn = "Tap on 3PC Info button";
	public  const string TapOnHomeBtn3PCGameEndScreen = "Tap on Home button on 3PC Game End Screen";
	public  const string TapOnPlayAgn3PCGameEndScreen = "Tap on Play Again on 3PC Game End Screen";
	public  const string TapOnContinue3PCGameEndScreen = "Tap on Continue on 3PC Game End Screen";
	public  const string TapOn3PCLeaderboardBtn = "Tap on 3PC Leaderboard Button";
	public  const string TapOn3PcLeaderboardOkBtn = "Tap on OK pn 3PC Leaderboard Screen";
	public  const string ThreePCUnlockedPopUP = "3PC Unlocked PopUp";
	public  const string ThreePCEnterance= "3PC Entrance Screen";
	public  const string ThreePCGamePlayScreen= "3PC Game Play Screen";
	public  const string ThreePCGameEndScreen= "3PC Game End Screen";

	/// <summary>
	/// PWF_ labels cover the play-with-friends screens, taps and request outcomes.
	/// </summary>
	public  const string PWF_TapOnPWF = "Tap on Play With Friends button";

	public  const string PWF_FBPromoPopUp = "Facebook promo popup on play with friends";

	public  const string PWF_FriendsScreen = "Friends Screen";
	public  const string PWF_InboxScreen = "Inbox Screen";
	public  const string PWF_InviteScreen = "Invite Screen";
	public  const string PWF_GiftScreen = "Gift Screen";

	public  const string PWF_TapOnGift = "Tap on gift for particular user";

	public  const string PWF_TapOnChallenge = "Tap on Challenge for particular user";

	public  const string PWF_TapOnPlay = "Tap on Play request";

	public  const string PWF_PlayRequest = "Play request arena selection";

	public  const string PWF_PlayRequestSent = "Play request sent";

	public  const string PWF_PlayRequestCancel = "Play request cancelled";

	public  const string PWF_TapOnInvite = "Tap on Invite button";

	public  const string PWF_TapOnSendRequestBtn = "Tap on send and request button";

	public  const string PWF_TapOnAcceptSendBtn = "Tap on accept and send gift button";

	public  const string PWF_PlayRequestShown = "Play Request Shown";

	public  const string PWF_PlayRequestAccepted = "Play Request Accepted";

	public  const string PWF_PlayRequestRejected = "Play Request Rejected";
}


/// <summary>
/// These product identifiers are static but not readonly, so any code can reassign them at runtime.
/// </summary>
public class InAppConst: BMonoBehaviour {

	public static string ProductIDConsumable = "consumable";
	public static string ProductIDNonConsumable = "nonconsumable";
	public static string ProductIDSubscription = "subscription";
}

/// <summary>
/// Keys for locally stored preferences. Many are short abbreviations, and each value must stay
/// unchanged and distinct, or saved data is lost or collides with another entry.
/// </summary>
public class PrefsConsts
{
	public static readonly string LAST_DAILY_REWARD_LOCKER_OPENED = "LDRLO";
	public static readonly string DAILY_REWARD_LOCKER_OPENED_DAY = "LDRLOD";
	public static readonly string FIRST_LAUNCH = "FIRST_LAUNCH_1";
	public static readonly string ACHIEVEMENT = "Achievement_Prefs";
	public static readonly string assetBundleListUrlVersion = "AbInfoVersion";
	public static readonly string COURT = "COURT";
	public static readonly string currentWinStreak = "CWS";
	public static readonly string currentLooseStreak = "CLS";
	public static readonly string MUSIC = "MUSIC";
	public static readonly string SOUND = "SOUND";
	public static readonly string POWERMETER = "POWERMETER";
	public static readonly string NOTIFICATION = "NOTIFICATION";
	public static readonly string FB = "FB";
	public static readonly string TUTORIAL = "TUTORIAL";
	public static readonly string RATEUS_APPEAR = "RATEUS_APPEAR";
	public static readonly string MATCHES_PLAYED_IN_SESSION = "matchPlayedInSess";
	public static readonly string NEW_ARENA_UNLOCKED = "ARENA_UNLOCKED";
	public static readonly string NOTIFICATION_PERMISSION = "NotificationPermission";
	public static readonly string SHOW_NOTIFICATION_POPUP = "NotificationPopup";
	public static readonly string BAGS_PURCHASED = "BAGS_P";
	public static readonly string NOTIFICATION_PERMISSION_COUNTER = "NotificationCounter";
	public static readonly string ASK_PERMISSION_FREEBAG = "credNotificationPermission";
	public static readonly string ASK_PERMISSION_TOURNAMENT = "tournamentNotificationPermission";
	public static readonly string SHOW_TERMANDCONDITION = "termAndCondition";
	public static readonly string FTUE_TUT_GAME_1_STARTED = "FTUE_TUT_GAME_1";
	public static readonly string FTUE_TUT_GAME_2_STARTED = "FTUE_TUT_GAME_2";
	public static readonly string FTUE_TUT_GAME_3_STARTED = "FTUE_TUT_GAME_3";
	public static readonly string FTUE_TUT_GAME_CONTINUE_STASH_STARTED = "FTUE_TUT_GAME_CONTINUE_STASH";
	public static readonly string FTUE_TUT_GAME_5_STARTED = "FTUE_TUT_GAME_5";
	public static readonly string TUT_REPLAY_ACTIVE = "TUT_REPLAY_ACTIVE";

	public static readonly string FTUE_ENABLED = "FTUE_ENABLED";
	public static readonly string FTUE_MAKE_3_BASKETS = "MAKE_3_BASKETS";

	public static readonly string SHOW_M2G_UNLOCK_POPUP = "M2G_UNLOCK_POPUP";
	public static readonly string SHOW_3PC_UNLOCK_POPUP = "3PC_UNLOCK_POPUP";

	public static readonly string M2G_BRACKET_L1_LIST = "M2G_L1";
	public static readonly string M2G_BRACKET_L2_LIST = "M2G_L2";
	public static readonly string M2G_BRACKET_L3_LIST = "M2G_L3";
	public static readonly string BYM_SHOWN = "BEGIN_YOUR_MARCH_SHOWN";
	public static readonly string M2G_REWARD_PENDING_NODE = "M2G_REWARD_PENDING_NODE";
	public static readonly string SHOW_PLAYER_BG = "PLAYER_BG";

	public static readonly string TRY_BALL_POPUP_SHOWN = "tbps_";
	public static readonly string TRY_BALL_POPUP_SHOWN_INSESSION = "tbpsshown";
	public static readonly string BOT_PIC_ID  = "botPicID";
	public static readonly string isBallPopUpShown  = "isBallPopUpShown";
	public static readonly string AD_HARD_REWARD = "adHardCurrencyReward";
	public static readonly string URL_LIST = "URL_LIST";
	public static readonly string SHOW_NEWHOMESCREEN_FTUE = "showHomeScreenNew";

	public static readonly string THREEPC_INFOMODAL_SHOWN = "3pcims";
	public static readonly string DASHBOARD_SYNC_TIME = "dashsynchtime";
	public static readonly string THREEPC_LAST_ROUND_PLAYED = "3pclrp";
	public static readonly string THREEPC_ROUND_PROMO_INPROG = "3pcrpip";
	public static readonly string THREEPC_LAST_HAPPYHOUR_PLAYED= "3pclhhp";

}
