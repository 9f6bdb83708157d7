/*
 * Holds the Inspector-assigned UI references for a leaderboard screen: a scroll list built from
 * profile prefabs, a last-week results panel, tournament tab buttons, prize rows, timer text and
 * logos. Its only behaviour is resetZoneState, which empties the list content and stops coroutines
 * running on this component.
 */
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.network;
using com.quavovel.bball.util;
using com.quavovel.util;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.tournament
{
    public class M2GLeaderboardZone : BZone
    {

        /// <summary>
        /// Serializable so the grouped fields appear and are saved in the Inspector; contentParent
        /// is the transform that resetZoneState empties.
        /// </summary>
        [Serializable]
        public struct ScrollPanel
        {
            public ScrollRect scrollrect;
            public GameObject contentParent;
            public GameObject profilePrefab;
            public GameObject profilePrefabLastWeek;
        }

        /// <summary>
        /// Last-week panel references, kept apart from the current-week fields at the top level so
        /// the two views can be filled independently.
        /// </summary>
        [Serializable]
        public struct LastWeek
        {
            public GameObject self;
            public Button lastWeekResult;
            public Button closeButton;
            public GameObject ScrollContent;
            public GameObject notPartOfText;
            public Image ScreenLogo;
            public Image SchoolConf_Logo;
            public Image QualifiChamp_Logo;
            public TournamentPrefabManager userInfo;
        }

        [Serializable]
        public struct Tournament
        {
            public Button tournamentButton;
            public Image BGImage;
            public Text tournamentText;
        }

        /// <summary>
        /// Each PrizeTab is one prize row, and the array length comes from the scene setup rather
        /// than from code.
        /// </summary>
        [Serializable]
        public struct PrizeTab
        {
            public Text position;
            public Text prizeAmount;
            public Image prizeIcon;
        }

        public Image BgImage;
        public Text ScreenName;
        public Text TournamentTimer;
        public Text NotPartOfText;
        public Image ScreenLogo;
        public Image SchoolConf_Logo;
        public Image QualifiChamp_Logo;

        public ScrollPanel scrollPanel;
        public PrizeTab[] prizeTab;
        public Tournament[] tournamentTabs;

        public GameObject TournamentScreen;
        public TournamentPrefabManager userPrefabProfile;
        public Texture defaultProPic;
        public GameObject Loading_Screen;
        public Text Loding_IndicatorText;
        public Sprite OffTab, OnTab;
        public Text qualifierInfo, championshipInfo;
        public Sprite credImages, DiamondImages;
        public Transform loader;
        public LastWeek lastWeek;

        /// <summary>
        /// Header and Tooltip only change how these arrays appear in the Inspector; their order and
        /// length are fixed in the scene.
        /// </summary>
        [Header("BADGE SPRITES FOR WINNERS")]
        [Tooltip("For Top 3 in Ranking")]
        public Sprite[] Badges;

        [Tooltip("Icons to specific tournament")]
        public Sprite[] TournamentIcons;

        public Transform content;
        public Image mainMapImage;

        public override void resetZoneState()
        {
            // Passes the scroll content's transform to DestroyChilds so rows spawned there earlier
            // are gone before the list is filled again.
            ExtensionMethods.DestroyChilds(scrollPanel.contentParent.transform);
            // StopAllCoroutines only stops coroutines started on this MonoBehaviour, not ones that
            // other components started.
            StopAllCoroutines();
        }
    }
}
