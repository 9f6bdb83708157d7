using System;

namespace com.quavovel.bball.tournament
{
    /// <summary>
    /// Unity's serializer skips System.DateTime, so startTime is not filled by Unity serialization;
    /// the other times are kept as text.
    /// </summary>
    [Serializable]
    public class AllM2GLeaderboardData:com.quavovel.bball.api.StatusInfo
    {
        public Leaderboard leaderBoard;
        public string leagueName;

        //This variable shows how much time it has elapsed
        //since last tournament ends.
        public string elapsedTime; 

        //This variable shows when this tournament has started
        public string tournamentStartTime; 

        //This variable shows what is the time of server
        public string currentServerTime; 

        //This variable stores the amount of time tournament has left in second. 
        public double tournamentRemainingTime_InSecond;

        //This variable stores the time of when tournament would start
        // or it tournament has already been started then when it has been started
        public System.DateTime startTime;

        [Serializable]
        public class Leaderboard : com.quavovel.bball.api.StatusInfo
        {
            #region DEFINED_PUBLIC_FIELD
            public TournamentInfo[] segmentSpecificData; //Array of leaderboard entries
            /// <summary>
            /// Held apart from segmentSpecificData; nothing here says whether the player also
            /// appears in that array.
            /// </summary>
            public TournamentInfo userSpecificData;
            #endregion DEFINED_PUBLIC_FIELD
        }
    }
}
