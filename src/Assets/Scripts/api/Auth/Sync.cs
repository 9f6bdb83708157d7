/*
 * Defines request payloads sent to the game server, mostly derived from Auth or its empty subclass
 * Sync. Each constructor fills its public fields and sets Action, which names the server
 * operation. Many of these constructors read
 * DashboardManager.Instance.dashboardInfo.UserProfileData, so that profile must be loaded before
 * any of them is created. Numbers are turned into strings with ToString before they are stored.
 * Some constructors also write back to the profile: SyncLastUpdatedTime saves a new LastUpdated
 * value, and SyncData stamps a timestamp on the section it serializes. The Play classes region
 * holds serializable match data for blocks and bots.
 */
using UnityEngine;
using System;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.manager;

namespace com.quavovel.bball.api
{
    public class Sync : Auth
    {
        public Sync()
        {
        }
    }

    /// <summary>
    /// Reports the current UTC time as the client's last update, using Action SYNC_DATA with
    /// SyncType "LastUpdate".
    /// </summary>
    public class SyncLastUpdatedTime : Sync
    {
        public string lastUpdated;
        public string SyncType;


        public SyncLastUpdatedTime():base()
        {
            // The format is month-day-year with a 24-hour clock, built from UtcNow rather than
            // local time.
            lastUpdated =System.DateTime.UtcNow.ToString("MM-dd-yyyy HH:mm:ss");
            Action = RequestType.SYNC_DATA.ToString();
            SyncType = "LastUpdate";
            // Creating the object has a side effect: the same string is stored in dashboardInfo
            // and saved, so the local copy and the request hold the same value.
            DashboardManager.Instance.dashboardInfo.LastUpdated = lastUpdated;
            DashboardManager.Instance.dashboardInfo.save(true);
        }

    }

    /// <summary>
    /// Sends a pending purchase order ("P") built from the profile's SinglePurchasedItem and
    /// current currency balances. The constructors chain, so the item fields are set first, then
    /// the balances, then the order fields.
    /// </summary>
    public class SavePurchasedOrder : Sync
    {
        public string softCurrency;
        public string hardCurrency;
        public string OrderStatus;
        public string SetCode;
        public string ItemID;
        public string ItemCost;
        public string ItemCount;
        public string receipt;

        public string CurrencyType;
        public string ProductIdentifier;
        public string TrackingID;
        public string DeviceType;
        
        /// <summary>
        /// Both chained constructors read from DashboardManager, so SinglePurchasedItem must
        /// describe the purchase before this is called.
        /// </summary>
        public SavePurchasedOrder(string currencyType, string productIdentifier):this(DashboardManager.Instance.dashboardInfo.UserProfileData) 
        {
            OrderStatus ="P";
            Action =RequestType.SAVE_ORDER.ToString();
            CurrencyType = currencyType;
            ProductIdentifier = productIdentifier;
            TrackingID = "9";
        }
        
        SavePurchasedOrder(ProfileData profileData):this(DashboardManager.Instance.dashboardInfo.UserProfileData.SinglePurchasedItem)
        {
            softCurrency = profileData.UserStats.SoftCurrency.ToString();
            hardCurrency = profileData.UserStats.HardCurrency.ToString();
        }

        /// <summary>
        /// Copies the item's fields as strings. The receipt is kept as-is, and DeviceType is always
        /// "google".
        /// </summary>
        SavePurchasedOrder(ProfileData.singlePurchasedItemData purchasedItemData)
        {
             SetCode= purchasedItemData.SetCode.ToString();
            ItemID = purchasedItemData.ItemID.ToString();
            ItemCost = purchasedItemData.ItemCost.ToString();
            ItemCount = purchasedItemData.ItemCount.ToString();
            receipt = purchasedItemData.receipt;
            DeviceType = "google";
        }
    }

    /// <summary>
    /// Sends one serialized profile section, or promotions data, as a JSON string inside the data
    /// field.
    /// </summary>
    public class SyncData : Sync
    {
        public string SyncType;
        public string data;

