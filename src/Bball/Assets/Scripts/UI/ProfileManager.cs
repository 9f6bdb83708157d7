/*
 * Drives the profile panel, showing either the player's own statistics or a reduced view when it
 * is opened from tournament context, and returning to the right screen when it closes. Awake
 * records the parent, the sibling index and the resting heights of three value areas before
 * anything moves them. showProfileScreen fills the panel from the cached dashboard data through
 * ShowUserData, which also pulls XP figures from LevelManager and a university logo from an asset
 * bundle. The wasFromTournament flag is shared state: showProfileScreen sets it, and
 * setProfileScreen reads and clears it to decide whether to reopen the tournament screen.
 */
using UnityEngine;
using com.quavovel.bball.api;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.tournament;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using com.quavovel.bball.util;

namespace com.quavovel.bball.ui
{
    /// <summary>
    /// Guarantees a ProfileZone sits on the same GameObject, so the GetComponent lookup in mZone
    /// finds it.
    /// </summary>
    [RequireComponent(typeof(ProfileZone))]
    public class ProfileManager : UIInteractionManager, IProfile, IUIListener
    {
        #region Declaration

        ProfileZone _mZone;
        /// <summary>
        /// Looks up the component on first access and caches it, so Awake can use it through
        /// GetHeightsForValueAreas without any setup order.
        /// </summary>
        public ProfileZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<ProfileZone>();
                }
                return _mZone;
            }
        }

        /// <summary>
        /// Resting local y positions captured once in Awake; AdjustHeightsForValueAreas either
        /// restores them or offsets them by heightIncrement.
        /// </summary>
        float GameStatsContentHeight;
        float HighScoresContentHeight;
        float TournamentsContentHeight;

        /// <summary>
        /// Parent transform and sibling index as they stood when the object first woke.
        /// </summary>
        public Transform myParent;
        public int siblingIndex;

        #endregion

        #region Cycle

        void Awake()
        {
            // Requires the object to have a parent; transform.parent is null on a root object and
            // this line would throw.
            myParent = transform.parent.transform;
            siblingIndex = transform.GetSiblingIndex();

            // Heights must be read here, before any layout shift, so later restores return to the
            // positions set in the scene.
            GetHeightsForValueAreas();
        }

        void OnEnable()
        {
            // Runs the base enable logic, then logs a screen view each time the panel becomes
            // active, not only the first time.
            base.OnEnable();
            GoogleAnalyticsManager.Instance.LogScreen("Profile Screen");
        }

        private void GetHeightsForValueAreas()
        {
            // Example: if GameStats rests at y = -120 and heightIncrement is 40, the tournament
            // layout puts it at -80 and the normal layout puts it back at -120.
            GameStatsContentHeight = mZone.valueAreas.GameStats.transform.localPosition.y;
            HighScoresContentHeight = mZone.valueAreas.HighScores.transform.localPosition.y;
            TournamentsContentHeight = mZone.valueAreas.Tournaments.transform.localPosition.y;
        }

        bool wasFromTournament = false;
        /// <summary>
        /// fromTournament chooses between filling the panel with the player's own data and only
        /// greying out controls for another player's profile.
        /// </summary>
        public void showProfileScreen(bool status, bool fromTournament = false)
        {
            mZone.profile.mobj.SetActive(status);
            wasFromTournament = fromTournament;
            // Avatar touch rotation is switched off while the panel is shown and back on when it
            // is hidden.
            BManager<ChallengeManager>.Instance.teamManager.setTouchToRotateAvatar(!status);
            if(fromTournament == false)
            {   //player selected to show his own profile data
                mZone.infoPanelUser.SetActive(true);
                mZone.infoPanelTournament.SetActive(false);
                mZone.achievementIcon.SetActive(true);
                mZone.universityIcon.SetActive(true);
                mZone.AchvmntImage.sprite = mZone.AchvmntUniv_OnButton;
                mZone.UnivImage.sprite = mZone.AchvmntUniv_OnButton;
                mZone.Achvmnt_Btn.enabled = true;
                mZone.UnivBtn.enabled = true;
                mZone.achievementTicker_Parent.SetActive(true);
                // Both arguments come from the cached dashboard info, so the panel shows whatever
                // the dashboard last loaded.
                ProfileData.userGamedata gameData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData;
                ShowUserData(gameData, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats);
            }
            else
            {   //other profile is going to be shown
                // This branch fills no data fields and leaves the info panels as they were;
                // resetTournamentValueForOtherPlayer is what blanks the stat texts.
                mZone.AchvmntImage.sprite = mZone.AchvmntUniv_OffButton;
                mZone.UnivImage.sprite = mZone.AchvmntUniv_OffButton;
                mZone.Achvmnt_Btn.enabled = false;
                mZone.UnivBtn.enabled = false;
                mZone.achievementTicker_Parent.SetActive(false);
            }
        }

        private void AdjustHeightsForValueAreas(bool fromTournament)
        {
            ProfileZone.ValueAreas valueAreas = mZone.valueAreas;

            // GameStats is reactivated in both layouts before its position is set.
            valueAreas.GameStats.SetActive(true);
            if(fromTournament == false)
            {
                mZone.tournamentProfile.mobj.SetActive(false);

                valueAreas.GameStats.transform.localPosition = new Vector2(valueAreas.GameStats.transform.localPosition.x, GameStatsContentHeight);
                valueAreas.HighScores.transform.localPosition = new Vector2(valueAreas.HighScores.transform.localPosition.x, HighScoresContentHeight);
                valueAreas.Tournaments.transform.localPosition = new Vector2(valueAreas.Tournaments.transform.localPosition.x, TournamentsContentHeight);
            }
            else
            {
                valueAreas.GameStats.transform.localPosition = new Vector2(valueAreas.GameStats.transform.localPosition.x, GameStatsContentHeight + valueAreas.heightIncrement);
                valueAreas.HighScores.transform.localPosition = new Vector2(valueAreas.HighScores.transform.localPosition.x, HighScoresContentHeight + valueAreas.heightIncrement);
                valueAreas.Tournaments.transform.localPosition = new Vector2(valueAreas.Tournaments.transform.localPosition.x, TournamentsContentHeight + valueAreas.heightIncrement);
            }
        }

        public void ShowProfileWithoutUserData()
        {
        }

        // Use this for initialization
        void Start()
        {
            // Registering as an IProfile listener is how profile updates reach updateInfo.
            Singleton<AllListeners>.Instance.Add<IProfile>(Singleton<AllListeners>.Instance.iProfileListener, this);
        }

        public override void updateInfo(IInfo mInfo)
        {
            if (mInfo == null) return;
            // Exact type match: an object of a subclass of ProfileInfo does not pass this check.
            if (mInfo.GetType() == typeof(ProfileInfo))
            {
                updateProfileInfo(mInfo as ProfileInfo);
            }
        }

        private void updateProfileInfo(ProfileInfo pInfo)
        {
            // Info with a null title is ignored.
            if (pInfo.tittle == null) return;
            if (!pInfo.isPurchased)
            {
            }
        }

        #endregion

        /// <summary>
        /// Closes the profile screen.
        /// </summary>
        public void closeProfileScreen()
        {
            // Logs the screen the player returns to by checking the home, stash and shop toggles
            // in that order and taking the first one that is on; nothing is logged if none is on
            // or if the panel came from a tournament.
            if(!wasFromTournament) {
                if (Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.home.GetComponent<TToggle>().isOn)
                    GoogleAnalyticsManager.Instance.LogScreen("Home Screen");
                else if (Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.stash.GetComponent<TToggle>().isOn)
                    GoogleAnalyticsManager.Instance.LogScreen("Stash Screen");
                else if (Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.shop.GetComponent<TToggle>().isOn)
                    GoogleAnalyticsManager.Instance.LogScreen("Shop Screen");
            }

            setProfileScreen(false);
        }

        /// <summary>
        /// Sets the profile screen.
        /// </summary>
        /// <param name="status">If set to <c>true</c> shows <c>false</c> hides profile.</param>
        public void setProfileScreen(bool status)
        {
            mZone.profile.mobj.SetActive(status);
            BManager<ChallengeManager>.Instance.teamManager.setTouchToRotateAvatar(!status);
            if (wasFromTournament)
            {
                // Cleared before reopening the tournament screen, so a later close does not reopen
                // it again.
                wasFromTournament = false;
                // In March to Glory mode the tournament screen is not reopened on close.
                if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.MARCH_TO_GLORY)
                {
                    Singleton<UIManager>.Instance.tournamentManager.ShowTournamentScreen(true, false);
                }
            }
        }

        /// <summary>
        /// Opens the university screen and hides the profile.
        /// </summary>
        /// <param name="status">If set to <c>true</c> status.</param>
        public void onUniversityClick(bool status = true)
        {
            Singleton<UIManager>.Instance.gameUIManager.universityManager.setUniversityScreen(status, true);
            // Deactivates this GameObject directly instead of calling setProfileScreen, so
            // wasFromTournament and the avatar rotation setting keep their current values.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the user data.
        /// </summary>
        public void ShowUserData(ProfileData.userGamedata gamedata, userStatsData userStats)
        {
            mZone.valueAreas.Tournaments.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.showNickName();
            mZone.profile.Level.text = userStats.Level.ToString();
            mZone.profile.Title.text = userStats.PlayerTitle.ToUpper();
            mZone.profile.xpValue.text = getXP_Progress();

            mZone.profile.winStreak.text = gamedata.StreakInCurrentMatch.ToString();
            ShowXp();
            mZone.profile.bestWinStreak.text = gamedata.WinsInARow.ToString();
            // Holds games played rather than wins: 7 wins and 3 losses give 10 and the text
            // "7/10".
            int totalWin = gamedata.Wins + gamedata.Losses;
            mZone.profile.totalGameWon.text = gamedata.Wins.ToString() + "/" + totalWin.ToString();
            // With no games played, this skips the division by zero.
            if(gamedata.Wins + gamedata.Losses == 0)
            {
                mZone.profile.winPercentage.text = "0%";
            }
            else
            {
                // Integer division truncates: 2 wins and 1 loss give 200 / 3 = 66, shown as "66
                // %".
                mZone.profile.winPercentage.text = (gamedata.Wins * 100 / (gamedata.Wins + gamedata.Losses)).ToString() + " %";
            }
            
            mZone.profile.gameMode1.text = gamedata.MaxScoreShootOut.ToString();
            mZone.profile.gameMode2.text = gamedata.MaxScoreHeadToHead.ToString();
            ShowUserBallData(userStats);

            mZone.tournamentProfile.schoolRanking.text = gamedata.BestSchoolRank.ToString();
            mZone.tournamentProfile.conferenceRanking.text = gamedata.BestWorldRank.ToString();
            mZone.tournamentProfile.divisionRank.text = gamedata.BestDivision.ToUpper();
            // A division made of a single space stands for none, so the name of the first league
            // from the tournament data is shown instead.
            if (gamedata.BestDivision.CompareTo(" ") == 0)
            {
                mZone.tournamentProfile.divisionRank.text = Singleton<UIManager>.Instance.getTournamentItemsData<LeagueInfo>(tournamentDataRetType.tournamentLeagueInfo, 0).nameFromServer.ToUpper();
            }
        }

        private void ShowUserBallData(userStatsData userStats)
        {
            // The logo is refreshed from the selected university id before the ball fields are
            // filled.
            RefreshUniversityLogo(userStats.selectedUniversityId);
            mZone.ballDetail.SetActive(true);
            mZone.selectedBallDetail.SetActive(true);
            mZone.profile.selectedBallLevel.text = userStats.UserBall.level.ToString();
            mZone.profile.selectedBallName.text = (userStats.UserBall.heading.ToUpper()).ToString();
            mZone.profile.selectedBallPic.gameObject.SetActive(true);
            mZone.profile.selectedBallPic.sprite = userStats.UserBall.ballSprite;
        }

        public void RefreshUniversityLogo(string universityID)
        {
            // One bundle lookup serves both logo sprites, the main profile one and the tournament
            // one; the asset is loaded once for each.
            AssetBundle uniBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos);
            mZone.profile.userUniversity.SetActive(true);
            mZone.profile.userUniversity.sprite = Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>(universityID, uniBundle);
            mZone.tournamentProfile.userUniversity.gameObject.SetActive(true);
            mZone.tournamentProfile.userUniversity.sprite = Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>(universityID, uniBundle);
        }

        public void resetTournamentValueForOtherPlayer()
        {
            // A dash is the placeholder for each stat hidden for another player, and the logo and
            // ball images are deactivated rather than left with stale sprites.
            string dashString = "-";
            mZone.tournamentProfile.schoolRanking.text = dashString;
            mZone.tournamentProfile.conferenceRanking.text = dashString;
            mZone.tournamentProfile.divisionRank.text = dashString;

            mZone.profile.winStreak.text = dashString;
            mZone.profile.totalGameWon.text = dashString;
            mZone.profile.bestWinStreak.text = dashString;
            mZone.profile.winPercentage.text = dashString;
            mZone.profile.gameMode1.text = dashString;
            mZone.profile.selectedBallLevel.text = dashString;
            mZone.profile.selectedBallName.text = dashString;
            mZone.profile.userUniversity.gameObject.SetActive(false);
            mZone.profile.selectedBallPic.gameObject.SetActive(false);
            mZone.tournamentProfile.userUniversity.gameObject.SetActive(false);
        }

        private string getXP_Progress()
        {
            // Reads the stats from the dashboard again rather than using the userStats passed to
            // ShowUserData.
            userStatsData userStats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;

            // Formatting of the XP text is left entirely to LevelManager, based on the current
            // level and XP.
            return Singleton<LevelManager>.Instance.getXPString(userStats.Level, userStats.XP);
        }

        private void ShowXp()
        {
            userStatsData userStats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;

            // fillAmount takes a value from 0 to 1, so getXPRatio supplies progress through the
            // current level as a ratio.
            mZone.profile.xpProgressBar.fillAmount = Singleton<LevelManager>.Instance.getXPRatio(userStats.Level, userStats.XP);
        }

        public void onUniversityClicked() { }

        public void onSelectUniversity(int id) { }
    }
}
