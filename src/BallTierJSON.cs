using System;

namespace com.quavovel.bball.util
{
    /// <summary>
    /// One tier (level step) of a ball: its speed, accuracy and streak.
    /// </summary>
    [Serializable]
    public class BallTier
    {
        public BallPropertiesInfo ballPropertiesInfo;
    }
}