        public SyncData(string email, Sync_Type syncType,promotionsInfo pInfo =null) : base()
        {
            emailID = email;
            Action = RequestType.SYNC_DATA.ToString();
            SyncType = syncType.ToString();
            // When pInfo is given, the promotions JSON is sent instead, and SyncType still carries
            // the given syncType name.
            if (pInfo == null)
                this.data = GetSyncData(syncType);
            else this.data = GetPromotionsSyncData(pInfo);

        }

		private string GetPromotionsSyncData(promotionsInfo pInfo)
		{
			string jsonData = JsonUtility.ToJson (pInfo);
			return jsonData;
		}      
        
        /// <summary>
        /// Stamps the chosen profile section with the current time and serializes it with
        /// JsonUtility. Because the stamp is written before ToJson, the JSON includes it.
        /// </summary>
        private string GetSyncData(Sync_Type syncType)
        {
            string jsonData = string.Empty;
            ProfileData profile_d = DashboardManager.Instance.dashboardInfo.UserProfileData;

            // Milliseconds since the Unix epoch in UTC; for example, one second after the epoch
            // gives 1000.
            long timestamp = (long)System.DateTime.UtcNow
                      .Subtract(new System.DateTime(1970, 1, 1))
                      .TotalMilliseconds;

            switch (syncType)
            {
                // For Achievement, the timestamp is written to MyStash, while
                // AchievementStatusData is what gets serialized.
                case Sync_Type.Achievement :
                    profile_d.MyStash.timestamp= string.Empty + timestamp;
                    jsonData = JsonUtility.ToJson(profile_d.AchievementStatusData);
                    break;
                case Sync_Type.UserGameData:
                    profile_d.UserGameData.timestamp = string.Empty + timestamp;
                    jsonData = JsonUtility.ToJson(profile_d.UserGameData);
                    break;
                case Sync_Type.UserStats :
                    profile_d.UserStats.timestamp = string.Empty + timestamp;
                    jsonData = JsonUtility.ToJson(profile_d.UserStats);
                    break;
                case Sync_Type.UserStash :
                    profile_d.MyStash.timestamp= string.Empty + timestamp;
                    jsonData = JsonUtility.ToJson(profile_d.MyStash);
                    break;
                // Debug.Break pauses the editor. For any other sync type the method returns an
                // empty string.
                default : Debug.Break();
                    break;
            }
            return jsonData;
        }
    }

    /// <summary>
    /// Sends the player's tournament standing: league, school, tournament currency, XP, title,
    /// display name, and the Facebook ID as pic_URL.
    /// </summary>
    public class SyncTournament : Sync
    {
        public string leagueName;
        public string schoolID;
        public string tournamentCurrency;
        public string xp;
        public string pic_URL;
        public string title;
        public string nickName;
        public SyncTournament():base()
        {
            ProfileData profile_d = DashboardManager.Instance.dashboardInfo.UserProfileData;
            Action = RequestType.SYNC_DATA.ToString();
            leagueName = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.leagueName;
            // An empty or null league name is sent as a single space.
            leagueName= !string.IsNullOrEmpty(leagueName) ? leagueName :" ";
            schoolID = profile_d.UserStats.selectedUniversityId;
            tournamentCurrency = profile_d.UserGameData.TournamentCurrency.ToString ();
            xp = profile_d.UserStats.XP.ToString();
            pic_URL = DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.ID;
			title =profile_d.UserStats.PlayerTitle;
            // A Facebook login prefers the Facebook first name. The check below falls back to
            // NickName when that name is empty, so a logged-in player with no first name still
            // gets a nickname.
            nickName  =  Facebook.Unity.FB.IsLoggedIn? DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.firstname: DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName  ;
            if (string.IsNullOrEmpty (nickName)) {
                nickName = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
            }
        }
    }

