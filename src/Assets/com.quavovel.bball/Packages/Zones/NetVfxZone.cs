/*
 * Holds the net particle system and animator.
 */
using UnityEngine;
using com.quavovel.util;

public class NetVfxZone : BZone {
	public ParticleSystem netParticleSystem;
	public Animator netAnimator;
	public override void resetZoneState ()
	{
	}
}
