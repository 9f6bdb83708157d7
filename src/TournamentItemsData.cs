/*
 * Serializable tournament setting: how many profiles the leaderboard shows.
 */
using System;

namespace com.quavovel.bball.tournament
{
    [Serializable]
    public class TournamentItemsData
    {
        public int NoOfProfileToShow_Leaderboard;
    }
}