    /// <summary>
    /// Requests tournament data with Action GET, identifying the player by Facebook ID in emailID.
    /// </summary>
    public class GetTournament : Auth
    {
        public string leagueName;
        public string schoolID;
        public string tournamentCurrency;
        public string xp;
        public string pic_URL;
        public string title;

        public string fbdata;

        public GetTournament():base()
        {
            ProfileData profile_d = DashboardManager.Instance.dashboardInfo.UserProfileData;
            Action = RequestType.GET.ToString();
            leagueName = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.leagueName;
            leagueName = !string.IsNullOrEmpty(leagueName) ? leagueName : " ";
            schoolID = profile_d.UserStats.selectedUniversityId;
            emailID = profile_d.fbProfileData.ID;
            // The friend list string is sent only while logged in to Facebook; otherwise fbdata
            // stays null.
            fbdata = !Facebook.Unity.FB.IsLoggedIn ? null : Singleton<FacebookManager>.Instance.AppUserListString;
        }
    }


    public class GetTournamentReward : Auth
    {
        public GetTournamentReward():base()
        {
			Action = "GET_REWARD";
        }
    }

    public class DeleteTournamentReward : Auth
    {
        public string rewardType;

		public DeleteTournamentReward(string type)
        {
			Action = "REMOVE_REWARD";
			rewardType = type;
        }

		/// <summary>
		/// Without a type, rewardType is sent as an empty string.
		/// </summary>
		public DeleteTournamentReward()
        {
			Action = "REMOVE_REWARD";
			rewardType = string.Empty;
        }
    }

    /// <summary>
    /// Asks for leaderboard ranks near the given user, currency and school.
    /// </summary>
    public class GetOtherPlayersRank : Auth
    {
        public string rewardType;
        public string tournamentCurrency;
        public string schoolID;


        public GetOtherPlayersRank(TournamentType tournamentType, string uID, int currency, string schoolID) : base()
        {
            userID = uID;
            tournamentCurrency = currency.ToString();
            this.schoolID = schoolID;
            // School maps to SCHOOL_RANK and World to WORLD_RANK; Season and Championship both map
            // to QUALIFIER_CHAMPION_RANK. Any other tournament type leaves Action as the base
            // class set it.
            if (tournamentType == TournamentType.School )
            {				
				Action = "SCHOOL_RANK";
	        }
	        else if (tournamentType == TournamentType.World) {
				Action = "WORLD_RANK";
	        }
	        else if (tournamentType == TournamentType.Season) {
				Action = "QUALIFIER_CHAMPION_RANK";	        
	        }
			else if (tournamentType == TournamentType.Championship) {
				Action = "QUALIFIER_CHAMPION_RANK";
			}
		}
	        /// <summary>
	        /// This overload sets no Action, so the caller must set it before sending.
	        /// </summary>
	        public GetOtherPlayersRank ( string uID, int currency, string schoolID) : base()
	        {
	            userID = uID;
	            tournamentCurrency = currency.ToString();
	            this.schoolID = schoolID;
	        }

    }

    public class GetTournamentUserGameData : Auth
    {
        public string leagueName;
        public string schoolID;
        public string tournamentCurrency;
        public string xp;
        public string pic_URL;
        public string title;

        /// <summary>
        /// Looks up another player's tournament profile by that player's user ID; the other fields
        /// are left unset.
        /// </summary>
        public GetTournamentUserGameData(string playerUserID)
        {
            userID = playerUserID;
            Action = RequestType.USERINFO.ToString();
        }
    }

    /// <summary>
    /// Requests the server time, tagged with the stored user ID.
    /// </summary>
    public class OnFocusAPI : Auth
    {
        public OnFocusAPI()
        {
            Action = "GET_SERVER_TIME";
            userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
        }
    }

