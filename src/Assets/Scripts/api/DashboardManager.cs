/*
 * Client-side gateway between the game and its backend, kept as one Unity singleton. Most public
 * methods build a small request object, turn it into JSON with JsonUtility and hand it to
 * sendRequest. That starts a coroutine which posts the text through EncryptionHandler.EncryptIt,
 * waits up to 30 seconds, and returns either the DecryptIt output or one of two sentinel strings,
 * "Error_In_Download" and "Unauthorised request", to the caller's callback. The bot methods use a
 * second coroutine that posts plain form fields, waits longer and returns the raw reply. The
 * cached DashboardInfo, loaded lazily from PlayerPrefs, is shared state: the login flows rebuild
 * it from server replies, sometimes after a stash conversion request, the sync path reads the
 * email from it and the tournament sync writes to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using com.quavovel.bball.ui;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.listener;
using com.quavovel.bball.ac;

namespace com.quavovel.bball.api
{
    /// <summary>
    /// One shared instance, reached through Singleton&lt;DashboardManager&gt;.Instance. Request
    /// coroutines are started on this component, so they stop if its GameObject is deactivated or
    /// destroyed. All request methods except sendAssetBundleURLRequest end in sendRequest or
    /// sendRequestSecured.
    /// </summary>
    public class DashboardManager : Singleton<DashboardManager>, IAPIManager, IManager
    {
        /// <summary>
        /// Becomes true only when a login flow has stored a fresh dashboard: both branches of
        /// sendAutoLoginRequest and sendLoginRequest, and the stash-conversion branch of
        /// sendFacebookRegistrationRequest. Nothing here sets it back to false, so once it is set,
        /// focus-loss syncs keep running for the rest of the session.
        /// </summary>
        bool intialDashboardDownloaded = false;

        /// <summary>
        /// Unity passes true when the app gains focus and false when it loses it, so this sync
        /// fires on focus loss, and only after a login has set intialDashboardDownloaded.
        /// </summary>
        void OnApplicationFocus(bool pauseStatus)
        {
            if (pauseStatus == false && intialDashboardDownloaded == true)
            {
                // The callback discards the reply. The -1 goes through Enum.IsDefined in
                // sendSyncDataRequest, which chooses between a single group and the all-groups
                // loop.
                sendSyncDataRequest(delegate (string a) { }, -1);
            }
        }

        private void OnApplicationPause()
        {
        }

        #region Dashboard

        [SerializeField]
        DashboardInfo _dashboardInfo;

        /// <summary>
        /// Parsed from the "Dashboard_Info" PlayerPrefs string on first read and cached in
        /// _dashboardInfo afterwards, so later PlayerPrefs changes are not seen through this
        /// getter. The login flows never replace the object. They call update on it and, on the
        /// conversion path, also overwrite its fields with FromJsonOverwrite.
        /// </summary>
        public DashboardInfo dashboardInfo
        {
            get
            {
                if (_dashboardInfo == null)
                {
                    _dashboardInfo = JsonUtility.FromJson<DashboardInfo>(PlayerPrefs.GetString("Dashboard_Info"));

                }
                return _dashboardInfo;
            }
        }

        #endregion

        #region UnityAPI


        public override void onInstanceCreated()
        {
            LoadDashboardInfo_FromTextAssetToPlayerprefs();
        }

        // Checks if we already have Dashboard_Info in prefs on startup
        private void LoadDashboardInfo_FromTextAssetToPlayerprefs()
        {
            // The prefs key passed here must match the "Dashboard_Info" key that the dashboardInfo
            // getter parses.
            C.LoadAssetDataInPlayerPrefs(APIFileName.DASHBOARD_INFO, "Dashboard_Info", true);
        }

        /// <summary>
        /// Clears the per-session try-ball popup flag on quit, so the next session starts with it
        /// at 0.
        /// </summary>
        private void OnApplicationQuit()
        {
            PlayerPrefs.SetInt(PrefsConsts.TRY_BALL_POPUP_SHOWN_INSESSION, 0);
        }



        #endregion


        #region Auto-Login



        /// <summary>
        /// Replays the stored login. If PlayerPrefs "Login_Type" holds the FB value, which
        /// sendFacebookRegistrationRequest writes on success, a Facebook LOGIN request is sent; any
        /// other value falls back to sendLoginRequest. onComplete receives either a sentinel string
        /// or the dashboard JSON that was stored.
        /// </summary>
        public void sendAutoLoginRequest(UnityAction<string> onComplete)
        {
            dashboardInfo.UserProfileData.fbProfileData.changeLoginType_ForLocalUse();

            if (PlayerPrefs.GetString("Login_Type") == LoginType.FB.ToString())
            {
                // result here is whatever sendFacebookRegistrationRequest passes on: the server
                // reply, a sentinel, or, if that method already ran the stash conversion, the
                // rebuilt dashboard JSON. The same conversion check below is then applied to it.
                // The bool argument is not read.
                sendFacebookRegistrationRequest(new FacebookRegistration(RequestType.LOGIN),
                                                delegate (string result, bool shouldUpdate)
                                                {
                                                    // Both strings are the sentinels produced by
                                                    // processRequest; anything else is treated as
                                                    // dashboard JSON.
                                                    if (result != "Error_In_Download" && result != "Unauthorised request")
                                                    {
                                                        // A fresh DashboardInfo is filled so that the live
                                                        // dashboard stays untouched until the reply has been
                                                        // checked and, if needed, converted.
                                                        DashboardInfo dInfo = new DashboardInfo();
                                                        JsonUtility.FromJsonOverwrite(result, dInfo);

                                                        // Stash conversion is needed when the common jersey
                                                        // list is empty while the branded list exists and
                                                        // has entries. For example, 0 common and 3 branded
                                                        // triggers it, while 0 and 0, or 0 and null, does
                                                        // not.
                                                        if (dInfo.UserProfileData.MyStash.CommonJerseyArray.Count == 0 && dInfo.UserProfileData.MyStash.BrandedJerseyArray != null && dInfo.UserProfileData.MyStash.BrandedJerseyArray.Count > 0)
                                                        {
                                                            // The dashboard is stored only inside this callback,
                                                            // after the conversion reply arrives. On a
                                                            // conversion error nothing is stored and
                                                            // intialDashboardDownloaded stays as it was.
                                                            SendNewStashRequest(dInfo.UserProfileData.MyStash,
                                                                                delegate (string fResult)
                                                                                {
                                                                                    if (fResult == "Error_In_Download" || fResult == "Unauthorised request")
                                                                                    {
                                                                                        onComplete.Invoke(fResult);
                                                                                        return;
                                                                                    }
                                                                                    JsonUtility.FromJsonOverwrite(result, dInfo);//Setting UserGameData
                                                                                    // FromJsonOverwrite replaces only the fields present
                                                                                    // in fResult, so profile fields that the conversion
                                                                                    // reply leaves out keep the values from the login
                                                                                    // reply.
                                                                                    JsonUtility.FromJsonOverwrite(fResult, dInfo.UserProfileData);

                                                                                    // These are fixed positions: BallData needs at least
                                                                                    // ten entries here, or this line throws and
                                                                                    // onComplete is never called.
                                                                                    dInfo.UserProfileData.MyStash.BallData[5].Level = 1;
                                                                                    dInfo.UserProfileData.MyStash.BallData[9].Level = 1;

                                                                                    intialDashboardDownloaded = true;

                                                                                    // Resets the selected gear and trims the ball id
                                                                                    // before the JSON is rebuilt, so the stored
                                                                                    // dashboard carries the reset selection.
                                                                                    ChangeSelectedItem(dInfo);

                                                                                    // AssetBundleData and fbProfileData are carried over
                                                                                    // from the current dashboard, so the server copy
                                                                                    // does not replace the values held locally.
                                                                                    dInfo.AssetBundleData = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData;
                                                                                    dInfo.UserProfileData.fbProfileData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData;
                                                                                    // result is reassigned so that the stored JSON and
                                                                                    // the value given to onComplete are the merged
                                                                                    // dashboard, not the raw login reply.
                                                                                    result = JsonUtility.ToJson(dInfo);

                                                                                    dashboardInfo.update(result, false);
                                                                                    JsonUtility.FromJsonOverwrite(result, Singleton<DashboardManager>.Instance.dashboardInfo);

                                                                                    onComplete.Invoke(result);
                                                                                });
                                                        }
                                                        else
                                                        {
                                                            // No conversion is needed: the reply is stored as
                                                            // is, without the ball-level, gear-selection or
                                                            // asset-bundle adjustments made on the conversion
                                                            // path.
                                                            dashboardInfo.update(result, false);
                                                            intialDashboardDownloaded = true;
                                                            onComplete.Invoke(result);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Sentinels pass straight through, so the caller can
                                                        // tell download failures apart from unauthorised
                                                        // replies.
                                                        onComplete.Invoke(result);
                                                    }
                                                });
            }
            else
            {
                // Any Login_Type other than the FB value, including a missing key, takes this path
                // with a default LogIn object.
                sendLoginRequest(new LogIn(),
                                 delegate (string result) { onComplete.Invoke(result); }
                                );
            }
        }

        /// <summary>
        /// Puts jersey, shoes and shorts back to the "1000C" id and cuts the ball id at its first
        /// underscore. For example, "B12_7" becomes "B12", while an id without "_" is left
        /// unchanged. It is called only on the stash-conversion paths.
        /// </summary>
        void ChangeSelectedItem(DashboardInfo dInfo)
        {
            dInfo.UserProfileData.UserStats.SelectedJerseyId = "1000C";
            dInfo.UserProfileData.UserStats.SelectedShoesId = "1000C";
            dInfo.UserProfileData.UserStats.SelectedShortsId = "1000C";
            String ballId = dInfo.UserProfileData.UserStats.SelectedBallId;

            if (ballId.Contains("_"))
            {
                dInfo.UserProfileData.UserStats.SelectedBallId = ballId.Substring(0, ballId.IndexOf("_"));
            }
        }

        /// <summary>
        /// Posts the stash, wrapped in a NewStashRequestInfo, to the conversion endpoint and passes
        /// the reply on unchanged, whether it is a sentinel or JSON. The callers overlay that JSON
        /// onto UserProfileData.
        /// </summary>
        private void SendNewStashRequest(ProfileData.myStash myStash,
                                         UnityAction<string> onComplete)
        {

            string dataToSend = JsonUtility.ToJson(new NewStashRequestInfo(myStash));
            sendRequest(string.Empty,
                        APIConst.GET_STASHCONVERSION_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });
        }

        #endregion


        #region Login



        /// <summary>
        /// Follows the same flow as the Facebook branch of sendAutoLoginRequest, but sends the
        /// LogIn JSON to LOGIN_URL and saves the AC key on the conversion path.
        /// </summary>
        public void sendLoginRequest(LogIn loginInfo, UnityAction<string> onComplete)
        {
            dashboardInfo.UserProfileData.fbProfileData.changeLoginType_ForLocalUse();

            string dataToSend = JsonUtility.ToJson(loginInfo);
            sendRequest(RequestType.LOGIN.ToString(),
                        APIConst.LOGIN_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            if (result != "Error_In_Download" && result != "Unauthorised request")
                            {
                                DashboardInfo dInfo = new DashboardInfo();
                                JsonUtility.FromJsonOverwrite(result, dInfo);

                                if (dInfo.UserProfileData.MyStash.CommonJerseyArray.Count == 0 && dInfo.UserProfileData.MyStash.BrandedJerseyArray != null && dInfo.UserProfileData.MyStash.BrandedJerseyArray.Count > 0)
                                {
                                    // AC_Key is saved only on this conversion path, before the
                                    // conversion request goes out; the non-conversion branch does
                                    // not write it.
                                    PlayerPrefs.SetString("AC_Key", dInfo.AC);

                                    SendNewStashRequest(dInfo.UserProfileData.MyStash,
                                                        delegate (string fResult)
                                                        {
                                                            if (fResult == "Error_In_Download" || fResult == "Unauthorised request")
                                                            {
                                                                onComplete.Invoke(fResult);
                                                                return;
                                                            }
                                                            JsonUtility.FromJsonOverwrite(result, dInfo);//Setting UserGameData
                                                            JsonUtility.FromJsonOverwrite(fResult, dInfo.UserProfileData);

                                                            // BallData needs at least ten entries here, as in
                                                            // sendAutoLoginRequest.
                                                            dInfo.UserProfileData.MyStash.BallData[5].Level = 1;
                                                            dInfo.UserProfileData.MyStash.BallData[9].Level = 1;

                                                            intialDashboardDownloaded = true;

                                                            ChangeSelectedItem(dInfo);

                                                            dInfo.AssetBundleData = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData;
                                                            dInfo.UserProfileData.fbProfileData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData;
                                                            result = JsonUtility.ToJson(dInfo);

                                                            dashboardInfo.update(result, false);
                                                            JsonUtility.FromJsonOverwrite(result, Singleton<DashboardManager>.Instance.dashboardInfo);

                                                            onComplete.Invoke(result);
                                                        });
                                }
                                else
                                {
                                    // Here too the reply is stored without the gear reset and
                                    // asset-bundle carry-over that the conversion path performs.
                                    dashboardInfo.update(result, false);
                                    intialDashboardDownloaded = true;
                                    onComplete.Invoke(result);
                                }
                            }
                            else
                            {
                                onComplete.Invoke(result);
                            }
                        });
        }

        #endregion


        #region Asset Bundle

        /// <summary>
        /// Registers the listener with the shared AllListeners list first, so it is in place before
        /// the download coroutine starts on this component.
        /// </summary>
        public void sendAssetBundleURLRequest(IDownloadListener downloadListener)
        {
            Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.univDownloadListener, downloadListener);

            StartCoroutine (Singleton<AssetBundleManager>.Instance.downloadAssetbundle ("AssetBundle/aburl_list_and", true, true));
        }

        #endregion


        #region Registration

        /// <summary>
        /// Passes straight through: the Registration JSON goes to Registration_URL, the reply or
        /// sentinel comes back unchanged, and the dashboard is not touched.
        /// </summary>
        public void sendRegistrationRequest(Registration registration,
                                            UnityAction<string> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(registration);
            sendRequest(RequestType.REGISTER.ToString(),
                        APIConst.Registration_URL,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke(result); }
                            );
        }

        #endregion


        #region Facebook Registration

        /// <summary>
        /// Sends the Facebook registration or login to LOGIN_URL and reports the reply with a flag.
        /// The flag is false after this method has run the stash conversion itself. It is true when
        /// the reply is passed on for the caller to handle, which covers both a plain success and
        /// the sentinel from the first request.
        /// </summary>
        public void sendFacebookRegistrationRequest(FacebookRegistration fbRegistration,
                                            UnityAction<string, bool> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(fbRegistration);

            dashboardInfo.UserProfileData.fbProfileData.changeLoginType_ForLocalUse();

            sendRequest(RequestType.PUT.ToString(),
                        APIConst.LOGIN_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            if (result != "Error_In_Download" && result != "Unauthorised request")
                            {
                                DashboardInfo dInfo = new DashboardInfo();
                                JsonUtility.FromJsonOverwrite(result, dInfo);
                                // This is the same conversion test as in the login flows: an empty
                                // common jersey list together with a non-empty branded list.
                                if (dInfo.UserProfileData.MyStash.CommonJerseyArray.Count == 0 && dInfo.UserProfileData.MyStash.BrandedJerseyArray != null && dInfo.UserProfileData.MyStash.BrandedJerseyArray.Count > 0)
                                {
                                    SendNewStashRequest(dInfo.UserProfileData.MyStash,
                                                        delegate (string fResult)
                                                        {
                                                            if (fResult == "Error_In_Download" || fResult == "Unauthorised request")
                                                            {
                                                                // A conversion failure reports the sentinel with
                                                                // false, the same flag as a converted success, so
                                                                // callers must check the string itself.
                                                                onComplete.Invoke(fResult, false);
                                                                return;
                                                            }
                                                            JsonUtility.FromJsonOverwrite(result, dInfo);//Setting UserGameData
                                                            JsonUtility.FromJsonOverwrite(fResult, dInfo.UserProfileData);

                                                            dInfo.UserProfileData.MyStash.BallData[5].Level = 1;
                                                            dInfo.UserProfileData.MyStash.BallData[9].Level = 1;

                                                            intialDashboardDownloaded = true;

                                                            ChangeSelectedItem(dInfo);

                                                            dInfo.AssetBundleData = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData;
                                                            dInfo.UserProfileData.fbProfileData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData;
                                                            result = JsonUtility.ToJson(dInfo);

                                                            dashboardInfo.update(result, false);
                                                            JsonUtility.FromJsonOverwrite(result, Singleton<DashboardManager>.Instance.dashboardInfo);

                                                            onComplete.Invoke(result, false);
                                                        });
                                }
                                else
                                {
                                    // On success without conversion, the dashboard is not stored
                                    // here. The method records the login type that
                                    // sendAutoLoginRequest later checks and sets the gift flag to
                                    // 1 when isOldFBuser is false. The conversion branch above
                                    // writes neither key.
                                    if (!dInfo.isOldFBuser) PlayerPrefs.SetInt(APIPrefsKey.FB_LOGIN_SUCCESS_GIFT, 1);
                                    PlayerPrefs.SetString("Login_Type", LoginType.FB.ToString());
                                    onComplete.Invoke(result, true);
                                }
                            }
                            else
                            {
                                onComplete.Invoke(result, true);
                            }
                        });
        }

        #endregion

        #region Saveing the Order of IAP Purchased

        /// <summary>
        /// Sends the purchase order JSON to the purchased-order URL and passes the reply back
        /// unchanged.
        /// </summary>
        public void sendSavePurchasedOrder(SavePurchasedOrder savePurchasedOrder, UnityAction<string> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(savePurchasedOrder);
            sendRequest(RequestType.SAVE_ORDER.ToString(),
                        APIConst.SYNC_PURCHASED_ORDER_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });
        }

        /// <summary>
        /// Wraps the product and transaction ids in an IapBenefitConfirmation and returns the reply
        /// unchanged.
        /// </summary>
        public void confirmIapBenefit(string prodID, string transID, UnityAction<string> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(new IapBenefitConfirmation(prodID, transID));
            sendRequest(string.Empty,
                        APIConst.IAP_BENEFITS_CONFIRM_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });
        }

        public void saveInAppOrder(string receipt, UnityAction<string> onComplete)
        {
            string dataToSend;
            bool isAndroid = true;
            // The platform flag is inferred from the receipt text alone: any receipt containing
            // "orderId" is sent with isAndroid false, and every other receipt with true.
            if (receipt.Contains("orderId")) isAndroid = false;
            dataToSend = JsonUtility.ToJson(new FraudDetection(receipt, isAndroid));

            sendRequest(string.Empty,
                        APIConst.SAVE_INAPP_ORDER_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });
        }

        #endregion

        #region Sync Data

        /// <summary>
        /// Syncs one data group when specificSyncRequest names a defined Sync_Type value. Otherwise
        /// it syncs every group index from 0 up to the number of Sync_Type names, skipping index 4.
        /// In both cases a last-updated-time request is sent straight away, without waiting for the
        /// group syncs.
        /// </summary>
        public void sendSyncDataRequest(UnityAction<string> onComplete, int specificSyncRequest = -1)
        {
            // The email is read once, so every group request in this call carries the same value.
            string email = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EmailId;

            if (Enum.IsDefined(typeof(Sync_Type), specificSyncRequest))
            {
                Sync_Type type = (Sync_Type)specificSyncRequest;
                syncEachGroupData(type, email,
                delegate (string result)
                {
                    onComplete.Invoke(result);
                }
                );
            }
            else
            {
                // Indices are cast straight to Sync_Type, so the loop walks the values 0 through
                // N-1, where N is the number of names.
                int syncType_Count = Enum.GetNames(typeof(Sync_Type)).Length;

                int count = 0;
                count = 0;
                int pending = 0;
                while (count < syncType_Count)
                {
                    // This loop never syncs index 4; that group can only go through the
                    // single-group branch above.
                    if (count == 4)
                    {
                        count++;
                        continue;
                    }

                    // pending counts the requests in flight, and with N names the loop issues N-1
                    // of them. For example, with 6 names it sends 0, 1, 2, 3 and 5, and pending
                    // reaches 5.
                    pending++;
                    syncEachGroupData((Sync_Type)count, email,
                        delegate (string result)
                        {
                            pending--;

                            // onComplete fires once, when the last outstanding reply arrives, and
                            // receives only that last reply; earlier replies, sentinels included,
                            // are dropped.
                            if (pending == 0)
                            {
                                onComplete.Invoke(result);
                            }
                        }
                        );

                    count++;
                }
            }
            //Last update in server
            sendSyncLastUpdatedTime(new SyncLastUpdatedTime(),
                                    delegate (string result) { });

        }

        void syncEachGroupData(Sync_Type syncType, string email, UnityAction<string> onComplete)
        {
            // Builds a SyncData for one group with no payload. syncPromoDetails uses the same type
            // with a promotions payload.
            SyncData syncData = new SyncData(email, syncType, null);
            string dataToSend = JsonUtility.ToJson(syncData);
            sendRequest(RequestType.SYNC_DATA.ToString(),
                        APIConst.SYNC_DATA_URL,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke(result); });
        }

        void sendSyncLastUpdatedTime(SyncLastUpdatedTime synclastUpdatedTime, UnityAction<string> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(synclastUpdatedTime);

            // Posted to the same URL with the same request type as the group syncs, so only the
            // JSON body differs.
            sendRequest(RequestType.SYNC_DATA.ToString(),
                        APIConst.SYNC_DATA_URL,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke(result); });
        }


        /// <summary>
        /// Variant of sendRequest for bot data: the BotDataInfo is sent as form fields instead of
        /// as a JSON string.
        /// </summary>
        public void sendRequestSecured(string requestType, string url, BotDataInfo botInfo, UnityAction<string> onComplete)
        {
            StartCoroutine(processRequestSecured(requestType, url, botInfo, onComplete));
        }

        IEnumerator processRequestSecured(string requestType, string url, BotDataInfo botInfo, UnityAction<string> onComplete)
        {
            WWWForm form = new WWWForm();
            form.AddField("game", botInfo.game);
            form.AddField("elo", botInfo.elo);
            form.AddField("shootdata", botInfo.shootdata);
            form.AddField("pid", botInfo.pid);
            form.AddField("arena", botInfo.arena);

            Dictionary<String, String> headers = form.headers;
            headers["mask"] = APIConst.Encrypt.DEVICE_ID;
            headers["payload"] = APIConst.Encrypt.PAYLOAD_KEY;

            WWW www = null;

            string encryptData = EncryptionHandler.EncryptIt(form.data.ToString());
           
            byte[] dataByte = System.Text.Encoding.ASCII.GetBytes(encryptData);

            www = new WWW(url, form.data, headers);
            
            // The limit is counted down by Time.deltaTime each frame, so it follows
            // Time.timeScale, and it is ten times the limit in processRequest.
            float timeout = 300;
            while (!www.isDone && timeout >= 0)
            {
                timeout -= Time.deltaTime;
                yield return null;
            }

            string result = null;
            // A request still running when the limit passes has isDone false, so it is reported as
            // a download error and then disposed, which abandons it.
            if (www != null && www.isDone && www.error == null)
            {
                result = www.text;
            }
            else
            {
                result = "Error_In_Download";
            }
            if (www != null)
            {
                www.Dispose();
            }
            // The callback runs after Dispose; by then result is already a separate string.
            onComplete(result);
        }

        #endregion

        #region MatchDetails

        public void SyncMatchDetails_Start(UnityAction<string> onComplete)
        {
            // Sends a MatchDetails_Start built by its parameterless constructor, so the body
            // depends entirely on that class.
            MatchDetailsClass.MatchDetails_Start saveInfo = new MatchDetailsClass.MatchDetails_Start();

            string dataToSend = JsonUtility.ToJson(saveInfo);
            sendRequest(string.Empty,
                        APIConst.GET_MATCHDETAILS_URL,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke(result); });
        }

        public void SyncMatchDetails_End(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard, float p1EloRating, float p2EloRating, Boolean userQuit, Boolean rivalQuit, UnityAction<string> onComplete)
        {
            // Sends the two scoreboards and both quit flags in a MatchDetails_End, to the same URL
            // as the start call.
            MatchDetailsClass.MatchDetails_End saveInfo = new MatchDetailsClass.MatchDetails_End(userScoreboard, rivalScoreboard, userQuit, rivalQuit);

            string dataToSend = JsonUtility.ToJson(saveInfo);
            sendRequest(string.Empty,
                        APIConst.GET_MATCHDETAILS_URL,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke(result); });
        }

        #endregion

        #region Arena Data

        public void SyncArenaData(userCourtData.CourtData courtData, UnityAction<string> onComplete)
        {
            // Arena stats are wrapped in ArenaStatsInfo and go to the general SYNC_DATA_URL, which
            // the group syncs also use.
            ArenaStatsInfo arenaInfo = new ArenaStatsInfo(courtData);
            string dataToSend = JsonUtility.ToJson(arenaInfo);
            sendRequest(string.Empty,
                        APIConst.SYNC_DATA_URL,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke(result); });
        }

        public void FTUE_Screen(string screenName, UnityAction<string> onComplete)
        {
            // Records, by name, that a first-time-user screen was reached;
            // sendAppLaunchFTUEMetrics is one caller.
            FTUE_ScreenDetails_Metrics screenInfo = new FTUE_ScreenDetails_Metrics(screenName);

            string dataToSend = JsonUtility.ToJson(screenInfo);
            sendRequest(string.Empty,
                        APIConst.GET_FTUESCREENSMETRICS_URL,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke(result); });
        }

        public void SAVE_Item(CurrencyType currencyType, float amount, string ItemName, string Category, UnityAction<string> onComplete)
        {
            // Reports an item bought, with its currency type, amount, name and category.
            SAVE_ITEM_MATRICS itemInfo = new SAVE_ITEM_MATRICS(currencyType, amount, ItemName, Category);

            string dataToSend = JsonUtility.ToJson(itemInfo);
            sendRequest(string.Empty,
                        APIConst.GET_SAVEITEMS_URL,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke(result); });
        }

        #endregion


        #region GenericMethods


        public void sendRequest(string requestType, string url, string data, UnityAction<string> onComplete)
        {
            // Entry point for JSON requests: the work runs in processRequest as a coroutine on
            // this component.
            StartCoroutine(processRequest(requestType, url, data, onComplete));
        }

        /// <summary>
        /// Puts the output of EncryptionHandler.EncryptIt into one form field, named by
        /// APIConst.Encrypt.APP_REQUEST, adds the mask and payload headers, and posts it. After a
        /// successful download, the body is checked for the "Unauthorised request" text before
        /// decryption; errors and timeouts become "Error_In_Download". Callers compare against
        /// these two exact strings.
        /// </summary>
        IEnumerator processRequest(string requestType, string url, string data, UnityAction<string> onComplete)
        {
            WWWForm form = new WWWForm();

            String encryptData = EncryptionHandler.EncryptIt(data);
            String encryptKey = APIConst.Encrypt.APP_REQUEST;

            form.AddField(encryptKey, encryptData);

            Dictionary<String, String> headers = form.headers;
            headers["mask"] = APIConst.Encrypt.DEVICE_ID;
            headers["payload"] = APIConst.Encrypt.PAYLOAD_KEY;

            WWW www = null;

            www = new WWW(url, form.data, headers);

            // Thirty seconds of scaled game time, counted down by Time.deltaTime each frame.
            float timeout = 30;
            while (!www.isDone && timeout >= 0)
            {
                timeout -= Time.deltaTime;
                yield return null;
            }

            string result = null;
            if (www != null && www.isDone && www.error == null)
            {
                // This is a substring test: any reply that contains the text anywhere is mapped to
                // the sentinel instead of being decrypted.
                if (www.text.Contains("Unauthorised request"))
                {
                    result = "Unauthorised request";
                }
                else
                {
                    result = EncryptionHandler.DecryptIt(www.text);
                }
            }
            else
            {
                result = "Error_In_Download";
            }
            if (www != null)
            {
                www.Dispose();
            }

            // Called once per request, after Dispose, with either a sentinel or the decrypted
            // text.
            onComplete.Invoke(result);
        }
        #endregion

        #region Machines2Glory

        public void getM2GUnivList(UnityAction<string> onComplete)
        {
            // Requests the M2G university list with a default parameter object and passes the
            // reply on unchanged.
            M2GUnivListAPIParams listFetchInfo = new M2GUnivListAPIParams();

            string dataToSend = JsonUtility.ToJson(listFetchInfo);

            sendRequest(string.Empty,
                        APIConst.GET_M2GUNIVLIST_URL,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke(result); });
        }

        public void GetOnFocusAPI (UnityAction<string> onComplete)
        {
            // Sends an OnFocusAPI body to ONFOCUSAPI; OnApplicationFocus in this class uses
            // sendSyncDataRequest instead.
            string dataToSend = JsonUtility.ToJson(new OnFocusAPI());

            sendRequest (string.Empty,
                        APIConst.ONFOCUSAPI,
                        dataToSend,
                        delegate (string result) { onComplete.Invoke (result); });
        }
        #endregion


        #region Tournament

        /// <summary>
        /// Posts a SyncTournament body, hands the reply to the tournament manager's saveLeagueName,
        /// then zeroes the local TournamentCurrency.
        /// </summary>
        public void syncTournament(UnityAction<string> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(new SyncTournament());
            sendRequest(RequestType.SYNC_DATA.ToString(),
                        APIConst.TOURNAMENT_URL,
                        dataToSend,
                        delegate (string result)
                        {
                        //Save league name...
                        UIManager.Instance.tournamentManager.saveLeagueName(result);
                        // Zeroed whatever the reply was, sentinels included, since the callback
                        // does not check result.
                        Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.TournamentCurrency = 0;
                        onComplete.Invoke(result);
                        });
        }

        /// <summary>
        /// Syncs the tournament unless GetOnly is set, then gets the tournament dashboard.
        /// </summary>
        /// <param name="onComplete">On complete.</param>
        public void GetTournamentDashboard(UnityAction<string> onComplete, bool GetOnly = false)
        {
            if (GetOnly)
            {
                GetOnlyTournamentDashboard(onComplete);
            }
            else
            {
                // Syncs first, then fetches. The sync's own reply is dropped, and onComplete only
                // sees the dashboard reply.
                syncTournament((m_result) =>
                {
                    GetOnlyTournamentDashboard(onComplete); //sync, then get tournament page

                });
            }
        }

        /// <summary>
        /// Fetches the tournament page and stores it as the current week, with the true flag,
        /// before passing the reply on.
        /// </summary>
        public void GetOnlyTournamentDashboard(UnityAction<string> onComplete, bool GetOnly = false)
        {

            string dataToSend = JsonUtility.ToJson(new GetTournament());
            sendRequest(RequestType.GET.ToString(),
                        APIConst.TOURNAMENT_URL,
                        dataToSend,
                        delegate (string result)
                        {
                        //init current week lb...
                        UIManager.Instance.tournamentManager.saveTournamentDashboard(result, true);
                            onComplete.Invoke(result);
                        });
        }

        /// <summary>
        /// Uses the same body and URL as GetOnlyTournamentDashboard; only the false flag passed to
        /// saveTournamentDashboard marks the reply as the previous week. The reply goes to the
        /// tournament manager alone.
        /// </summary>
        public void GetTournamentDashboard_PrevWeek(UnityAction<string> onComplete)
        {

            string dataToSend = JsonUtility.ToJson(new GetTournament());
            sendRequest(RequestType.GET.ToString(),
                    APIConst.TOURNAMENT_URL,
                        dataToSend,
                        delegate (string result)
                        {
						UIManager.Instance.tournamentManager.saveTournamentDashboard(result, false);;
                        });
        }

        /// <summary>
        /// Gets the tournament game data of a player.
        /// </summary>
        /// <param name="playerUserID">Player user identifier.</param>
        /// <param name="onComplete">On complete.</param>
        public void GetTournamentUserInfo(string playerUserID, UnityAction<string> onComplete)
        {
            // The player id travels inside GetTournamentUserGameData; the reply is returned
            // unchanged.
            string dataToSend = JsonUtility.ToJson(new GetTournamentUserGameData(playerUserID));
            sendRequest(RequestType.USERINFO.ToString(),
                        APIConst.TOURNAMENT_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });
        }

        public void GetTournamentReward(UnityAction<string> onComplete)
        {
            // Fetches tournament rewards with USERINFO as the request type, like the user-info and
            // rank calls.
            string dataToSend = JsonUtility.ToJson(new GetTournamentReward());
            sendRequest(RequestType.USERINFO.ToString(),
                        APIConst.TOURNAMENT_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });
        }

        public void DeleteTournamentReward(string tournamentType, UnityAction<string> onComplete)
        {
            // Deletes the reward for the given tournament type; the M2G variant below uses the
            // parameterless DeleteTournamentReward instead.
            string dataToSend = JsonUtility.ToJson(new DeleteTournamentReward(tournamentType));
            sendRequest(RequestType.USERINFO.ToString(),
                        APIConst.TOURNAMENT_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });
        }


        public void GetOtherPlayersRankInAllTournament(TournamentType tournamentType, string uID, int currency, string schoolID, UnityAction<string> onComplete)
        {
            // Looks up another player's rank from the tournament type, user id, currency and
            // school id.
            string dataToSend = JsonUtility.ToJson(new GetOtherPlayersRank(tournamentType, uID, currency, schoolID));
            sendRequest(RequestType.USERINFO.ToString(),
                        APIConst.TOURNAMENT_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });


        }


        #endregion

        #region Machines2Glory Tournament

        public void syncTournament_M2G(Boolean resetData, int matchesWon, UnityAction<string> onComplete)
        {
            // M2G leaderboard sync: resetData and matchesWon are carried in the SyncTournament_M2G
            // body.
            string dataToSend = JsonUtility.ToJson(new SyncTournament_M2G(resetData, matchesWon));
            sendRequest(RequestType.SYNC_DATA.ToString(),
                APIConst.M2G_SYNC_LEADERBOARD_URL,
                dataToSend,
                delegate (string result)
                {
                    onComplete.Invoke(result);
                });
        }

        /// <summary>
        /// thisWeekData is used twice, in the request body and as the flag for
        /// m2gLeaderboardManager.saveTournamentDashboard, so the stored week matches the week
        /// requested.
        /// </summary>
        public void GetTournamentDashboard_M2G(UnityAction<string> onComplete, bool thisWeekData = true)
        {
            string dataToSend = JsonUtility.ToJson(new GetTournament_M2G(thisWeekData));

            sendRequest(RequestType.GET.ToString(),
                        APIConst.M2G_GET_LEADERBOARD_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            UIManager.Instance.m2gLeaderboardManager.saveTournamentDashboard(result, thisWeekData);
                            onComplete.Invoke(result);
                        });
        }

        /// <summary>
        /// Uses its own previous-leaderboard URL with thisWeekData false; as in
        /// GetTournamentDashboard_PrevWeek, the reply goes only to the leaderboard manager.
        /// </summary>
        public void GetTournamentDashboard_PrevWeek_M2G(UnityAction<string> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(new GetTournament_M2G(false));
            sendRequest(RequestType.GET.ToString(),
                APIConst.M2G_GET_PREVIOUS_LEADERBOARD_URL,
                dataToSend,
                delegate (string result)
                {
                    UIManager.Instance.m2gLeaderboardManager.saveTournamentDashboard(result, false);
                });
        }

        public void GetTournamentUserInfo_M2G(String playerUserID, UnityAction<string> onComplete)
        {
            // Same as GetTournamentUserInfo, but with the M2G body type and the M2G user-info URL.
            string dataToSend = JsonUtility.ToJson(new GetTournamentUserGameData_M2G(playerUserID));
            sendRequest(RequestType.USERINFO.ToString(),
                APIConst.M2G_GET_USERINFO_URL,
                dataToSend,
                delegate (string result)
                {
                    onComplete.Invoke(result);
                });
        }

        public void GetTournamentReward_M2G(UnityAction<string> onComplete)
        {
            // Reuses the non-M2G GetTournamentReward body; only the URL marks the request as M2G.
            string dataToSend = JsonUtility.ToJson(new GetTournamentReward());
            sendRequest(RequestType.USERINFO.ToString(),
                APIConst.M2G_GET_LEADERBOARD_URL,
                dataToSend,
                delegate (string result)
                {
                    onComplete.Invoke(result);
                });
        }

        public void DeleteTournamentReward_M2G(UnityAction<string> onComplete)
        {
            // Sends the parameterless DeleteTournamentReward to the M2G leaderboard URL.
            string dataToSend = JsonUtility.ToJson(new DeleteTournamentReward());
            sendRequest(RequestType.USERINFO.ToString(),
                APIConst.M2G_GET_LEADERBOARD_URL,
                dataToSend,
                delegate (string result)
                {
                    onComplete.Invoke(result);
                });
        }

        public void GetOtherPlayersRankInAllTournament_M2G(String uID, int currency, string schoolID, UnityAction<string> onComplete)
        {
            // Uses the GetOtherPlayersRank overload that takes no tournament type.
            string dataToSend = JsonUtility.ToJson(new GetOtherPlayersRank(uID, currency, schoolID));
            sendRequest(RequestType.USERINFO.ToString(),
                APIConst.M2G_GET_LEADERBOARD_URL,
                dataToSend,
                delegate (string result)
                {
                    onComplete.Invoke(result);
                });
        }

        #endregion

        #region BallBot

        /// <summary>
        /// Goes through sendRequestSecured, so the bot fields are posted as form fields, the reply
        /// arrives raw, and the wait limit is 300 seconds.
        /// </summary>
        public void SaveBotData(BotDataInfo botInfo, UnityAction<string> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(botInfo);

            sendRequestSecured(string.Empty,
                        APIConst.SAVE_BOTDATA_URL,
                        botInfo,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });
        }

        /// <summary>
        /// Takes the same secured path as SaveBotData, but against GET_BOTDATA_URL.
        /// </summary>
        public void GetBotData(BotDataInfo botInfo, UnityAction<string> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(botInfo);
            sendRequestSecured(string.Empty,
                            APIConst.GET_BOTDATA_URL,
                            botInfo,
                            delegate (string result)
                            {
                                onComplete.Invoke(result);
                            });
        }

        #endregion

        #region Push Notifications

        /// <summary>
        /// Stores the push-notification info with the PUT_DEVICE_KEY request type and returns the
        /// reply unchanged.
        /// </summary>
        public void SavePushData(PushNotificationInfo pushInfo, UnityAction<string> onComplete)
        {
            string dataToSend = JsonUtility.ToJson(pushInfo);

            sendRequest(RequestType.PUT_DEVICE_KEY.ToString(),
                        APIConst.SAVE_PUSHDATA_URL,
                        dataToSend,
                        delegate (string result)
                        {
                            onComplete.Invoke(result);
                        });
        }

        #endregion

        #region Promotions

        public void syncPromoDetails(promotionsInfo pInfo, UnityAction<string> onComplete){
            // Promotions reuse the SyncData envelope, with Sync_Type.Promotions and the promotion
            // info as payload, and go to the same URL as the group syncs.
            SyncData syncData = new SyncData (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EmailId, Sync_Type.Promotions, pInfo);
            string dataToSend = JsonUtility.ToJson (syncData);
            sendRequest (RequestType.PUT_DEVICE_KEY.ToString (),
                         APIConst.SYNC_DATA_URL,
                         dataToSend,
                         delegate(string result) {
                             onComplete.Invoke (result);
                         });
        }

        #endregion

        #region FirebaseAnalytics

        /// <summary>
        /// Sends the currency tracking request.
        /// </summary>
        /// <param name="currencyInfo">Currency info.</param>
        /// <param name="onComplete">On complete.</param>
        public void sendCurrencyTrackingRequest(CurrencyTracker currencyInfo,
                                            UnityAction<string> onComplete){
            // The log line comes before the checks, so skipped requests are logged too.
            Debug.Log("Inside currency tracking reques: source: " 
                + currencyInfo.activity + " type:"
                + currencyInfo.rewardType + " amount:"+ currencyInfo.quantity);
            // Skipped when activity is the literal "NULL" or the quantity parses to zero or less:
            // "0" or "-5" is dropped and "25" is sent. The || short-circuits, so quantity is
            // parsed only when activity is not "NULL", and a non-numeric quantity makes int.Parse
            // throw.
            if(currencyInfo.activity.CompareTo("NULL") == 0 
                || int.Parse(currencyInfo.quantity) <= 0) {
                    return;
            }
            
             string dataToSend = JsonUtility.ToJson(currencyInfo);
		// Fire and forget: the reply is discarded.
		sendRequest (RequestType.PUT.ToString (),
                    APIConst.TRACK_URL,
				     dataToSend,
				     delegate(string a) {});
	}
        
        /// <summary>
        /// Sends the app launch tracking request.
        /// This is to report that app has been launched from a particular campaign. This API need not to wait for result.
        /// </summary>
        /// <param name="notificationID">Notification identifier.</param>
        public void sendAppLaunchTrackingRequest (string notificationID) {
            // Wraps the notification id in AppLaunchFromNotification; the empty callback discards
            // the reply.
            string dataToSend = JsonUtility.ToJson(new AppLaunchFromNotification(notificationID));
            sendRequest (RequestType.PUT.ToString (),
                        APIConst.TRACK_URL,
                         dataToSend,
                         delegate(string a) {});
        }
        
        /// <summary>
        /// Reports the app-launch FTUE screen only while TOTAL_MATCHES() is below 6, that is for 0
        /// to 5 matches. The analytics log in the callback runs whatever the reply is.
        /// </summary>
        public void sendAppLaunchFTUEMetrics () {
			//analytical
			if (dashboardInfo.TOTAL_MATCHES() < 6)
			{
				FTUE_Screen(GameConstants.FTUE_APPLAUNCHED,
					delegate(string result)
					{
						GoogleAnalyticsManager.Instance.LogScreenInFTUE(GameConstants.FTUE_APPLAUNCHED);
					}
				);
			}
        }
        #endregion
        
        #region Shooting Modes

		/// <summary>
		/// Fire-and-forget record of the chosen shoot mode; the reply is discarded.
		/// </summary>
		public void recordSelectedShootMode(string shootMode) {
			var selectedShootMode = new SelectedShootMode(shootMode);
            string dataToSend = JsonUtility.ToJson(selectedShootMode);
            sendRequest(RequestType.PUT.ToString(),
                        APIConst.RECORD_SHOOT_MODE_URL,
                        dataToSend,
                        delegate(string a) {});
		}
		#endregion

		#region Sharing/gift

		/// <summary>
		/// onComplete is optional and receives no reply; when given, it runs after any reply,
		/// sentinels included.
		/// </summary>
		public void saveGift(List<string> receiverID, int amount, string currType, UnityAction onComplete = null) {
			var saveFBGift = new SaveFBGift(receiverID, amount, currType);
			string dataToSend = JsonUtility.ToJson(saveFBGift);
			sendRequest (RequestType.PUT.ToString (),
			             APIConst.FB_SAVE_GIFT_URL,
			             dataToSend,
			             delegate(string a) {if(onComplete != null) {onComplete.Invoke();} });
		}

		public void removeGift(List<string> senderIDs, UnityAction<string> onComplete) {
			// The analytics screen log runs before the request, so it is recorded even if the
			// request fails.
			GoogleAnalyticsManager.Instance.LogScreen ("Tap on gift for particular user");
			var removeFBGift = new RemoveFBGift(senderIDs);
			string dataToSend = JsonUtility.ToJson(removeFBGift);
			sendRequest (RequestType.PUT.ToString (),
						APIConst.FB_REMOVE_GIFT_URL,
						dataToSend,
						delegate(string result) { onComplete.Invoke(result);});
		}

		/// <summary>
		/// Fetches gifts with the PUT request type, like the other gift calls.
		/// </summary>
		public void getGift(UnityAction<string> onComplete) {
			var getFBGift = new GetFBGift();
			string dataToSend = JsonUtility.ToJson(getFBGift);
			sendRequest (RequestType.PUT.ToString (),
                        APIConst.FB_GET_GIFT_URL,
				        dataToSend,
				        delegate(string result) { onComplete.Invoke(result);});
		}

		#endregion

		#region 3 Point Contest

		/// <summary>
		/// Syncs three-point contest data with PUT_DEVICE_KEY as the request type and returns the
		/// reply unchanged.
		/// </summary>
		public void syncThreePCData(ThreePCSyncInfo syncInfo, UnityAction<string> onComplete) {
			string dataToSend = JsonUtility.ToJson (syncInfo);
			sendRequest (RequestType.PUT_DEVICE_KEY.ToString (),
						 APIConst.SYNC_3PC_DATA,
						 dataToSend, 
						 delegate(string result) 
			             { 
							 onComplete.Invoke(result);
						 });
		}

		public void checkNextRoundEligibility(UnityAction<string> onComplete) {
			// Asks whether the player may enter the next round; reading the reply is left to the
			// caller.
			string dataToSend = JsonUtility.ToJson (new ThreePCCheckRoundEligible());
			sendRequest (RequestType.GET.ToString (),
                        APIConst.ROUND_ELIGIBLE,
                        dataToSend,
                        delegate(string result)
                        {
							onComplete.Invoke(result);
                        });
		}

		public void getThreePCLeaderboard(UnityAction<string> onComplete) {
			string dataToSend = JsonUtility.ToJson (new GetThreePCLeaderboard());
			sendRequest (RequestType.GET.ToString (),
						APIConst.THREEPC_TOURNAMENT_URL,
						dataToSend, 
						delegate(string result)
			{
				// The full reply is written to the log at error level before it is passed on.
				Debug.LogError("3 PC Tournament Get complete...callback returned at top...: " + result);
				onComplete.Invoke(result);
            });
		}

		#endregion
    }
}
