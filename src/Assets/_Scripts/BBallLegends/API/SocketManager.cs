/*
 * Manages three socket.io connections, each taken from a component on one scene object named
 * SocketIO: a matchmaking hub socket, a play server socket for the match session, and an
 * online-tracker socket for friend presence and friend challenges. The connect methods clear old
 * handlers, register callbacks and connect. The callbacks then parse server JSON into the shared
 * mpdata, RivalData and challenge objects and drive the UI and game managers. A hub match result
 * fills mpdata, whose DN later serves as the play server address. A friend challenge accept sets
 * the static FriendCID and FriendDNS instead. Unexpected closes set flags that Update turns into a
 * reconnect 30 frames later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SocketIO;
using UnityEngine.UI;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.util;

namespace com.quavovel.bball.api {

    /// <summary>
    /// Socket Manager singleton class handles game session
    /// socket.io connection with the server
    /// </summary>
    public class SocketManager : Singleton<SocketManager> ,ISocketManager, ISocketEvents, IManager {
        /// <summary>
        /// Set to the public or hub DNS constant when a play or hub socket opens and sends its join
        /// or find request.
        /// </summary>
        public string currentSocketType = string.Empty;
        /// <summary>
        /// Match data from the server. Both circle-closed handlers and FriendChallengeAccept
        /// overwrite it from JSON, and DN and Human are read later for reconnects and rival
        /// selection.
        /// </summary>
        public MPData mpdata;
        public RematchData rematchdata;
        /// <summary>
        /// Set false whenever the hub socket is recreated. While true, SocketOpenMPHub disconnects
        /// at once and SocketCloseMPHub schedules no reconnect.
        /// </summary>
        public bool isHubSocketClosedManually;
        /// <summary>
        /// While true, SocketClosePlayServer does not schedule a play server reconnect.
        /// </summary>
        public bool isPlaySocketClosedManually;
		private GameManager gameManager;
        private AppStatusManager appStatusManager;
        private PlayerBotController playerBotController;
        public PublicServerSocket playServerSocket;
        public MPHubSocket mpHubSocket;
        public SocketIO.SocketIOComponent socketOnlineTracker;

        /// <summary>
        /// Tracks the online-tracker socket only: set to "MonitorDns" on open, and cleared on error
        /// or close.
        /// </summary>
        public string currentSocketType2;

        /// <summary>
        /// Reused for every challenge payload. Because FromJsonOverwrite only replaces fields
        /// present in the JSON, any field missing from a payload keeps the previous challenge's
        /// value.
        /// </summary>
        private GetDataForFriendChallenge getDataforChallenge = new GetDataForFriendChallenge();
		/// <summary>
		/// Static and shared: written by FriendChallengeAccept and copied into mpdata.CID there.
		/// </summary>
		public static string FriendCID;
		/// <summary>
		/// Written by FriendChallengeAccept. createSocketConnection and createPlayerSeverConnection
		/// use it in place of the normal address while FacebookManager.playWithFriendHubServer is
		/// true.
		/// </summary>
		public static string FriendDNS;


        /// <summary>
        /// Filled from the "Facebook" field of the online-friends event, then copied into the
        /// friend manager's online list.
        /// </summary>
        private OnlineActiveFriend.Facebookl activeFriend = new OnlineActiveFriend.Facebookl();

		private string nulldata;
        /// <summary>
        /// Caches the managers. The bot controller lookup walks ChallengeManager's teamManager, so
        /// ChallengeManager and its avatar must already exist when Awake runs.
        /// </summary>
        void Awake() {
            mpdata = new MPData();
            rematchdata = new RematchData();
            gameManager = BManager<GameManager>.Instance;
            appStatusManager = Singleton<AppStatusManager>.Instance;
            playerBotController = BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerBotController>();

        }

		/// <summary>
		/// Drops the tracker on quit so the server sees the user go offline.
		/// </summary>
		void OnApplicationQuit()
		{
			DisconnectOnlineTrackingSocket ();
		}

		#region Online_Tracker_Socket_onPause_onResume

		/// <summary>
		/// Pausing closes the tracker socket, and resuming reopens it. ConnectOnlineTrackingSocket
		/// only opens a new one if the field was cleared and the user is logged in to Facebook.
		/// </summary>
		void OnApplicationPause(bool isPaused){
			if (isPaused) {
				DisconnectOnlineTrackingSocket ();
			} else if (!isPaused) {
				ConnectOnlineTrackingSocket ();
			}
		}

		#endregion

        #region socket connection
        /// <summary>
        /// Creates a fresh socket connection for the game session 
        /// with data event listeners
        /// </summary>
        /// <param name="socketType">the DNS to be created</param>
        /// <param name="url">the url of the socket server</param>
        public void createSocketConnection(string socketType, string url) {
            // Play server branch. It clears old handlers before re-registering so repeated calls
            // do not stack duplicate callbacks on the same component.
            if (socketType.Equals(SocketConst.PUBLIC_DNS)) {
				playServerSocket = null;
                if (playServerSocket==null) {
                    isPlaySocketClosedManually = false;
                    GameObject go = GameObject.Find("SocketIO");
                    playServerSocket = go.GetComponent<PublicServerSocket>();
                    if (playServerSocket.handlers.Count > 0) {
                        playServerSocket.handlers.Clear();
                    }

                    playServerSocket.On(SocketConst.ACTION_OPEN, SocketOpenPlayServer);
                    playServerSocket.On(SocketConst.ACTION_ERROR, SocketErrorPlayServer);
                    playServerSocket.On(SocketConst.ACTION_CLOSE, SocketClosePlayServer);
                    playServerSocket.On(SocketConst.ACTION_SERVER_CIRCLE_FOUND, OnServerCircleFound);
                    playServerSocket.On(SocketConst.ACTION_SERVER_CIRCLE_CLOSED, OnServerCircleClosed);
                    playServerSocket.On(SocketConst.ACTION_LISTEN, OnMessageReceived);
                    playServerSocket.On(SocketConst.ACTION_LISTEN_SHOOT, onListeningShoot);
                    playServerSocket.On(SocketConst.ACTION_LISTEN_BLOCK, onListeningBlock);
                    playServerSocket.On(SocketConst.ACTION_LISTEN_MOVE, onListeningMove);
                    playServerSocket.On(SocketConst.ACTION_LISTEN_REMATCH, onListeningRematch);
                    playServerSocket.On(SocketConst.ACTION_LISTEN_REMATCH_RESPONSE, onListeningRematchResponse);
                    playServerSocket.On(SocketConst.ACTION_YOU_LEFT, OnYouLeft);
                    playServerSocket.On(SocketConst.ACTION_PLAYER_LEFT, OnPlayerLeft);
                    playServerSocket.On(SocketConst.ACTION_NEW_PLAYER_JOINED, OnNewPlayerJoined);
                    playServerSocket.On(SocketConst.ACTION_ALINK_MESSAGE, OnMessageReceivedFromAlink);
                    playServerSocket.On(SocketConst.ACTION_ALINK_DISCONNECTED, OnAlinkDisconnected);


					// With the friend flag set by postHomeScreenSwitchingDone, the given url is
					// ignored and the socket connects to the friend's server address.
					if (!Singleton<FacebookManager>.Instance.playWithFriendHubServer) {
						playServerSocket.ConnectWithUrl (url, "device", "mobile"); //----Normal Open



					} else {

						playServerSocket.ConnectWithUrl (FriendDNS, "device", "mobile");
					}
                }
                else if (playServerSocket.url.Equals(mpdata.DN)) {
                    if (mpdata.Human.Count > 1) {
                        currentSocketType = SocketConst.PUBLIC_DNS;
                        string action = SocketConst.ACTION_JOIN;
                        JoinRequestInfo requestInfo = new JoinRequestInfo(mpdata.CID, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EmailId, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.NickName);
                        string data = JsonUtility.ToJson(requestInfo);
                        sendMessage(playServerSocket, action, data);
                    }
                }
            }
            else if(socketType.Equals(SocketConst.MULTIPLAYER_HUB_DNS)){
				mpHubSocket = null;
                if (mpHubSocket == null) {
					Singleton<RivalData>.Instance.Reset ();
                    isHubSocketClosedManually = false;
                    GameObject go = GameObject.Find("SocketIO");
                    mpHubSocket = go.GetComponent<MPHubSocket>();
                    if (mpHubSocket.handlers.Count > 0) {
                        mpHubSocket.handlers.Clear();
                    }
                    mpHubSocket.On(SocketConst.ACTION_OPEN, SocketOpenMPHub);
                    mpHubSocket.On(SocketConst.ACTION_ERROR, SocketErrorMPHub);
                    mpHubSocket.On(SocketConst.ACTION_CLOSE, SocketCloseMPHub);
                    mpHubSocket.On(SocketConst.ACTION_HUB_CIRCLE_CLOSED, OnHUBCircleClosed);
                    mpHubSocket.On(SocketConst.ACTION_HUB_CIRCLE_FOUND, OnHUBCircleFound);

                    // Only open, error, close and the two hub circle events are registered. The
                    // match result arrives through OnHUBCircleClosed.
                    mpHubSocket.ConnectWithUrl(url, "device", "mobile");
                }
            }
        }

        /// <summary>
        /// Below function to establish socket connection for all users .
	    /// socket connection to get notification for 
		/// 1) Friend online or offline
		/// 2) Pending Challenge
		/// 3) Accepted Challenge
		/// 
        /// </summary>
        /// <param name="socketType"></param>
		public void createSocketConnectionOnlineTracker(string socketType) {
			// Runs only when no tracker component is held. DisconnectOnlineTrackingSocket clears
			// the field, which allows a new connection.
			if (socketOnlineTracker == null) {
				GameObject go = GameObject.Find("SocketIO");
				socketOnlineTracker = go.GetComponent<OnlineMonitorSocket>();
				if (socketOnlineTracker.handlers.Count > 0) {
					socketOnlineTracker.handlers.Clear();
				}


				// Registered events and their handlers: presence goes to CurrentOnlineFriends, and
				// the PWF events cover incoming, accepted, rejected, cancelled and busy challenges
				// plus the pending and accepted lists requested on open.
				socketOnlineTracker.On(SocketConst.ACTION_OPEN, SocketOpenForOnlineTracker);  //Event triggered when socket is opened
				socketOnlineTracker.On(SocketConst.ACTION_ERROR, SocketOnlineTrackerError);  //Event triggered when a connection is error
				socketOnlineTracker.On(SocketConst.ACTION_CLOSE, SocketOnlineTrackerClose);  //Event triggered when a connection is closed

				//On Monitor To Tap Friend
				socketOnlineTracker.On ("Current_Online_Friend", CurrentOnlineFriends);

				//PWF
				socketOnlineTracker.On ("PWF_Challenge", ChallengeReceive);
				socketOnlineTracker.On ("PWF_Challenge_Accept", FriendChallengeAccept);
				socketOnlineTracker.On ("PWF_Challenge_Reject", FriendChallengeReject);
                socketOnlineTracker.On("PWF_Challenge_Cancelled", FriendChallengeCancelled);
                socketOnlineTracker.On("PWF_Challenge_Friend_Busy", FriendBusyResponse);
                socketOnlineTracker.On("PWF_Response_Accepted_Challenge", PWFResponseAcceptedChallenge);
                socketOnlineTracker.On("PWF_Response_Pending_Challenge", PWFResponsePendingChallenge);

				// The tracker is opened with "monitor" where the game sockets pass "mobile".
				string onlineTrackerUrl = getUrlFromSocket (socketType);
				socketOnlineTracker.ConnectWithUrl (onlineTrackerUrl, "device", "monitor");
			}
		}

		//****Online Tracker****--

		/// <summary>
		/// Disconnect from Monitor socket
		/// </summary>
		public void DisconnectOnlineTrackingSocket(){
			// The field is cleared only when the socket was connected. If it was never connected
			// the reference stays, and ConnectOnlineTrackingSocket will not create another.
			if (socketOnlineTracker!=null && socketOnlineTracker.socket.IsConnected) {
				socketOnlineTracker.CloseCurrentConnection ();
				socketOnlineTracker = null;
			}
		}

		/// <summary>
		/// Connect to Monitor Socket
		/// </summary>
		public void ConnectOnlineTrackingSocket(){
			// Nothing happens for users not logged in to Facebook, so the tracker exists only for
			// them.
			if (Singleton<FacebookManager>.Instance.IsFBLoggedIn()) {
				if(socketOnlineTracker==null){
					Debug.Log ("OnApplicationPause Coonect here ");
					Singleton<SocketManager>.Instance.createSocketConnectionOnlineTracker ("MonitorDns");
				 }

			}
		}


        /// <summary>
        /// Closes a connection immediately if the socket object is not null
        /// </summary>
        /// <param name="socket">the socket to be closed</param>
        public void disconnectSocketConnection(SocketIO.SocketIOComponent socket) {
            // Checks the component, its inner socket and the connection state before closing. The
            // caller's field keeps pointing at the component.
            if (socket != null && socket.socket != null && socket.socket.IsConnected) {
                socket.CloseCurrentConnection();
            }
        }

        /// <summary>
        /// returns the socket url based on the socket type
        /// </summary>
        /// <param name="socketType">the socket type</param>
        /// <returns>the url of the socket</returns>
        public string getUrlFromSocket(string socketType) {
            string url;
            // The hub uses a constant and the monitor a fixed endpoint. Any other type falls back
            // to mpdata.DN, the session server from the last match data.
            if (socketType.Equals(SocketConst.MULTIPLAYER_HUB_DNS)) {
                url = SocketConst.MULTIPLAYER_HUB_URL;
            }else if(socketType.Equals("MonitorDns")){
				url = "wss://monitor.example/socket.io/?EIO=4&transport=websocket";
			}
			else {
                url = mpdata.DN;
            }
            return url;
        }

        /// <summary>
        /// Converts the data to a json object and send message to the server
        /// </summary>
        /// <param name="socket">the socket object</param>
        /// <param name="action">the event action to be made</param>
        /// <param name="data">the original data to be sent</param>
        public void sendMessage(SocketIOComponent socket, string action, string data = "") {
            // The data string is parsed into a JSONObject so the payload is emitted as an object
            // rather than a quoted string.
            JSONObject newObject = new JSONObject(data);
            socket.Emit(action, newObject);
        }

        /// <summary>
        /// Create PlayServer Socket connection with the given dns
        /// </summary>
		private void createPlayerSeverConnection(){
			// For friend matches the friend's server address replaces DN before reconnecting. This
			// also changes the DN that later reconnects read.
			if (Singleton<FacebookManager>.Instance.playWithFriendHubServer) {
				mpdata.DN = FriendDNS;
			}

			// Reached from Update after a hub close countdown.
			gameManager.createPlayServerSocketConnection (mpdata.DN);
		}

        /// <summary>
        /// Generate and returns the json data for the server request.
        /// </summary>
		/// <param name="challengeID">Challenge ID is the private challenge to be send to the friend </param>
        public string getSocketInfoData(string challengeID, string friendFbID = "") {
            // Builds the same request shape as SocketOpenMPHub, but the arena slot gets
            // LastPlayedArena and the last two slots carry the challenge and friend IDs. matchFee
            // stays 0 and univID stays empty in both branches, so the branches differ only in the
            // "Y"/"N" flag.
            int Level = GetLevel();
            DashboardInfo info = Singleton<DashboardManager>.Instance.dashboardInfo;
            int viewType = info.isSwipeModeEnabled() ? 0 : 1;
            string pro_Pic_URL_ = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData.Pro_Pic_URL;
            userStatsData stats = info.UserProfileData.UserStats;
            string univID = string.Empty;
			int matchFee = 0;
			SocketRequestInfo requestInfo;
			if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY) {
				requestInfo = new SocketRequestInfo(string.Empty, stats.selectedUniversityId, stats.LastPlayedArena.ToString(), "IR1", Level, string.Empty, stats.userID, SocketConst.PUBLIC_URL, stats.NickName, gameManager.sessionELO, stats.SelectedBallId, stats.SelectedJerseyId,
						stats.SelectedShortsId, stats.SelectedShoesId, stats.PlayerId, stats.AvatarModel, viewType, pro_Pic_URL_, "Y", matchFee, gameManager.showPicBot, gameManager.botPicID, stats.UserBall.level, gameManager.quickMatchWithBot, univID,challengeID,friendFbID);
			} else {
				string matchType = string.Empty;
				requestInfo = new SocketRequestInfo(matchType, stats.selectedUniversityId, stats.LastPlayedArena.ToString(), "IR1", Level, string.Empty, stats.userID, SocketConst.PUBLIC_URL, stats.NickName, gameManager.sessionELO, stats.SelectedBallId, stats.SelectedJerseyId,
						stats.SelectedShortsId, stats.SelectedShoesId, stats.PlayerId, stats.AvatarModel, viewType, pro_Pic_URL_, "N", 0, gameManager.showPicBot, gameManager.botPicID, stats.UserBall.level, gameManager.quickMatchWithBot, string.Empty,challengeID,friendFbID);

			}
			string dataString = JsonUtility.ToJson(requestInfo);
			return dataString;
        }

        #region socket event listeners
        #region Online Tracker Events

		/// <summary>
		/// Socket open for online tracker.
		/// </summary>
		public void SocketOpenForOnlineTracker(SocketIOEvent e) {
			// Logged at error level, which makes it visible in filtered logs.
			Debug.LogError("[SocketIO] : " + e.name + " " + e.data);
			currentSocketType2 = "MonitorDns";

			// Calling I_AM_ONLINE it will activate my user and my friends will get notified that I am online
			string action = "I_AM_ONLINE";
			IamOnlineActiondData MyIamOnlineData = new IamOnlineActiondData(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData.ID);
			string data = JsonUtility.ToJson(MyIamOnlineData) ;
			sendMessage(socketOnlineTracker, action, data);


			// Request Socket to to return All accepted Challenges
			sendMessage(socketOnlineTracker, "Friend_Get_Accepted_Challenge", data);

			// Request Socket to to return All Pending challenges
			sendMessage(socketOnlineTracker, "Friend_Get_Pending_Challenge", data);

			// Request Socket to to return All Live Online Friends
			sendMessage(socketOnlineTracker, "Friend_Get_Online_Friends", data);

		}

		/// <summary>
        /// Listen for every Challenge received Event from socket monitor
        /// </summary>
        /// <param name="e"></param>
        public void ChallengeReceive(SocketIOEvent e)
        {
            Debug.Log("[SocketIO] : " + e.name + " " + e.data);
            // Only the ID, arena and first player are passed on to build the challenge toast.
            JsonUtility.FromJsonOverwrite(e.data.ToString(), getDataforChallenge);
            string id = getDataforChallenge._id;
            string arena = getDataforChallenge.Arena;
            string p1 = getDataforChallenge.P1;


            Singleton<FBFriendManager>.Instance.showChallengeToast(id, arena, p1);
        }

        /// <summary>
        /// Triggered when Pending Challenge Requested from socket server with all pending challenge
        /// </summary>
        /// <param name="e"></param>
        public void PWFResponsePendingChallenge(SocketIOEvent e)
        {
            // The pending challenge list is only logged here.
            Debug.Log("[SocketIO] : " + e.name + " " + e.data);
            
        }

        /// <summary>
        /// Triggered when Accepted Challenge Requested from socket server with all accepted challenge
        /// </summary>
        /// <param name="e"></param>
        public void PWFResponseAcceptedChallenge(SocketIOEvent e)
        {
            // The accepted challenge list is only logged here.
            Debug.Log("[SocketIO] : " + e.name + " " + e.data);
        }


        /// <summary>
        /// Listen for Event when any private match is accepted
        /// </summary>
        /// <param name="e"></param>
        public void FriendChallengeAccept(SocketIOEvent e)
        {

            // Sets the PWF flag, then fills both the challenge object and mpdata from the same
            // payload, so mpdata gets the friend match's Human list.
            Singleton<UIManager>.Instance.fbPWFUImanager.MakeResponsiveUI();
            Debug.Log("--PWF challenge accept [SocketIO] : " + e.name + " " + e.data);
            gameManager.isPWF = true;
			JsonUtility.FromJsonOverwrite(e.data.ToString(), getDataforChallenge);
            JsonUtility.FromJsonOverwrite(e.data.ToString(), mpdata);
			FriendCID = getDataforChallenge.CID;
			FriendDNS = getDataforChallenge.DN;
			mpdata.CID = FriendCID;

            // Picks the rival out of the Human array. If this user is Human[0], the rival is at
            // index 1; otherwise the rival is index 0. For example, user "u7" matched with
            // Human[0].UID "u7" yields index 1.
            int humanDataIndex = 0;
            string hub_socket_userID = Singleton<SocketManager>.Instance.mpdata.Human[0].UID;
            string user_ID = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            if (user_ID.Equals(hub_socket_userID))
            {
                humanDataIndex = 1;
            }
            else
            {
                humanDataIndex = 0;
            }
            JSONObject humanData = e.data["Human"][humanDataIndex];
            string rivalData = humanData.ToString();
            JsonUtility.FromJsonOverwrite(rivalData, Singleton<RivalData>.Instance);

			// Arena comes from the payload as a string; int.Parse throws if it is missing or not
			// numeric.
			Singleton<UIManager> .Instance.gameUIManager.moveToHome (int.Parse (getDataforChallenge.Arena));
        }

        /// <summary>
        /// Triggered when user successfully acces the challenege
        /// </summary>
		public void postHomeScreenSwitchingDone(){
            Singleton<FacebookManager>.Instance.playWithFriendHubServer = true;
            Singleton<UIManager>.Instance.gameUIManager.findRivalManager.searchingComplete = true;
            disconnectSocketConnection(playServerSocket);
			StartCoroutine (FriendChallengeAccept_Coroutine());
			gameManager.createPlayServerSocketConnection (SocketConst.PUBLIC_URL);
		}

		/// <summary>
		/// Applies the rival's ball and avatar, starts loading gear, then waits 4 seconds for the
		/// textures.
		/// </summary>
		IEnumerator FriendChallengeAccept_Coroutine(){
			gameManager.gameType = GameType.MULTIPLAYER;
			gameManager.setBallTextureForRival (Singleton<RivalData>.Instance.sbID);
			AvatarModel avatarModel = (AvatarModel)Singleton<RivalData>.Instance.AVATAR;
			gameManager.setAvatarForRival (avatarModel);
			StartCoroutine (BManager<ChallengeManager>.Instance.teamManager.setRivalGearTextures ());
			yield return new WaitForSeconds (4);
			Texture jerseyTextureRival = BManager<ChallengeManager>.Instance.teamManager.rivalJerseyTexture;
			Texture shoeTextureRival = BManager<ChallengeManager>.Instance.teamManager.rivalShoesTexture;
			Texture shortTextureRival = BManager<ChallengeManager>.Instance.teamManager.rivalShortsTexture;

			// If any of the three gear textures is still missing after the wait, the rival falls
			// back to casual gear from the AI setup, with another second allowed for it.
			if (jerseyTextureRival == null || shoeTextureRival == null || shortTextureRival == null) {
				TeamManager.isCasualGearRival = true;
				StopCoroutine (BManager<ChallengeManager>.Instance.teamManager.setRivalGearTextures_AI ());
				StopCoroutine (BManager<ChallengeManager>.Instance.teamManager.setRivalGearTextures ());
				BManager<ChallengeManager>.Instance.teamManager.setAIPlayerAndGears ();
				yield return new WaitForSeconds (1);
			}
			// Only after the gear step does the match count as found: the play button, arena
			// loading callback and rival info panel are shown in that order.
			gameManager.isRivalOutOfGame = false;
			gameManager.isPlayerMatched = true;
			Singleton<UIManager> .Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);
			BManager<ChallengeManager>.Instance.uiAvatarRuleManager.onChangedArenaLoadingCompleted();
			Singleton<UIManager>.Instance.gameUIManager.findRivalManager.showInfoPlayers(gameManager.gameType);
			Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.FindTheRival .transform.GetChild(1).SetActive(true);
			yield return new WaitForSeconds(0);
		}


        /// <summary>
        /// Event triggered when your challenge is rejected by the friend
        /// and response is Challenge decline message based on requeset
        /// </summary>
        /// <param name="e"></param>
        public void FriendChallengeReject(SocketIOEvent e)
        {
            // Unlike a cancel, a reject is shown to the challenger as a decline message.
            Debug.Log("[SocketIO] : Friend rejected your challenge " + e.name + " " + e.data);
            Singleton<UIManager>.Instance.fbPWFUImanager.MakeResponsiveUI();
           Singleton<UIManager>.Instance.fbPWFUImanager.PlayDeclineMsg(SocketConst.PWF_DECLINE_MSG);
        }

        /// <summary>
        /// Event triggered when your pending challenge is canceled
        /// </summary>
        /// <param name="e"></param>
        public void FriendChallengeCancelled(SocketIOEvent e)
        {
            // The receiver clears its busy state and updates the open challenge toast.
            Debug.Log("[SocketIO] : Friend Cancelled his/her challenge " + e.name + " " + e.data);
            Singleton<FBFriendManager>.Instance.setUserBusy(false);
            Singleton<FBFriendManager>.Instance.challengeToast.GetComponent<FBPWFChallengeUIManager>().OnChallengeCancelled();
        }

		/// <summary>
        /// Event triggered when user try to challenge other user 
        /// and other user already has pending challenge
        /// </summary>
        /// <param name="e"></param>
        public void FriendBusyResponse(SocketIOEvent e)
        {
            // Shown to the challenger with the busy message, and the busy state is cleared so
            // another challenge can be sent.
            Debug.Log("[SocketIO] : Friend already has a challenge pending " + e.name + " " + e.data);
            Singleton<UIManager>.Instance.fbPWFUImanager.MakeResponsiveUI();
           Singleton<UIManager>.Instance.fbPWFUImanager.PlayDeclineMsg(SocketConst.PWF_BUSY_MSG);
            Singleton<FBFriendManager>.Instance.setUserBusy(false);
        } 


        /// <summary>
        /// Clearing the type marks the tracker as inactive. The component reference in
        /// socketOnlineTracker is left as is.
        /// </summary>
        public void SocketOnlineTrackerError(SocketIOEvent e)
		{
			Debug.Log("<color=red>[SocketIO] : " + e.name + " " + e.data+"</color>");
			currentSocketType2 = string.Empty;
		}


		/// <summary>
		/// Same as the error case: only the type string is reset.
		/// </summary>
		public void SocketOnlineTrackerClose(SocketIOEvent e)
		{
			Debug.Log("<color=red>[SocketIO] : " + e.name + " " + e.data+"</color>");
			currentSocketType2 = string.Empty;
		}


        /// <summary>
        /// Returns current active Online Friendlist 
        /// </summary>
        /// <param name="e"></param>
        public void CurrentOnlineFriends(SocketIOEvent e)
        {
			Debug.Log("<color=red>[SocketIO] : " + e.name + " " + e.data+"</color>");
            // Reads only the "Facebook" field, then rebuilds the friend list from it.
            JsonUtility.FromJsonOverwrite(e.data.GetField("Facebook").ToString(), activeFriend);
			AddIdINonlineFreindList ();
        }


        /// <summary>
        /// Hit server to get all online online friendlist
        /// </summary>
        public void CheckOnlineAvailableFreinds(){
            // Asks for the list again. The reply arrives as Current_Online_Friend and is handled
            // by CurrentOnlineFriends.
            sendMessage(socketOnlineTracker, "Friend_Get_Online_Friends", string.Empty);

        }


        /// <summary>
        /// Add Current Online Friend to List to Form UI list for PWF status
        /// </summary>
        public void AddIdINonlineFreindList()
        {
			// Clears the list before refilling it, so the list always mirrors the latest server
			// reply, and then refreshes the UI once.
			Singleton<FBFriendManager>.Instance.friendList_Online.Clear();
			for (int i = 0; i < activeFriend.active.Length; i++)
            {
				Singleton<FBFriendManager>.Instance.friendList_Online.Add(activeFriend.active[i]);
                Debug.LogError("Online List " + Singleton<FBFriendManager>.Instance.friendList_Online[i]);
            }
			Singleton<UIManager>.Instance.fbPWFUImanager.RefreshOnlineOfflineList();
        }


		#endregion



        /// <summary>
        /// Event triggered when socket is successfully opened with 
        /// Play Server and Request server to put in one to one matching queue
        /// </summary>
        /// <param name="e"></param>
        public void SocketOpenPlayServer(SocketIOEvent e) {
            // Joins only in classic mode, with more than one human in mpdata, and when the app is
            // not at game-play-finish. Bot matches and finished games never send the join.
            if (gameManager.mode != GameMode.MODE_CLASSIC || mpdata.Human.Count <= 1 || appStatusManager.CurrentAppStatus==AppStatusManager.AppStatus.GamePlayFinish) {
                return;
            }
            currentSocketType = SocketConst.PUBLIC_DNS;
            string action = SocketConst.ACTION_JOIN;

			// The join carries the match CID from mpdata plus the user's email and nickname.
			JoinRequestInfo requestInfo = new JoinRequestInfo(mpdata.CID, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EmailId, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.NickName);
            string data = JsonUtility.ToJson(requestInfo);
            sendMessage(playServerSocket, action, data);
        }

        /// <summary>
        /// Event triggered when socket is successfully opened with
        /// MP Hub Socket
        /// </summary>
        /// <param name="e"></param>
        public void SocketOpenMPHub(SocketIOEvent e) {
            // A manual close can arrive before the open completes, so the new connection is
            // dropped at once.
            if (isHubSocketClosedManually) {
                disconnectSocketConnection(mpHubSocket);
                return;
            }
            if (gameManager.mode != GameMode.MODE_CLASSIC) {
                return;
            }
            currentSocketType = SocketConst.MULTIPLAYER_HUB_DNS;
            string action = SocketConst.ACTION_FIND;
            int Level = GetLevel();
            userStatsData stats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            string univID = string.Empty;
            // Players with fewer than 5 total games send their user ID in the university slot;
            // others send their last arena. For example, 3 wins and 1 loss (4 games) sends userID,
            // while 3 wins and 2 losses (5 games) sends the arena.
            int totalGamesPlayed = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
            BotWinChance botWinChance = Singleton<GameResultDataManager>.Instance.lastBotWinChanceSaved;
            if (totalGamesPlayed < 5)
            {
				univID = stats.userID;
            }
            else
            {
				univID = stats.LastPlayedArena.ToString();
            }
            DashboardInfo info = Singleton<DashboardManager>.Instance.dashboardInfo;
            int viewType = info.isSwipeModeEnabled() ? 0 : 1;
            string pro_Pic_URL_ = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData.Pro_Pic_URL;


			SocketRequestInfo requestInfo;
			// In march-to-glory mode the request sets "Y" and carries the current match's fee and
			// rival university; otherwise it sets "N" with fee 0.
			if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY) {
				string RivaluniID = Singleton<M2GManager>.Instance.m2gMapManager.m2gCurrentMatchProperties.RivalUniv;
				int fees = Singleton<M2GManager>.Instance.m2gMapManager.m2gCurrentMatchProperties.MatchFees;
				requestInfo = new SocketRequestInfo(string.Empty, stats.selectedUniversityId, univID, "IR1", Level, string.Empty, stats.userID, SocketConst.PUBLIC_URL, stats.NickName, gameManager.sessionELO,
					stats.SelectedBallId, stats.SelectedJerseyId, stats.SelectedShortsId, stats.SelectedShoesId, stats.PlayerId, stats.AvatarModel, viewType, pro_Pic_URL_, "Y", fees, gameManager.showPicBot, gameManager.botPicID, stats.UserBall.level, gameManager.quickMatchWithBot, RivaluniID,string.Empty,string.Empty);		
			} else {
				requestInfo = new SocketRequestInfo(string.Empty, stats.selectedUniversityId, univID, "IR1", Level, string.Empty, stats.userID, SocketConst.PUBLIC_URL, stats.NickName, gameManager.sessionELO,
					stats.SelectedBallId, stats.SelectedJerseyId, stats.SelectedShortsId, stats.SelectedShoesId, stats.PlayerId, stats.AvatarModel, viewType, pro_Pic_URL_, "N", 0, gameManager.showPicBot, gameManager.botPicID, stats.UserBall.level, gameManager.quickMatchWithBot, string.Empty,string.Empty,string.Empty);
			}

            string dataString = JsonUtility.ToJson(requestInfo);
            sendMessage(mpHubSocket, action, dataString);
        }

        /// <summary>
        /// Returns the stored user level, except that before a fixed cutoff date it returns 8
        /// instead.
        /// </summary>
        private int GetLevel() {
            int Level = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level;
            if (System.DateTime.Now < new System.DateTime(2016, 8, 1)) {
                Level = 8;
            }
            return Level;
        }

        /// <summary>
        /// Event triggered when socket emits error for the PlayServer
        /// </summary>
        /// <param name="e"></param>
        public void SocketErrorPlayServer(SocketIOEvent e) {

        }
        /// <summary>
        /// Event triggered when socket emits error for the MP Hub
        /// </summary>
        /// <param name="e"></param>
        public void SocketErrorMPHub(SocketIOEvent e) {
            
        }
        /// <summary>
        /// Event triggered when socket is closed from the ServerSocket
        /// and while socket is on process, starts counting
        /// for next connection to play server
        /// </summary>
        /// <param name="e"></param>
        public void SocketClosePlayServer(SocketIOEvent e) {
            // Schedules a reconnect only when the socket really dropped and was not closed on
            // purpose. The field is cleared so the next connection starts fresh.
            if (!playServerSocket.IsConnected && !isPlaySocketClosedManually) {
                playServerSocket = null;
                startCountingPS = true;
            }
        }


        /// <summary>
        /// Event triggered when socket is closed from the MPHubSocket
        /// and while socket is on process, starts counting
        /// for next connection to hub server
        /// </summary>
        /// <param name="e"></param>
        public void SocketCloseMPHub(SocketIOEvent e) {
            // A hub drop schedules the play server connection via createPlayerSeverConnection, not
            // a new hub search. This happens only when mpdata already lists more than one human
            // and the close was not manual.
            if (!mpHubSocket.IsConnected) {
                mpHubSocket = null;
                if (mpdata.Human.Count > 1 && !isHubSocketClosedManually) {
                    startCounting = true;
                }
            }
        }
        #endregion


        private void boom() {

        }

        #region update
        /// <summary>
        /// Update to manage counting for reconnection on socketIO
        /// </summary>
        private bool startCounting, startCountingPS;
        private int frames = 0;
        void Update() {
            if (startCounting) {
                frames++;
                if (frames >= 30) {
                    frames = 0;
                    startCounting = false;
                    // Connects to the play server using mpdata.DN, or FriendDNS in friend mode.
                    createPlayerSeverConnection();
                }
            }
            if (startCountingPS) {
                frames++;
                if (frames >= 30) {
                    frames = 0;
                    startCountingPS = false;
                    // Retries the play server at the same DN after an unexpected close.
                    gameManager.createPlayServerSocketConnection(mpdata.DN);
                }
            }
        }



        #endregion

        /// <summary>
        /// Registered for the hub; no work is done here.
        /// </summary>
        public void OnHUBCircleFound(SocketIOEvent e) {
        }
        /// <summary>
        /// Holds the enumerator from the most recent OnHUBCircleClosed; each call replaces it.
        /// </summary>
        public IEnumerator hUBCircleClosed_Coroutine;
        public void OnHUBCircleClosed(SocketIOEvent e) {
            hUBCircleClosed_Coroutine = HUBCircleClosed_Coroutine(e);
            StartCoroutine(hUBCircleClosed_Coroutine);
        }


        /// <summary>
        /// Fills mpdata from the hub result and locks the cancel button. It then loads the rival:
        /// the other human when there are two or more, otherwise the first bot.
        /// </summary>
        private IEnumerator HUBCircleClosed_Coroutine(SocketIOEvent e) {
            string x = e.data.ToString();

            JsonUtility.FromJsonOverwrite(x, mpdata);
            
            Singleton<UIManager>.Instance.gameUIManager.findRivalManager.mzone.cancelButton.GetComponentInChildren<Button>().enabled = false;
            if (mpdata.Human.Count > 1) {
                int humanDataIndex=0;
                string user_ID = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID;
                string hub_socket_userID = Singleton<SocketManager>.Instance.mpdata.Human[0].UID;
                if (user_ID.Equals(hub_socket_userID))
                {
                    // Writes the user's own Elo into their own slot, and the rival is read from
                    // the other index.
                    humanDataIndex = 1;
                    mpdata.Human[0].ER = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
                }
                else
                {
                    humanDataIndex = 0;
                    mpdata.Human[1].ER = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
                }
                JSONObject humanData = e.data["Human"][humanDataIndex];
                string rivalData = humanData.ToString();
                JsonUtility.FromJsonOverwrite(rivalData, Singleton<RivalData>.Instance);
                Singleton<TimerController>.Instance.isBOT = false;
            } else {
                // With a single human, the user is Human[0], and the rival comes from Bots[0] with
                // its university and Elo adjusted afterwards.
                Singleton<SocketManager>.Instance.mpdata.Human[0].ER = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
                JSONObject botData = e.data["Bots"][0];
                string botMpData = botData.ToString();
                JsonUtility.FromJsonOverwrite(botMpData, Singleton<RivalData>.Instance);
                Singleton<TimerController>.Instance.isBOT = true;
                OverwriteBotData();
            }
            
            // Hides the cancel button, waits 4 seconds, then drops the hub. The play server
            // address is already in mpdata.DN.
            Singleton<UIManager>.Instance.gameUIManager.findRivalManager.mzone.cancelButton.SetActive(false);
            yield return new WaitForSeconds(4);
            disconnectSocketConnection(mpHubSocket);
            checkIfNameIsYou();
            Singleton<UIManager>.Instance.gameUIManager.findRivalManager.mzone.cancelButton.GetComponentInChildren<Button>().enabled = true;
            Singleton<UIManager>.Instance.gameUIManager.findRivalManager.OnRivalFound();
            yield return new WaitForSeconds(0);
        }

        /// <summary>
        /// In world-clash mode the bot gets a random university; Random.Range with ints excludes
        /// the upper bound, so the index is between 0 and count minus 1. In march-to-glory mode it
        /// gets the match's rival university. In either mode its Elo is set to the user's own.
        /// </summary>
        private void OverwriteBotData() {
            RivalData rr = Singleton<RivalData>.Instance;
            UniversityData data=null;
            if(BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.WORLD_CLASH) {
				int randomuniv_id = UnityEngine.Random.Range (0, Singleton<UIManager>.Instance.getUnivData<int> (univDataRetType.univCount, -1)); 
				data = Singleton<UIManager>.Instance.getUnivData<UniversityData> (univDataRetType.univInfoContainer_Index, randomuniv_id);
				rr.UN = data.id;
			} else if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY) {
				rr.UN = Singleton<M2GManager>.Instance.m2gMapManager.m2gCurrentMatchProperties.RivalUniv;
			}
            rr.ER = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
        }

        private void checkIfNameIsYou() {
            // Only the exact name "You" is replaced, so the rival label never reads as the player.
            if (Singleton<RivalData>.Instance.NN == "You") {
                Singleton<RivalData>.Instance.NN = "Rival";
            }
        }

        public void OnServerCircleClosed(SocketIOEvent e) {
            // Stores the user's Elo in their own Human slot, then ends friend-server routing by
            // clearing the flag.
            if (mpdata.Human.Count > 1) {
                string user_ID = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID;
                string hub_socket_userID = Singleton<SocketManager>.Instance.mpdata.Human[0].UID;
                if (user_ID.Equals(hub_socket_userID))
                {
                    mpdata.Human[0].ER = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
                }
                else
                {
                    mpdata.Human[1].ER = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
                }
            }
			Singleton<FacebookManager>.Instance.playWithFriendHubServer = false;
        }

        /// <summary>
        /// Registered on the play server; no work is done here.
        /// </summary>
        public void OnServerCircleFound(SocketIOEvent e) {

        }

        /// <summary>
        /// Registered on the play server; no work is done here.
        /// </summary>
        public void OnNewPlayerJoined(SocketIOEvent e) {
        }

        public void OnYouLeft(SocketIOEvent e) {
            // Passes the self-leave event to the chat manager; it is the only play-server leave
            // event handled here.
            Singleton<ChatManager>.Instance.OnSelfLeft();
        }
        /// <summary>
        /// Registered on the play server; no work is done here.
        /// </summary>
        public void OnPlayerLeft(SocketIOEvent e) {
        }

        /// <summary>
        /// Event received when rematch request is sent
        /// </summary>
        /// <param name="e"></param>
        public void OnRematchRequest(SocketIOEvent e) {
        }

        /// <summary>
        /// Event triggered when a message is sent by any other
        /// player in this session
        /// </summary>
        /// <param name="e"></param>
        public void OnMessageReceived(SocketIOEvent e) {
        }
        /// <summary>
        /// Registered for shoot events; no work is done here.
        /// </summary>
        public void onListeningShoot(SocketIOEvent e) {

        }

        /// <summary>
        /// Registered for block events; no work is done here.
        /// </summary>
        public void onListeningBlock(SocketIOEvent e) {

        }

        /// <summary>
        /// Registered for move events; no work is done here.
        /// </summary>
        public void onListeningMove(SocketIOEvent e) {

        }

        /// <summary>
        /// Registered for rematch requests; no work is done here.
        /// </summary>
        public void onListeningRematch(SocketIOEvent e) {

        }

        /// <summary>
        /// Registered for rematch responses; no work is done here.
        /// </summary>
        public void onListeningRematchResponse(SocketIOEvent e) {

        }

        /// <summary>
        /// Registered for alink messages; no work is done here.
        /// </summary>
        public void OnMessageReceivedFromAlink(SocketIOEvent e) {

        }

        /// <summary>
        /// Registered for alink disconnects; no work is done here.
        /// </summary>
        public void OnAlinkDisconnected(SocketIOEvent e) {

        }
        #endregion

    }
}
