/*
 * Serializable leaderboard entry extending StatusInfo, with player identity, school, league and
 * week values as strings, xp, rank, scores and currency as ints, and a pro_pic Texture.
 * AllM2GLeaderboardData.Leaderboard uses it both for the listed entries and for the user's own
 * entry.
 */
using System;
using UnityEngine;

namespace com.quavovel.bball.tournament
{
    [Serializable]
    public class TournamentInfo : com.quavovel.bball.api.StatusInfo
    {
        # region DEFINED_PUBLIC_FIELD
        /// <summary>
        /// Contains server information about the player rank in subsequent weeks.
        /// </summary>
        public string title;
        public string userID;
        public string pic_URL;   //Cached url stored in JSON
        public string nickName;
        public string schoolID;
        public string division;
        public string timeTaken;
        public string leagueName;
        public string schoolID_weekNo;
        /// <summary>
        /// Kept apart from pic_URL; nothing here keeps the two in sync.
        /// </summary>
        public string pic_URL_Cache;

        public int xp;
        public int rank;
        public int score;
        public int weekNo;
		public int nodeLevel;
		public int leagueScore;
		public int tournamentCurrency;
        #endregion DEFINED_PUBLIC_FIELD

        #region DEFINE_NEW_VALUE
        public Texture pro_pic;
        #endregion DEFINE_NEW_VALUE
    }
}
