/*
 * Fills one tournament leaderboard row and opens a player's profile from it. showValues_Prefab
 * hides the row unless its index equals rank minus one or the entry is the signed-in user. It then
 * writes the name, rank, level, title, currency, school logo and picture, and keeps the entry in
 * myTournamentInfo. fullShow, set by ResetBackgroundImages, decides which highlight group the
 * user's own row shows when showValues_Prefab runs, so set it first for it to take effect.
 * showClickedUserProfile reuses myTournamentInfo to fill the profile panel at once, then
 * overwrites it with details fetched from the server.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.ui;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.tournament
{
    public class TournamentPrefabManager : com.quavovel.util.BMonoBehaviour
    {
        int myIndex;
        TournamentInfo myTournamentInfo;
        private TournamentPrefabZone _tZone;
        /// <summary>
        /// Looks up the zone component on first use and caches it; Unity's overloaded bool test
        /// also repeats the lookup if the cached component was destroyed.
        /// </summary>
        TournamentPrefabZone tZone
        {
            get
            {
                if (!_tZone)
                {
                    _tZone = GetComponent<TournamentPrefabZone>();
                }
                return _tZone;
            }
        }
        int m_UserRank;
        /// <summary>
        /// Chooses between the full and small highlight group on the user's own row; only
        /// ResetBackgroundImages changes it.
        /// </summary>
        bool fullShow;
        /// <summary>
        /// Handle of the running picture download, kept so a later call can stop it before starting
        /// another.
        /// </summary>
        IEnumerator downloadProPic;

        void OnDestroy()
        {

        }
        /// <summary>
        /// Coroutine that fills the row from tournamentInfo; userRank is the signed-in user's rank
        /// and marks which row gets the highlight groups.
        /// </summary>
        public IEnumerator showValues_Prefab(int index, TournamentInfo tournamentInfo, int userRank)
        {
            string userID_Dashboard = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID;
            m_UserRank = userRank;
            // A row stays visible only if it sits at its rank's position (index == rank - 1) or
            // belongs to the signed-in user; otherwise it is hidden and nothing else is set.
            if (index != (tournamentInfo.rank - 1) && tournamentInfo.userID != userID_Dashboard)
            {
                gameObject.SetActive(false);
                yield break;
            }
            myIndex = index;

            // An entry named "YOU" in any case keeps that name only at the user's own rank; at any
            // other rank it gets a generated name.
            if (tournamentInfo.nickName.ToUpper() != "YOU" || tournamentInfo.rank == userRank)
            {
                tZone.Name.text = tournamentInfo.nickName;
            }
            else
            {
                // The generated name is "ROOKIE_" + rank + (currency * 2 + rank); for rank 3 and
                // currency 10 this is "ROOKIE_3" + "23", giving "ROOKIE_323".
                tZone.Name.text = "ROOKIE_" + tournamentInfo.rank + ((tournamentInfo.tournamentCurrency * 2) + tournamentInfo.rank);
            }
            int rank = tournamentInfo.rank;
            // Same generated name when the nickname is empty or null.
            if (string.IsNullOrEmpty(tZone.Name.text))
            {
                tZone.Name.text = "ROOKIE_" + tournamentInfo.rank + ((tournamentInfo.tournamentCurrency * 2) + tournamentInfo.rank);
            }
            tZone.Rank.text = "#" + rank;
            tZone.Rank.SetActive(true);

            int level = com.quavovel.util.Singleton<manager.LevelManager>.Instance.getLevel(tournamentInfo.xp);
            tZone.Level.text = level + string.Empty;

            // Title and currency are written only on prefabs that have a Description field.
            if (tZone.Description != null)
            {
                tZone.Description.text = manager.UIManager.Instance.getProgressionData<Title>(util.progressionDataRetType.titleDataInfoContainer, manager.LevelManager.Instance.getTitle(level)).name;
                // The "#,#" format turns 0 into an empty string, so zero is written with a plain
                // ToString; 1234567 becomes "1,234,567".
                if (tournamentInfo.tournamentCurrency == 0)
                {
                    tZone.Creiteria_Amount.text = tournamentInfo.tournamentCurrency.ToString();
                }
                else
                {
                    tZone.Creiteria_Amount.text = tournamentInfo.tournamentCurrency.ToString("#,#", CultureInfo.InvariantCulture);
                }
            }

            AssetBundle logoBundle = com.quavovel.util.Singleton<api.AssetBundleManager>.Instance.getAssetBundle(com.quavovel.util.Singleton<api.DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos);

            // The logo sprite is named after the school ID inside the university logo bundle; a
            // blank ID hides the logo.
            if (!string.IsNullOrEmpty(tournamentInfo.schoolID.Trim()))
            {
                if (tZone.SchoolLogo)
                {
                    tZone.SchoolLogo.gameObject.SetActive(true);
                    tZone.SchoolLogo.sprite = com.quavovel.util.Singleton<api.AssetBundleManager>.Instance.loadAsset<Sprite>(tournamentInfo.schoolID, logoBundle);
                }
                // The March To Glory holder gets the same logo when present.
                if (tZone.mTGInfoHolder.mObj != null)
                    tZone.mTGInfoHolder.SchoolLogo.sprite = com.quavovel.util.Singleton<api.AssetBundleManager>.Instance.loadAsset<Sprite>(tournamentInfo.schoolID, logoBundle);

            }
            else if (tZone.SchoolLogo)
            {
                tZone.SchoolLogo.gameObject.SetActive(false);
            }

            if (tZone.mTGInfoHolder.mObj != null)
            {
                tZone.mTGInfoHolder.gameWon.text = tournamentInfo.nodeLevel.ToString();
                tZone.mTGInfoHolder.TimerText.text = tournamentInfo.timeTaken;
            }
            myTournamentInfo = tournamentInfo;
            // The shown name, generated or not, is stored so the profile panel matches the row.
            myTournamentInfo.nickName = tZone.Name.text;

            if (tZone.userEnableGroup_full != null)
            {
                // Only the user's own row shows a highlight group, full or small according to
                // fullShow; every other row hides both.
                if (myTournamentInfo.rank == m_UserRank)
                {
                    if (tZone.userEnableGroup_full)
                    {
                        tZone.userEnableGroup_full.SetActive(fullShow);
                    }
                    if (tZone.userEnableGroup_small)
                    {
                        tZone.userEnableGroup_small.SetActive(!fullShow);
                    }
                }
                else
                {
                    if (tZone.userEnableGroup_full)
                    {
                        tZone.userEnableGroup_full.SetActive(false);
                    }
                    if (tZone.userEnableGroup_small)
                    {
                        tZone.userEnableGroup_small.SetActive(false);
                    }
                }
            }
            // Stops the previous download so it cannot overwrite this entry's picture, and waits a
            // frame before continuing.
            if (downloadProPic != null)
            {
                StopCoroutine(downloadProPic);
                yield return new WaitForEndOfFrame();
            }
            // The user's own row copies the texture already shown in the top panel instead of
            // downloading it.
            if (tournamentInfo.userID == userID_Dashboard)
            {
                tZone.Pro_Pic.texture = com.quavovel.util.Singleton<manager.UIManager>.Instance.gameUIManager.mZone.topPanel.ProPic.texture;
            }
            else if (!string.IsNullOrEmpty(tournamentInfo.pic_URL) && tournamentInfo.pic_URL.Length > 2 && !tournamentInfo.nickName.Contains("ROOKIE_"))
            {
                // pic_URL_Cache is set only after a successful download, so a matching ID means
                // pro_pic already holds that picture.
                if (tournamentInfo.pic_URL != tournamentInfo.pic_URL_Cache)
                {
                    downloadProPic = DownloadProPic(tournamentInfo);
                    StartCoroutine(downloadProPic);
                }
                else
                {
                    tZone.Pro_Pic.texture = tournamentInfo.pro_pic;
                }
            }
            else
            {
                tZone.Pro_Pic.texture = com.quavovel.util.Singleton<manager.UIManager>.Instance.tournamentManager.tZone.defaultProPic;
            }

            // Captures the texture shown right now; when a download is running this is the
            // previous texture, and DownloadProPic writes the new one to tournamentInfo.pro_pic.
            myTournamentInfo.pro_pic = tZone.Pro_Pic.texture;

            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// Opens the profile screen for this row's player, filled first from local data and then
        /// from the server reply.
        /// </summary>
        public void showClickedUserProfile()
        {
            ProfileManager profileZone = manager.UIManager.Instance.gameUIManager.profileManager;
            profileZone.showProfileScreen(true, true);
            fillProfilePanel(profileZone);
            manager.UIManager.Instance.gameUIManager.profileManager.resetTournamentValueForOtherPlayer();
            // March To Glory mode fetches from its own endpoint; both callbacks then build the
            // same profile data.
            if (play.manager.BManager<manager.ChallengeManager>.Instance.aroundTheWorldRuleManager.mode != util.AroundTheWorldMode.MARCH_TO_GLORY)
            {
                com.quavovel.util.Singleton<DashboardManager>.Instance.GetTournamentUserInfo(myTournamentInfo.userID, (UnityEngine.Events.UnityAction<string>)((string result) =>
                {
                    // The download helper reports failure with this exact string, and then the
                    // panel keeps the local data.
                    if (result != "Error_In_Download")
                    {
                        TournamentUserInfo userInfo = new TournamentUserInfo();
                        JsonUtility.FromJsonOverwrite(result, userInfo);
                        // A status of "1" marks success; the same JSON is parsed again into
                        // ProfileData for the game data.
                        if (userInfo.status.CompareTo("1") == 0)
                        {
                            ProfileData profileData = new ProfileData();
                            profileData.UserGameData = new ProfileData.userGamedata();
                            JsonUtility.FromJsonOverwrite(result, profileData);
                            userStatsData us = new userStatsData();

                            // Currency comes from the tournament entry, not from the server reply.
                            us.SoftCurrency = myTournamentInfo.tournamentCurrency;
                            us.selectedUniversityId = profileData.UserGameData.selectedUniversityId;
                            // For the signed-in user, the ball ID and level come from local stats
                            // instead of the server.
                            if (myTournamentInfo.userID == com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID)
                            {
                                profileData.UserGameData.selectedBallId = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId;
                                profileData.UserGameData.selectedBallLvl = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.level.ToString();
                            }
                            BallInfo b = (manager.EnvironmentManager.Instance.mZone.stashItemManager.getBallData(profileData.UserGameData.selectedBallId));
                            us.UserBall = new BallInfo();
                            us.UserBall.ballSprite = b.ballSprite;
                            us.UserBall.heading = b.heading;
                            int _data = 1;
                            // A failed parse sets _data to 0, so a missing or bad level shows as
                            // level 0.
                            int.TryParse(profileData.UserGameData.selectedBallLvl, out _data);
                            us.UserBall.level = _data;

                            profileZone.ShowUserData(profileData.UserGameData, us);
                        }
                    }
                }));
            }
            else
            {
                com.quavovel.util.Singleton<DashboardManager>.Instance.GetTournamentUserInfo_M2G(myTournamentInfo.userID, (UnityEngine.Events.UnityAction<string>)((string result) =>
                {
                    if (result != "Error_In_Download")
                    {
                        TournamentUserInfo userInfo = new TournamentUserInfo();
                        JsonUtility.FromJsonOverwrite(result, userInfo);
                        if (userInfo.status.CompareTo("1") == 0)
                        {
                            ProfileData profileData = new ProfileData();
                            profileData.UserGameData = new ProfileData.userGamedata();
                            JsonUtility.FromJsonOverwrite(result, profileData);

                            userStatsData us = new userStatsData();
                            us.SoftCurrency = myTournamentInfo.tournamentCurrency;
                            us.selectedUniversityId = profileData.UserGameData.selectedUniversityId;
                            if (myTournamentInfo.userID == com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID)
                            {
                                // This local ball is replaced by the new BallInfo built just
                                // below; only the ball ID set here carries on.
                                us.UserBall = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall;
                                profileData.UserGameData.selectedBallId = com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId;
                            }
                            BallInfo b = (manager.EnvironmentManager.Instance.mZone.stashItemManager.getBallData(profileData.UserGameData.selectedBallId));
                            us.UserBall = new BallInfo();
                            us.UserBall.ballSprite = b.ballSprite;
                            us.UserBall.heading = b.heading;
                            int _data = 1;
                            int.TryParse(profileData.UserGameData.selectedBallLvl, out _data);
                            us.UserBall.level = _data;
                            profileZone.ShowUserData(profileData.UserGameData, us);
                        }
                    }
                }));
            }
            // The tournament screen closes right away, before the server reply arrives.
            com.quavovel.util.Singleton<manager.UIManager>.Instance.tournamentManager.SetActive(false);
        }

        /// <summary>
        /// Writes level, name, title, picture and XP progress from myTournamentInfo, so the panel
        /// shows data before the server replies.
        /// </summary>
        private void fillProfilePanel(ProfileManager profileManager)
        {
            var panel = profileManager.mZone.tournamentProfile;

            panel.mobj.SetActive(true);
            int level = com.quavovel.util.Singleton<manager.LevelManager>.Instance.getLevel(myTournamentInfo.xp);
            panel.Level.text = level.ToString();
            panel.playerName.text = myTournamentInfo.nickName;
            panel.Tittle.text = manager.UIManager.Instance.getProgressionData<Title>(util.progressionDataRetType.titleDataInfoContainer, manager.LevelManager.Instance.getTitle(level)).name;
            // Falls back to the tournament screen's default picture when no texture was stored.
            panel.profilePic.texture = myTournamentInfo.pro_pic == null ? manager.UIManager.Instance.tournamentManager.tZone.defaultProPic : myTournamentInfo.pro_pic;

            panel.xpProgressBar.fillAmount = com.quavovel.util.Singleton<manager.LevelManager>.Instance.getXPRatio(com.quavovel.util.Singleton<manager.LevelManager>.Instance.getLevel(myTournamentInfo.xp), myTournamentInfo.xp);
            panel.XP_Value.text = com.quavovel.util.Singleton<manager.LevelManager>.Instance.getXPString(com.quavovel.util.Singleton<manager.LevelManager>.Instance.getLevel(myTournamentInfo.xp), myTournamentInfo.xp);
        }

        /// <summary>
        /// Requests the small profile picture for the ID in pic_URL; on error both the row and the
        /// entry get the default picture.
        /// </summary>
        private IEnumerator DownloadProPic(TournamentInfo tournamentInfo)
        {
            WWW www_Pic = new WWW("http://graph.facebook.com/" + tournamentInfo.pic_URL + "/picture?type=small");
            yield return www_Pic;

            if (www_Pic.error != null)
            {
                tZone.Pro_Pic.texture = com.quavovel.util.Singleton<manager.UIManager>.Instance.tournamentManager.tZone.defaultProPic;
                tournamentInfo.pro_pic = com.quavovel.util.Singleton<manager.UIManager>.Instance.tournamentManager.tZone.defaultProPic;

            }
            else
            {
                tZone.Pro_Pic.texture = www_Pic.texture;
                // Recording the ID lets the next showValues_Prefab reuse pro_pic without
                // downloading again.
                tournamentInfo.pic_URL_Cache = tournamentInfo.pic_URL;
                tournamentInfo.pro_pic = www_Pic.texture;
            }

        }

        /// <summary>
        /// Shows the full or the small background and stores the choice in fullShow for later
        /// showValues_Prefab calls.
        /// </summary>
        public void ResetBackgroundImages(bool show)
        {
            if (tZone.fullBackground)
            {
                tZone.fullBackground.gameObject.SetActive(show);
            }
            if (tZone.smallBackground)
            {
                tZone.smallBackground.gameObject.SetActive(!show);
            }
            fullShow = show;
            showInfoHolder();
        }

        public void showInfoHolder()
        {
            // Resets the zone first so that only the holder chosen below stays active.
            tZone.resetZoneState();

            if (play.manager.BManager<manager.ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == util.AroundTheWorldMode.MARCH_TO_GLORY)
            {
                tZone.mTGInfoHolder.mObj.SetActive(true);
            }
            else
                tZone.infoHolder.mobj.SetActive(true);
        }
    }

    /// <summary>
    /// Serializable pair of rank and type strings, both "null" until set.
    /// </summary>
    [System.Serializable]
    public class tInfo
    {
        public string Rank;
        public string Type;

        public tInfo()
        {
            Rank = "null";
            Type = "null";
        }

    }

    /// <summary>
    /// Holds the status fields read from a profile reply; status "1" marks success.
    /// </summary>
    internal class TournamentUserInfo
    {
        public string status;
        public string statusMsg;
    }
}
