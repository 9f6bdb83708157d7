using System;

namespace com.quavovel.bball.util
{
    /// <summary>
    /// The rewarded video series of the cred boost: the reward of each video in turn, when the button shows and when the series resets.
    /// </summary>
    [Serializable]
    public class AdData
    {
        public AdInfo[] adInfo;
        public bool showVideoButton;
        public int minCred;
        public int maxCred;
        public int resetHours;

        [Serializable]
        public class AdInfo
        {
            public int amount;
            public CurrencyType currencyType;
        }
    }
}
