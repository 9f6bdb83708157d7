using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;


namespace com.quavovel.football.ui
{
    /// <summary>
    /// Empty IInfo type; carries no data.
    /// </summary>
    public class PauseScreenInfo : IInfo
    {
     
    }
}
