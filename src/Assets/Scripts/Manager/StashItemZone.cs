using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    /*
     * Zone of the stash (locker) item screen; StashItemManager keeps its state in the manager.
     */
    public class StashItemZone : BZone
    {
        public override void resetZoneState()
        {
        }
    }
}
