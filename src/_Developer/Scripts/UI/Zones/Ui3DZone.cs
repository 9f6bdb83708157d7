/*
 * Holds the stashLockersShopAnimator reference; resetting the zone does nothing.
 */
using com.quavovel.util;
using UnityEngine;

public class Ui3DZone : BZone
{
    public Animator stashLockersShopAnimator;

    public override void resetZoneState()
    {
    }
}
