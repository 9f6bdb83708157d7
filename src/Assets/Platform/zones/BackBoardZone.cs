/*
 * Exposes one effect transform, and resetting the zone does nothing.
 */
using UnityEngine;
using com.quavovel.util;

public class BackBoardZone : BZone
{
    public Transform vfx;
    public override void resetZoneState()
    {
    }
}
