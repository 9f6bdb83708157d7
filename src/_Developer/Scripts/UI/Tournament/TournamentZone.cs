/*
 * Holds the scene references for a tournament screen, grouped into serializable structs for the
 * title, the leaderboard tabs, the scroll lists, the league divisions and the last-week results.
 * The only UI logic picks the highlighted tab: activeBtn first puts all four tabs into their plain
 * state, then shows the chosen tab's background and hides its label. Resetting the zone stops
 * coroutines running on this component and leaves the UI objects as they are.
 */
using System;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.data;
using com.quavovel.games.basketball;
using com.quavovel.util;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.tournament
{
    public class TournamentZone : BZone
    {
        /// <summary>
        /// Serializable so its fields appear inline under titleObj in the inspector. bgBlue and
        /// bgGray are two alternative background sprites kept with the title objects.
        /// </summary>
        [Serializable]
        public struct TournamentTitlePanel
        {
            public GameObject titleParent;
            public Image ScreenLogo;
            public Image leagueLogo;
            public Text tournamentTypeTitle;
            public GameObject worldTitle;
            public Sprite bgBlue;
            public Sprite bgGray;
        }

        /// <summary>
        /// Four tabs, each with a background and a label. activeBtn keeps the two parts of the
        /// selected tab in opposite states.
        /// </summary>
        [Serializable]
        public struct TabLeaderBoard
        {
            public Transform LeagueBtnBg, SchoollBtnBg, GlobalBtnBg, FriendsBtnBg;
            public GameObject LeagueText, SchoolText, GlobalText, FriendsText;
        }

        /// <summary>
        /// Reused by scrollPanel, leagueScroll and LastWeek.lastWeekScrollPanel, so a change to
        /// this struct affects all three in the inspector.
        /// </summary>
        [Serializable]
        public struct ScrollPanel
        {
            public ScrollRect scrollrect;
            public GameObject contentParent;
            public GameObject profilePrefab;
            public GameObject bgLine, container;
        }

        [Serializable]
        public struct LeagueDivisionsPanel
        {
            public GameObject allDivisionsParent;
            public GameObject bgLine, MiddlePanel, LeaderBoardScroll;
        }

        /// <summary>
        /// Nests its own ScrollPanel, so the last-week list is configured separately from the main
        /// scroll panel.
        /// </summary>
        [Serializable]
        public struct LastWeek
        {
            public GameObject self;
            public ScrollPanel lastWeekScrollPanel;
            public Button closeButton;
            public GameObject notPartOfText;
            public Image ScreenLogo;
            public Image SchoolConf_Logo;
            public Image QualifiChamp_Logo;
            public TournamentPrefabManager userInfo;
        }

        public Text ScreenName, TournamentTimer, tournamentTimer_OnButton, NotPartOfText;

        public TournamentTitlePanel titleObj;

        /// <summary>
        /// lBTab is a struct, but its members are object references. SetActive calls made through
        /// this field act on the real scene objects, not on copies.
        /// </summary>
        public TabLeaderBoard lBTab;
        public ScrollPanel scrollPanel;
        public Texture defaultProPic;

        public GameObject Loading_Screen;
        public Text Loding_IndicatorText;
        public GameObject rankUpArrow, rankDownArrow;
        public Transform loader;
        public GameObject viewDivisionsBtn;
        public GameObject lastWeekResultBtn;
        public Button leaguegameEndOKbutton;

        public LeagueDivisionsPanel leaguePanel;

        [Tooltip("Icons to specific tournament")]
        public Sprite[] TournamentIcons;

        public Sprite[] TournamentRewardIcons;
        public Sprite[] LeagueIcons;
        public ScrollPanel leagueScroll;

        public GameObject[] nonGameEndAssets;
        public GameObject[] gameEndAssets;
        public GameObject topPanel;

        public Transform mainBG;
        public GameObject divisionGameEndHeader;
        public GameObject blur_BG;
        public Button divisionGameEndContinueBtn;
        public GameObject leagueHeaderIntroMsg, leagueHeaderPromotionMsg;
        public Image gameEndDivisionIcon;
        public Text gameEndDivisionText;
        public GameObject gameEndLoadingText;

        public GameObject popUpBG;
        public AudioSource scrollSound;

        /// <summary>
        /// Sets the baseline for all four tabs: backgrounds hidden and labels shown. After this no
        /// tab is highlighted.
        /// </summary>
        private void resetBtnImages()
        {
            lBTab.LeagueBtnBg.SetActive(false);
            lBTab.SchoollBtnBg.SetActive(false);
            lBTab.GlobalBtnBg.SetActive(false);
            lBTab.FriendsBtnBg.SetActive(false);
            lBTab.FriendsText.SetActive(true);
            lBTab.LeagueText.SetActive(true);
            lBTab.GlobalText.SetActive(true);
            lBTab.SchoolText.SetActive(true);
        }

        /// <summary>
        /// For example, activeBtn(TournamentType.School) leaves only SchoollBtnBg visible and
        /// SchoolText hidden, with the other three labels showing. A value that has no case here
        /// leaves every tab in the reset state.
        /// </summary>
        public void activeBtn(TournamentType type)
        {
            // This must run before the switch. Otherwise a tab highlighted earlier would stay
            // highlighted next to the new one.
            resetBtnImages();
            switch (type)
            {
                case TournamentType.League:
                    lBTab.LeagueBtnBg.SetActive(true);
                    lBTab.LeagueText.SetActive(false);
                    break;

                case TournamentType.School:
                    lBTab.SchoollBtnBg.SetActive(true);
                    lBTab.SchoolText.SetActive(false);
                    break;

                case TournamentType.World:
                    lBTab.GlobalBtnBg.SetActive(true);
                    lBTab.GlobalText.SetActive(false);
                    break;

                case TournamentType.Friends:
                    lBTab.FriendsBtnBg.SetActive(true);
                    lBTab.FriendsText.SetActive(false);
                    break;
            }
        }

        public override void resetZoneState()
        {
            // Stops only the coroutines started on this component. Tabs, panels and the loading
            // screen are not reset.
            StopAllCoroutines();
        }
    }
}
