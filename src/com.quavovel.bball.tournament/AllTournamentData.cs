using System;

namespace com.quavovel.bball.tournament
{
    /// <summary>
    /// The weekly league leaderboards (tour/leaderBoard, Action GET): one board per tab.
    /// </summary>
    [Serializable]
    public class AllTournamentData : com.quavovel.bball.api.StatusInfo
    {
        public allTournaments school;
        public allTournaments conference;
        public allTournaments qualifier;
        public allTournaments friends;
        public string leagueName;

        //This variable shows how much time it has elapsed
        //since this week's tournament started.
        public string elapsedTime;

        //This variable stores when this tournament has started
        public System.DateTime startTime;
    }

    /// <summary>
    /// One leaderboard: the player's own row and the rows shown around it.
    /// </summary>
    [Serializable]
    public class allTournaments
    {
        public TournamentInfo userSpecificData;
        public SegmentData segmentSpecificData;

        [Serializable]
        public class SegmentData
        {
            public TournamentInfo[] topTen;      //Best ten of the board
            public TournamentInfo[] aboveList;   //Rows just above the player
            public TournamentInfo[] belowList;   //Rows just below the player
            public int TotalLength;              //Rows on the whole board
        }
    }

    /// <summary>
    /// The 3 point contest leaderboard (tour/3pcleaderBoard, Action GET3PC).
    /// </summary>
    [Serializable]
    public class ThreePcTournamentData
    {
        public allTournaments ThreePC;
    }

    /// <summary>
    /// A reward won in last week's standings (tour/leaderBoard, Action GET_REWARD).
    /// </summary>
    [Serializable]
    public class LastWeekStandings
    {
        public string rewardType;   //school, conference, season, championship, m2g, division, threePC
        public string userRank;
        public string winGroup;
    }
}
