/*
 * Holds the cost label for opening a locker early; resetting the zone leaves it unchanged.
 */
using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using com.quavovel.bball.api;
using com.quavovel.bball.play;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;


public class OpenLockerEarlyZone : BZone
{
    public Text cost;
    

    public override void resetZoneState()
    {

    }
}
