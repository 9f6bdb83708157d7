/*
 * Pairs two universities for a league view. Each UniversityInfo takes a logo, a name and an id,
 * and its constructor sets level to the string 0.
 */
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.football.ui
{
    public class LeagueInfo : IInfo
    {
        public UniversityInfo univAInfo;
        public UniversityInfo univBInfo;
        public LeagueInfo(UniversityInfo univAInfo,UniversityInfo univBInfo)
        {
            this.univAInfo = univAInfo;   
            this.univBInfo = univBInfo;  
        }
        
        /// <summary>
        /// This type is separate from the UniversityInfo nested in LeagueMatchInfo.MatchInfo, which
        /// takes a level argument and has isWinner instead of uId.
        /// </summary>
        public class UniversityInfo
        {
            public Sprite logoImg;
            public string uName;
            public int uId;
            public string level;
            public UniversityInfo(Sprite logoImg,string uName,int uId)
            {
                this.logoImg = logoImg;
                this.uName = uName;
                this.uId = uId;
                this.level = "0";
            }
        }
        
        
    }
}
