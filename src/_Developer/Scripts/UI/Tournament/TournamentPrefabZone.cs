/*
 * Holds references for a tournament popup and a leaderboard entry: a container array, two
 * serializable holder structs, and the texts, images and transforms of one entry. Resetting the
 * zone hides every object in container.
 */
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.data;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.tournament
{
    public class TournamentPrefabZone : BZone
    {
        #region Fields

        #region Tournament PopUp

        [Header("FIELDS TO FILLUP")]
        public GameObject[] container;

        #endregion

        /// <summary>
        /// These structs are serializable so their fields show inline under infoHolder and
        /// mTGInfoHolder in the inspector.
        /// </summary>
        [System.Serializable]
        public struct InfoHolder
        {
            public GameObject mobj;
        }

        [System.Serializable]
        public struct M2GInfoHolder
        {
            public GameObject mObj;
            public Image SchoolLogo;
            public Text gameWon;
            public Text TimerText;
        }

        #region LeaderBoard Prefab

        public InfoHolder infoHolder;
        public M2GInfoHolder mTGInfoHolder;
        public Text Name, Rank, Creiteria_Amount, Description, Level;
        public Image Badge, fullBackground, smallBackground;
        public RawImage Pro_Pic;
        public Image SchoolLogo;
        public Transform logoPosRef_Tournament, logoPosRef_LastWeek;
        public GameObject userEnableGroup_full, userEnableGroup_small;

        #endregion

        #endregion

        public override void resetZoneState()
        {
            // Every slot must be assigned, because each one is dereferenced. An empty array simply
            // hides nothing.
            for (int a = 0; a < container.Length; a++)
            {
                container[a].SetActive(false);
            }
        }
    }
}