    /// <summary>
    /// Leaderboard sync for the M2G tournament mode, sending matches won as nodeLevel and a reset
    /// flag.
    /// </summary>
    public class SyncTournament_M2G : Sync
    {
        public string schoolID;
        public string xp;
        public string pic_URL;
        public string title;
        public string nickName;
        public string nodeLevel;
        public string startAgain;
        public SyncTournament_M2G(bool resetFlag, int matchesWon) : base ()
        {
            ProfileData profile_d = DashboardManager.Instance.dashboardInfo.UserProfileData;
            Action = "M2G_SYNC_LEADERBOARD";
            schoolID = profile_d.UserStats.selectedUniversityId;
            xp = profile_d.UserStats.XP.ToString();
            nodeLevel = matchesWon.ToString();
            // bool.ToString gives "True" or "False", so this sends "true" or "false".
            startAgain = resetFlag.ToString().ToLower();
            pic_URL = DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.ID;
            title = profile_d.UserStats.PlayerTitle;
            string name = DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.firstname;
            string name2 = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
            // Uses the Facebook first name only when logged in and that name is not empty;
            // otherwise uses NickName.
            nickName = Facebook.Unity.FB.IsLoggedIn ? !string.IsNullOrEmpty(name) ? name : name2 : name2; 
            UnityEngine.Debug.Log("sync m2g tournament data: " + nickName + " : " + pic_URL + " : " + DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.ID);
        }
    }

    public class GetTournament_M2G : Auth
    {       
        public GetTournament_M2G(bool thisWeekData) : base()
        {
            // true requests this week's leaderboard; false requests the previous one.
            Action = thisWeekData ? "M2G_LEADERBOARD" : "M2G_PREV_LEADERBOARD";
        }
    }
    public class GetTournamentUserGameData_M2G : Auth
    {
        public GetTournamentUserGameData_M2G(string playerUserID)
        {
            userID = playerUserID;
            Action = "M2G_USER_INFO";
        }
    }

    /// <summary>
    /// Sends in-app purchase details for server-side checking, parsed from the receipt JSON along
    /// with the raw receipt.
    /// </summary>
    public class FraudDetection : Auth
    {
        public string receipt;
        public string storeType;
        public string amount;
        public string productID;
        public string currency;
        public string nickName;
        public string environment;
        public string quantity;
        public string transactionID;

        public FraudDetection(string _receipt, bool isSandbox)
        {
            iTunesPurchaseReceipt o = new iTunesPurchaseReceipt();            
            // FromJsonOverwrite fills only the fields present in the JSON; any others keep the
            // defaults of the new object.
            JsonUtility.FromJsonOverwrite(_receipt, o);
            amount = o.amount;
            currency = o.currency;
            // isSandbox selects "Sandbox"; otherwise "Production" is sent.
            environment = isSandbox ? "Sandbox" : "Production"; 
            nickName = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
            productID = o.product_id;
            quantity = o.quantity;
            storeType = "google";
            userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            Action = "SAVE_INAPP_ORDER";
            transactionID = o.TransactionID;
            receipt = _receipt;
        }
    }

	public class AssetBundleURL : Auth
	{
		public AssetBundleURL()
        {
			Action = RequestType.GET_BUNDLE.ToString();
        }
    }

    /// <summary>
    /// Records a currency grant by source, type and amount.
    /// </summary>
    public class CurrencyTracker : Auth
    {
        public string activity;
        public string rewardType;
        public string quantity;

        public CurrencyTracker(CurrencySourceType source, CurrencyType type, int amount)
        {
            userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            activity = source.ToString();
            // A type whose integer value is 0 is sent as "CRED"; every other value is sent as
            // "DIAMOND".
            rewardType = 0 == (int)type ? "CRED" : "DIAMOND";
            quantity = amount.ToString();
            Action = RequestType.STORE_CLAIMED.ToString();
        }
    }

    /// <summary>
    /// Records that the app was opened from a push notification, with that notification's token.
    /// </summary>
    public class AppLaunchFromNotification : Auth
    {
        public string pushNotificationID;
        public AppLaunchFromNotification(string tokenID)
        {
            userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            pushNotificationID = tokenID;
            Action = RequestType.RECORD_APP_LAUNCH.ToString();
        }
    }

