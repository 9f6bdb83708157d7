/*
 * Serializable tournament data: TournamentTypeInfo gives a type, popup text and prizes; LeagueInfo
 * gives a league's names, perks, arena id, prizes and extra cred percentage.
 */
using System;

namespace com.quavovel.bball.tournament
{
    [Serializable]
    public class TournamentTypeInfo
    {
        public string tournamentType;
        public string tounamentPopUpInfo;
        public Prize[] prize;
    }

    [Serializable]
    public class LeagueInfo
    {
        public string name;
        public string perks;
        public string arenaID;
        public string nameFromServer;
        public Prize[] prize;
        public int extraCredPrcntg;
    }
}
