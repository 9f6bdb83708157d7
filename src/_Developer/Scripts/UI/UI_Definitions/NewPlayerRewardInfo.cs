/*
 * Bundles the data for a new-player reward screen: a welcome note, an array of schools and one
 * reward. None of the three types has a parameterless constructor, so every value must be supplied
 * at creation, and the array is kept by reference.
 */
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.football.ui
{
    public class NewPlayerRewardInfo : IInfo
    {
        public string welcomeNote;
        public SchoolInfo[] schools;
        public RewardInfo reward;

        public NewPlayerRewardInfo(string welcomeNote, SchoolInfo[] schools, RewardInfo reward)
        {
            this.welcomeNote = welcomeNote;
            this.schools = schools;
            this.reward = reward;
        }

        public class SchoolInfo
        {
            public int schoolId;
            public string schoolName;
            public Sprite schoolLogo;
            public bool isTrial;

            public SchoolInfo(int schoolId, string schoolName, Sprite schoolLogo, bool isTrial)
            {
                this.schoolId = schoolId;
                this.schoolName = schoolName;
                this.schoolLogo = schoolLogo;
                this.isTrial = isTrial;
            }
        }

        public class RewardInfo
        {
            public string rewardMsg;
            /// <summary>
            /// rewardMsg and coins are stored independently; the message is not built from the
            /// count.
            /// </summary>
            public int coins;

            public RewardInfo(string rewardMsg, int coins)
            {
                this.rewardMsg = rewardMsg;
                this.coins = coins;
            }
        }
    }
}