    /// <summary>
    /// Records the shooting control mode the player picked.
    /// </summary>
    public class SelectedShootMode : Auth
    {
        public string selectedControl;
        public SelectedShootMode(string shootMode)
        {
            userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            selectedControl = shootMode;
            Action = RequestType.RECORD_SHOOT_MODE.ToString();
        }
    }

    /// <summary>
    /// Sends a gift from the current Facebook user to a list of receivers, with the amount as a
    /// string and the currency type as given.
    /// </summary>
    public class SaveFBGift : Auth
    {
        public string senderID;
        public string senderNickName;
        public string quantity;
        public string type;
        public System.Collections.Generic.List<string> receiverID;
        public SaveFBGift(System.Collections.Generic.List<string> receiverIDs, int amount, string currType)
        {
            userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            Action = RequestType.SAVE_GIFT.ToString();
            senderID = DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.ID;
            // Stores the caller's list reference; later changes to that list before serialization
            // show up in the request.
            receiverID = receiverIDs;
            senderNickName = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
            quantity = amount.ToString();
            type = currType;
        }
    }

    /// <summary>
    /// Removes received gifts: the current user is the receiver, and the list names the senders.
    /// </summary>
    public class RemoveFBGift : Auth
    {
        public string receiverID;
        public System.Collections.Generic.List<string> senderID;
        public RemoveFBGift(System.Collections.Generic.List<string> senderIDs)
        {
            userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            Action = RequestType.REMOVE_GIFT.ToString();
            receiverID = DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.ID;
            senderID = senderIDs;
        }
    }

    /// <summary>
    /// Fetches gifts addressed to the current user's Facebook ID.
    /// </summary>
    public class GetFBGift : Auth
    {
        public string receiverID;
        public GetFBGift()
        {
            userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            Action = RequestType.GET_GIFT.ToString();
            receiverID = DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.ID;
        }
    }

    /// <summary>
    /// Confirms delivery of an in-app purchase benefit by product and transaction ID.
    /// </summary>
    public class IapBenefitConfirmation : Auth
    {
        public string productID;
        public string transactionID;
        public IapBenefitConfirmation(string prodID, string transID)
        {
            userID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            Action = RequestType.COMPLETE_TRANSACTION.ToString();
            productID = prodID;
            transactionID = transID;
        }
    }

    #region Play classes
    /// <summary>
    /// Per-throw block outcome; the move and block kinds are stored as plain integers.
    /// </summary>
    [System.Serializable]
    public class BlockInfo
    {
        public int ThrowType;
        public int BlockType;
        public int MoveType;
        public bool isBlocked;

        public BlockInfo()
        {
        }
    }

    /// <summary>
    /// Describes a bot opponent for a Basketball match; the constructors differ in where the ELO
    /// and player ID come from.
    /// </summary>
    [System.Serializable]
    public class BotDataInfo
    {
        public string game;
        public int elo;
        public int arena;
        public string pid;
        public string shootdata;

        /// <summary>
        /// Uses the current session's ELO, the last played arena and player slot "P2", with no shot
        /// data.
        /// </summary>
        public BotDataInfo()
        {
            game = "Basketball";
            elo = GameManager.Instance.sessionELO;
            arena = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
            pid = "P2";
            shootdata = string.Empty;
        }

        /// <summary>
        /// Same as the default constructor, but with an explicit ELO.
        /// </summary>
        public BotDataInfo(int elo)
        {
            game = "Basketball";
            this.elo = elo;
            arena = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
            pid = "P2";
            shootdata = string.Empty;
        }

        /// <summary>
        /// Uses the profile's stored EloRating and the player ID from GameManager, and carries the
        /// given action list as shootdata.
        /// </summary>
        public BotDataInfo(string botActionList)
        {
            game = "Basketball";
            elo = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
            arena = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
            pid = GameManager.Instance.getPlayerID().ToString();
            shootdata = botActionList;
        }
    }
    #endregion


}
