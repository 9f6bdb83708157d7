/*! \file FacebookManager.cs
 *  \brief Manager for facebook
 *  
 *  This file has the implementations of various Facebook API call/Callback
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using SimpleJSON;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.ui;
using System;
using System.Collections;
using com.quavovel.bball.api;

namespace com.quavovel.bball.api
{
    /*! \class FaceBookManager
     * \brief Main class for FB implementation
     * 
     * This class has the FB API implementation for plugin
     */
    public class FacebookManager : Singleton<FacebookManager>
    {

        public string ServerURL = "http://basketball-game.example";
        public List<object> Friends = new List<object> ();
        public List<object> InvitableFriends = new List<object> ();

        private Hashtable userprofile = new Hashtable ();
		public bool playWithFriendHubServer;
        int requestCounter = 0;
		bool allRequestReturned  = false;
        bool isInit = false;




		private string mydata;



        //To be used just after successfull FB login
        public string userid { get; set; }
        //To be used just after friend list call is successful. Raw string is stored here
       	public string myFriendsData { get; set; }
        public string playerImgUrl { get; set; }
        public string AppUserListString;
        public Texture userTexture { get; set; }


        void Start ()
        {

        }

        /*! \fn startEngine ():void
         * \brief Function to create FB instance
         */
        public void startEngine ()
        {
            // FB.Init completes asynchronously and calls OnInitComplete when done.
            // HandleLoginRequest waits on isInit, so a login requested earlier is held until the
            // SDK is ready.
            FB.Init (OnInitComplete, OnHideUnity);

        }

        /*! \fn OnInitComplete ():void
         * \brief Function to execute FB.Init() complete
         * 
         * This function is called after FB.Init() is completed
         */
        public void OnInitComplete ()
        {
            // isInit is set before handlePostLoginTask so that waiting login coroutines can
            // continue. The post-login setup also runs here at startup, which covers a session
            // that is already logged in.
            isInit = true;
            handlePostLoginTask ();
        }

        /*! \fn OnHideUnity(bool isGameShown):void
         * \brief Function to execute FB wrapper call
         * 
         * This function is called after FB wrapper call is completed
         */
        private void OnHideUnity (bool isGameShown)
        {
        }

        /*! \fn handlePostLoginTask():void
         * \brief Function to perform post fb login task
         * 
         * This function handlles with all the task after FB login is successful.
         * After successful login, it fetches friends, profile details, scores
         */
        private void handlePostLoginTask ()
        {
            // This runs both after init and after an interactive login, so a restored session and
            // a fresh login get the same setup. When not logged in, the default picture and the
            // stored nickname are shown and the tracking socket is dropped.
            if (FB.IsLoggedIn) {
                GameUIZone zone = UIManager.Instance.gameUIManager.mZone;
                ShowFbButtonInUI (false);
                UIManager.Instance.settingsManager.sZone.fb.loginStatusText.text = "LOGOUT";
                // setNickName may wait on allRequestReturned, the same flag that getUserProfile
                // uses.
                StartCoroutine ("setNickName");
                SocketManager.Instance.ConnectOnlineTrackingSocket ();
                StartCoroutine (sendPushDataAfterTokenReceive ());
                getProfilePicFromFacebook ();
                GetFriendList_AppUsers ();
                GetFriendList_NonAppUsers ();
            } else {
                UIManager.Instance.gameUIManager.profileManager.mZone.profile.profilePic.texture = Resources.Load ("DefaultProfile_Big") as Texture;
                UIManager.Instance.gameUIManager.mZone.topPanel.userInfo.playerName.text = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
                SocketManager.Instance.DisconnectOnlineTrackingSocket ();
            }
        }

        /// <summary>
        /// Push data is saved only after Firebase has delivered a token. The loop checks once per
        /// frame and has no timeout, so the coroutine keeps running until FirebaseManager.Token is
        /// non-empty.
        /// </summary>
        private IEnumerator sendPushDataAfterTokenReceive()
        {
            while (string.IsNullOrEmpty (FirebaseManager.Instance.Token)) {
                yield return null;
            }
            DashboardManager.Instance.SavePushData (new PushNotificationInfo ("NA", GameManager.Instance.pushAccess,
                FirebaseManager.Instance.Token), (string result) => {
                    UnityEngine.Debug.Log ("Facebook manager Push data saving result is " + result);
                });

        }

        /*! \fn IsFBLoggedIn()
         * \brief Function to check if FB is logged or not
         * 
         * This function returns true if FB logged else return false
         */
        public bool IsFBLoggedIn ()
        {
            return FB.IsLoggedIn;
        }

        /*! \fn sendFacebookLoginRequest():void
         * \brief Function to send FB login request
         * 
         * This functions sends FB login request to facebook with require permission
         */
        public void sendFacebookLoginRequest (UnityEngine.Events.UnityAction onComplete)
        {
            // The counter goes up when the request is made, before login runs, so a cancelled or
            // failed prompt is still counted.
            PromotionsManager.Instance.FB_PERMISSION_SHOWN_IN_SESSION_COUNT = PromotionsManager.Instance.FB_PERMISSION_SHOWN_IN_SESSION_COUNT + 1;
            StartCoroutine (HandleLoginRequest (onComplete));
        }

        private IEnumerator HandleLoginRequest (UnityEngine.Events.UnityAction onComplete)
        {
            // The first yield means login never starts in the same frame as the call. After that,
            // the loop waits until OnInitComplete has set isInit.
            yield return 0;
            while (!isInit) {
                yield return 0;
            }
            var perms = new List<string> () { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions (perms, delegate (ILoginResult Result) {
                Debug.Log ("fb login completed " + Result.RawResult);
                // On cancel or error this returns without calling onComplete, so callers get no
                // callback when login fails.
                if (Result.Cancelled || !string.IsNullOrEmpty (Result.Error)) {
                    return;
                }
                Debug.Log ("not cancelled so login to fb");
                // The raw login result is saved first. setUserProfile saves again later with the
                // fields fetched from the Graph API.
                DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.saveFBprofileData (Result.RawResult);
                // Order matters: the profile fields are fetched, then stored, then the post-login
                // setup runs, and only then is the caller's onComplete invoked.
                StartCoroutine (getUserProfile (delegate () {
                    setUserProfile (delegate() {
                        handlePostLoginTask ();
                        onComplete ();
                    });
                }));
            });
        }

        /*! \fn sendFacebookLogoutRequest():void
         * \brief Function to send FB logout request
         * 
         * This functions sends FB logout request to facebook
         */
        public void sendFacebookLogoutRequest ()
        {
            // Logout and the UI reset run only inside the sync callback, so the user's data is
            // synced before the SDK session ends.
            DashboardManager.Instance.sendSyncDataRequest (delegate(string a) {
                FB.LogOut ();
                ProfileZone pZone = UIManager.Instance.gameUIManager.profileManager.mZone;
                ShowFbButtonInUI (true);
                UIManager.Instance.settingsManager.sZone.fb.loginStatusText.text = "LOGIN";
                pZone.profile.profilePic.texture = Resources.Load ("DefaultProfile_Big") as Texture;
                UIManager.Instance.gameUIManager.findRivalManager.mzone.newCurtain.userInfo.proPic.texture = Resources.Load ("DefaultProfile_Big") as Texture;
                UIManager.Instance.gameUIManager.gameEndManager.mZone.resultScreen.userNode.proPic.texture = Resources.Load ("DefaultProfile_Big") as Texture;  // Assigning default profile for Logout
                UIManager.Instance.gameUIManager.mZone.topPanel.userInfo.playerName.text = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
                UIManager.Instance.gameUIManager.mZone.topPanel.ProPic.texture = Resources.Load ("DefaultProfile_Big") as Texture;
                pZone.profile.playerName.text = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
                SocketManager.Instance.DisconnectOnlineTrackingSocket ();
                // Login_Type is stored as Guest before the auto-login request is sent.
                PlayerPrefs.SetString ("Login_Type", LoginType.Guest.ToString ());
                DashboardManager.Instance.sendAutoLoginRequest ((string result) => {
                });
            }, -1);
        }

        public void ShowFbButtonInUI (bool show)
        {
            GameUIZone zone = UIManager.Instance.gameUIManager.mZone;
            // The button's first child is hidden and shown together with its Image, so the first
            // child must be the content to toggle.
            zone.fbButton.transform.GetChild (0).SetActive (show);
            zone.fbButton.gameObject.GetComponent<Image> ().enabled = show;
        }

        /*! \fn getUserProfile():void
         * \brief Function to get user profile
         * 
         * This functions gets profile information from facebook account
         */
        private IEnumerator getUserProfile (UnityEngine.Events.UnityAction onComplete)
        {
            // requestCounter is not reset here. It relies on every earlier request having counted
            // back down to zero.
            userprofile.Clear ();
            allRequestReturned = false;
            // Each field is a separate Graph call. Each call increments requestCounter, and its
            // callback decrements it. allRequestReturned becomes true when the count reaches zero.
            getDataFromFacebookGraphAPI (FacebookRequestTypes.email);
            getDataFromFacebookGraphAPI (FacebookRequestTypes.first_name);
            getDataFromFacebookGraphAPI (FacebookRequestTypes.last_name);
            getDataFromFacebookGraphAPI (FacebookRequestTypes.name);
            getDataFromFacebookGraphAPI (FacebookRequestTypes.id);

            while (!allRequestReturned) {
                yield return 0;
            }
            onComplete ();
        }

        private void setUserProfile (UnityEngine.Events.UnityAction onComplete)
        {
            // This builds a flat JSON object keyed by enum name, e.g.
            // {"email":"...","first_name":"..."}. Fields that failed or were missing are simply
            // absent.
            JSONNode profile = SimpleJSON.JSON.Parse ("{}");
            foreach (DictionaryEntry item in userprofile) {
                // Concatenating with string.Empty turns the FacebookRequestTypes key into its name
                // and the value into a string.
                profile [string.Empty + item.Key] = string.Empty + item.Value;
            }
            DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.saveFBprofileData (profile.ToString ());
            PlayerPrefs.SetString ("FBUserName", DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.firstname);
            onComplete ();
		}

        private void getDataFromFacebookGraphAPI (FacebookRequestTypes request)
        {
            if (FB.IsLoggedIn) {
                var requestType = request.ToString ();
                requestCounter++;
                // One field per request, e.g. "/me?fields=email". The error path also decrements,
                // so a failed field still lets the batch finish.
                FB.API ("/me?fields=" + requestType, HttpMethod.GET, delegate(IGraphResult graphResult) {
                    if (!string.IsNullOrEmpty (graphResult.Error)) {
                        requestCounter--;
                        if (requestCounter == 0) {
                            allRequestReturned = true;
                        }
                        return;
                    }

                    // A field absent from the raw response is skipped rather than read.
                    // Hashtable.Add throws on a duplicate key, so each field may be added only
                    // once between calls to Clear.
                    if (graphResult.RawResult.Contains (requestType.ToString ())) {
                        string valueToReturn = graphResult.ResultDictionary [requestType] as string;
                        userprofile.Add (request, valueToReturn);
                    }
                    requestCounter--;
                    if (requestCounter == 0) {
                        allRequestReturned = true;
                    }
                }
                );
            }
        }

        /*! \fn getProfilePicFromFacebook():void
         * \brief Function to get FB profile pic
         * 
         * This functions gets FB profile pic
         */
        private void getProfilePicFromFacebook ()
        {
            if (FB.IsLoggedIn) {
                // With redirect=false, the Graph API returns JSON holding data.url rather than the
                // image itself. ProfilePhoteCallback reads that url.
                FB.API ("/me/picture?redirect=false&type=large", HttpMethod.GET, ProfilePhoteCallback);
            }
        }

        /*! \fn ProfilePhoteCallback(IGraphResult result):void
         * \brief Function to fb pic callback from facebook
         * 
         * This functions brings back profile picture from facebook account
         */
        private void ProfilePhoteCallback (IGraphResult result)
        {
            if (string.IsNullOrEmpty (result.Error) && !result.Cancelled) {
                // This expects the response shape {"data":{"url":...}}.
                IDictionary data = result.ResultDictionary ["data"] as IDictionary;
                string url = data ["url"] as string;
                DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.Pro_Pic_URL = url;
                StartCoroutine (fetchProfilePic (url));
            }
        }

        /*! \fn fetchProfilePic(string url):IEnumerator
         * \brief Function to fetch FB profile url
         * 
         * This functions fetches above fb profile pic url and assigns after conversion
         */
        private IEnumerator fetchProfilePic (string url)
        {
            WWW www = new WWW (url);
            yield return www;

            // The profile panel is assigned even when the texture is null. The other views are
            // updated only when a texture arrived.
            UIManager.Instance.gameUIManager.profileManager.mZone.profile.profilePic.texture = www.texture;
            if (www.texture != null) {

                UIManager.Instance.gameUIManager.mZone.topPanel.ProPic.texture = www.texture;
                UIManager.Instance.gameUIManager.findRivalManager.mzone.newCurtain.userInfo.proPic.texture = www.texture;
                // The top-panel picture's parent is made visible only once a real picture has been
                // loaded.
                UIManager.Instance.gameUIManager.mZone.topPanel.ProPic.transform.parent.SetActive (true);
                UIManager.Instance.gameUIManager.gameEndManager.mZone.resultScreen.userNode.proPic.texture = www.texture;  // Updatign the Profile picture for the player
            }
        }



        /*! \fn SetScore(int score):void
         * \brief Function to set score on FB
         * 
         * This functions set fb score of user
         */
        public void SetScore (int score)
        {
            Dictionary<string, string> scoreData = new Dictionary<string, string> ();
            scoreData ["score"] = score.ToString ();

            FB.API ("/me/scores", HttpMethod.POST, delegate(IGraphResult result) {
                // Scores are queried after the post whatever its result. Unlike PostScore,
                // SetScore does not check HavePublishActions first.
                QueryScores ();
            }, scoreData);
        }

        /*! \fn void QueryScores():void
         * \brief Function to query scores on FB
         * 
         * This functions queries fb score
         */
        public void QueryScores ()
        {
            FB.API ("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, delegate (IGraphResult result) {
            }, null
            );
        }

        /*! \fn void GetFriendList_AppUsers():void
         * \brief Function to get friends using app
         * 
         * This functions gets friends using this game
         * This function doesnot return all list. Only returns some portion and rest as per pagination
         */

        public void GetFriendList_AppUsers ()
        {
			// limit=5000 asks for as many friends as possible in one page. No further pages are
			// requested.
			FB.API ("/me/friends?fields=id,name,picture&limit=5000", HttpMethod.GET, delegate (IGraphResult result) {
				if (result.Error != null) {
					return;
				}
				// The raw response is kept in both myFriendsData and AppUserListString.
				// FBFriendManager receives it both raw and parsed.
				myFriendsData =  result.RawResult;
				FBFriendManager.Instance.saveFriendNamesAppUsers(result.RawResult);
				var dict = new JSONObject(result.RawResult);
				FBFriendManager.Instance.InitializeFriendList_UsingApp(dict);
				AppUserListString = result.RawResult;

				object friends;
				if (result.ResultDictionary.TryGetValue ("data", out friends)) {
					List<object> datas = (List<object>)friends;
				}
			}, null
            );
        }

         /*! \fn void GetFriendList_NonAppUsers():void
         * \brief Function to get friends not using app
         * 
         * This functions gets friends not using this game. They can be only invited.
         */
        public void GetFriendList_NonAppUsers ()
        {
			FB.API ("/me/invitable_friends?limit=5000&fields=id,name,picture", HttpMethod.GET, delegate (IGraphResult result) {
				if (result.Error != null) {
					UnityEngine.Debug.Log(result.Error);
					return;
				}
				UnityEngine.Debug.Log("friendlist NOT Using my app received: " + result.RawResult);
				FBFriendManager.Instance.saveFriendNamesNonAppUsers(result.RawResult);
				var dict = new JSONObject(result.RawResult);
				FBFriendManager.Instance.InitializeFriendList_Invitable(dict);

				object friends;
				if (result.ResultDictionary.TryGetValue ("data", out friends)) {
					List<object> datas = (List<object>)friends;

					// The previous list is replaced, not merged.
					InvitableFriends = datas;
				}
			}, null
            );

        }

         /*! \fn void void ShareWithFriends(Uri ContentURL, string ContentTitle, string ContentDescription, Uri PhotoURL):void
         * \brief Function to share link with friends
         * 
         * This functions shares link with friends
         */
        public void ShareWithFriends (Uri ContentURL, string ContentTitle, string ContentDescription, Uri PhotoURL)
        {
            FB.FeedShare (
                string.Empty,
                ContentURL,
                ContentTitle,
                string.Empty,
                ContentDescription,
                PhotoURL,
                string.Empty, 
                delegate(IShareResult shareResult) {                    
                }
            );
        }

        private IEnumerator setNickName ()
        {
            // first_name is fetched again only when the stored first name is blank after trimming.
            if (DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.firstname.Trim ().Length == 0) {
                getDataFromFacebookGraphAPI (FacebookRequestTypes.first_name);
                while (!allRequestReturned) {
                    yield return 0;
                }
            }
            // The nickname is always overwritten with the Facebook first name and then saved.
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName = DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData.firstname;
            UIManager.Instance.gameUIManager.showNickName ();
            DashboardManager.Instance.dashboardInfo.save (false);
        }

        public void LogPurchaseEvent(float amount, string currency, string productID)
        {
            var dict = new Dictionary<string, object> ();
            dict.Add ("product", productID);
            FB.LogPurchase(
                amount,
                currency,
                dict
            );
        }

        public bool HavePublishActions
        {
            get
            {
                // This is true only when logged in and the current token holds publish_actions.
                // The login in this class asks for read permissions only.
                return FB.IsLoggedIn && (AccessToken.CurrentAccessToken.Permissions as List<string>).Contains
                    ("publish_actions") ? true : false;
            }
            private set { }
        }

		/*! \fn FbShareCall():void
         * \brief Function to call sharing with friends
         * 
         * This functions shares the score with friends to in-game profile to wall
         */
        public void FbShareCall()
        {
            string Url = ServerURL;

            // new Uri throws UriFormatException if ServerURL is not an absolute URI.
            FB.ShareLink(new Uri(Url), "Checkout this basketball game!", "Its awesome", null, ShareCallback);

        }
		/*! \fn ShareCallback(IShareResult result):void
         * \brief Function to callback after share event
         */
        private void ShareCallback(IShareResult result)
        {
            Debug.Log("ShareCallback");
            if (result.Error != null)
            {
                Debug.LogError(result.Error);

                return;
            }

            Debug.Log(result.RawResult);
        }

        /*! \fn PostScore(int score, System.Action callback = null):void
         * \brief Function to post score to friends
         * 
         * This functions post score to friend using graph call api
         */
        public void PostScore(int score, System.Action callback = null)
        {
            // Without publish_actions, nothing is posted and no callback is made.
            if (!HavePublishActions)
            {
                return;
            }

            Dictionary<string, string> scoreData = new Dictionary<string, string>();
            scoreData["score"] = score.ToString();

            FB.API("/me/scores", HttpMethod.POST, delegate (IGraphResult result)
            {
                Debug.Log("PostScore Result: " + result.RawResult);

            }, scoreData);
        }


        public void OnShareOnFrdProfile(string toId)
        {
            string mediaSrc = "http://www.zigcdn.com/media/content/2015/Oct/maruti-suzuki-baleno-hatchback-variants-zigwheels-06102015-m_720x540.jpg";
            string mediaUrl = "http://www.w3schools.com";

            FB.FeedShare(
                toID: toId,
                link: new Uri(mediaUrl),
                linkName: "Bowling Game",
                linkCaption: "The awesome game i never ever played",
                linkDescription: "I scored ! " + "Can you beat it?",
                picture: new Uri(mediaSrc),
                mediaSource: null,
                callback: ShareOnFrdProfileCallBack
            );
        }

        private void ShareOnFrdProfileCallBack(IShareResult result)
        {
            Debug.Log("ShareCallback");
            if (result.Error != null)
            {
                Debug.LogError(result.Error);

                return;
            }

            Debug.Log(result.RawResult);
        }
    }
}
