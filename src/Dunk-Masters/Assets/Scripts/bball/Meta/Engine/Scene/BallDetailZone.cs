using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    // Zone of a friend's ball detail screen (BallDetailManager).
    public class BallDetailZone : BZone
    {
        public override void resetZoneState()
        {
        }
    }
}
