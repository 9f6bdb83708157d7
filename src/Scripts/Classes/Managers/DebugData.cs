using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    // Debug settings of the build, from Resources/DebugData.
    public class DebugData : BData<DebugData>
    {
        public bool showLog;
    }
}
