/*
 * Describes league matches for display: LeagueMatchInfo wraps either one MatchInfo or one
 * MatchTypeInfo, a match type lists its matches, and each match names two teams. Every nested type
 * copies its constructor arguments as given.
 */
using com.quavovel.games.football;
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.football.ui
{
    public class LeagueMatchInfo : IInfo
    {
        public MatchTypeInfo matchType;
        public MatchInfo match;

        /// <summary>
        /// Each constructor sets only one of match and matchType and leaves the other null, so
        /// readers must check which one is set.
        /// </summary>
        public LeagueMatchInfo(MatchInfo match)
        {
            this.match = match;
        }

        public LeagueMatchInfo(MatchTypeInfo matchType)
        {
            this.matchType = matchType;
        }

        public class MatchTypeInfo
        {
            public int id;
            public bool isLocked;
            public Sprite logo;
            /// <summary>
            /// The array is stored by reference; no copy is made.
            /// </summary>
            public MatchInfo[] matches;

            public MatchTypeInfo(int id, bool isLocked, Sprite logo, MatchInfo[] matches)
            {
                this.id = id;
                this.isLocked = isLocked;
                this.logo = logo;
                this.matches = matches;
            }
        }

        public class MatchInfo
        {
            public int matchId;
            public bool isLocked;

            /// <summary>
            /// Inside MatchInfo, the name UniversityInfo resolves to the nested class below, not to
            /// LeagueInfo.UniversityInfo.
            /// </summary>
            public UniversityInfo teamA;
            public UniversityInfo teamB;

            public MatchInfo(int matchId, bool isLocked, UniversityInfo teamA,
                UniversityInfo teamB)
            {
                this.matchId = matchId;
                this.isLocked = isLocked;
                this.teamA = teamA;
                this.teamB = teamB;
            }

            public class UniversityInfo
            {
                public Sprite logoImg;
                public string uName;
                public string level;
                public bool isWinner;

                public UniversityInfo(Sprite logoImg, string uName, string level, bool isWinner)
                {
                    this.logoImg = logoImg;
                    this.uName = uName;
                    this.level = level;
                    this.isWinner = isWinner;
                }
            }
        }
    }
}
