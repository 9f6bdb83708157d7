/*
 * Profile screen zone holding two parallel views, one for the user profile and one for the
 * tournament profile. Each view is wired as a serializable class of images and texts. The zone
 * also holds the views' info panels, the achievement and university buttons, and the stat areas.
 * Resetting the zone does nothing.
 */
using UnityEngine;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using com.quavovel.util;
using com.quavovel.bball.ui;
using UnityEngine.UI;
using com.quavovel.bball;
using com.quavovel.bball.util;
using UnityEngine.EventSystems;

namespace com.quavovel.bball.ui
{
    public class ProfileZone : BZone
    {
        /// <summary>
        /// Profile, TournamentProfile and ValueAreas are classes, not structs, so code can keep a
        /// reference to profile and set its members in place.
        /// </summary>
        public Profile profile;
        public TournamentProfile tournamentProfile;
        public GameObject infoPanelUser;
        public GameObject infoPanelTournament;
        public GameObject achievementIcon;
        public GameObject universityIcon;
        public ValueAreas valueAreas;

        public Text AchievementIcon_Ticker;
        public Image AchvmntImage;
        public Image UnivImage;
        public Button Achvmnt_Btn;
        public Button UnivBtn;
        /// <summary>
        /// This on sprite and the off sprite below are shared by the achievement and university
        /// buttons.
        /// </summary>
        public Sprite AchvmntUniv_OnButton;
        public Sprite AchvmntUniv_OffButton;
        public GameObject achievementTicker_Parent;
        public GameObject ballDetail;
        public GameObject selectedBallDetail;
        
        [System.Serializable]
        public class Profile
        {
            public Transform mobj;
            public RawImage profilePic;
            public Image xpProgressBar;
            public Image userUniversity;
            public Image selectedBallPic;
            public Text xpValue;
            public Text playerName;
            public Text Level;
            public Text Title;
            public Text selectedBallLevel;
            public Text selectedBallName;
            public Text winStreak;
            public Text totalGameWon;
            public Text bestWinStreak;
            public Text winPercentage;
            public Text gameMode1;
            public Text gameMode2;
        }

        [System.Serializable]
        public class TournamentProfile
        {
            public Transform mobj;
            public RawImage profilePic;
            public Image xpProgressBar;
            public Image userUniversity;
            public Image selectedBallPic;
            public Text playerName;
            public Text Level;
            /// <summary>
            /// The field is spelled Tittle here but Title in Profile. Unity matches serialized data
            /// by field name, so renaming either one loses its Inspector reference.
            /// </summary>
            public Text Tittle;
            public Text XP_Value;
            public Text selectedBallLevel;
            public Text selectedBallName;
            public Text schoolRanking;
            public Text conferenceRanking;
            public Text divisionRank;
            public Text SeasonRanking_Name;
            public Text ChampionshipRanking_Name;
        }

        [System.Serializable]
        public class ValueAreas
        {
            public GameObject GameStats;
            public GameObject HighScores;
            public GameObject Tournaments;
            /// <summary>
            /// The -175 initializer is only a default for a newly added component; a value saved in
            /// the scene or prefab replaces it.
            /// </summary>
            public float heightIncrement = -175;
        }

        public override void resetZoneState()
        {
        }        
    }
}
