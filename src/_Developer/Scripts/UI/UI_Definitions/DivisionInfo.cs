/*
 * Describes a league division for display: images, a name, an id, a lock state and an array of
 * sub-type entries. Each sub-type entry has its own image, id, lock state and timer flag. The
 * constructors only store their arguments.
 */
using com.quavovel.football.util;
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.football.ui
{
    public class DivisionInfo : IInfo
    {
        public Sprite leagueImg;
        public Sprite borderImg;
        public string leagueName;
        public int leagueId;
        public bool isLocked;
        public LeagueSubTypeInfo[] subTypes;

        /// <summary>
        /// Leaves subTypes, the sprites and leagueName null and isLocked false until they are set.
        /// </summary>
        public DivisionInfo()
        {
        }

        public DivisionInfo(Sprite leagueImg, Sprite borderImg, string leagueName,
            int leagueId, bool isLocked, LeagueSubTypeInfo[] subTypes)
        {
            this.leagueImg = leagueImg;
            this.borderImg = borderImg;
            this.leagueName = leagueName;
            this.leagueId = leagueId;
            this.isLocked = isLocked;
            // The array is kept by reference, so later changes to the caller's array show here.
            this.subTypes = subTypes;
        }

        public class LeagueSubTypeInfo
        {
            public Sprite leagueSubTypeImg;
            public int leagueSubId;
            public bool isLocked;
            public bool isTimerOn;

            /// <summary>
            /// There is no parameterless constructor, so all four values must be given.
            /// </summary>
            public LeagueSubTypeInfo(Sprite leagueSubTypeImg, int leagueSubId,
                bool isLocked, bool isTimerOn)
            {
                this.leagueSubTypeImg = leagueSubTypeImg;
                this.leagueSubId = leagueSubId;
                this.isLocked = isLocked;
                this.isTimerOn = isTimerOn;
            }

            public void setTimer(Time t)
            {
                if (isTimerOn)
                {
                }
            }
        }
    }
}
