/*
 * Groups a shot ball's controller, audio controller and VFX manager with three audio sources, four
 * impact VFX objects, a point value and a floor bonus flag. resetZoneState leaves all of these
 * unchanged.
 */
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.util.manager;
using com.quavovel.bball.manager;
using com.quavovel.util;
using com.quavovel.bball.controller;

public class ShotBallZone : BZone {

	public ShotBallController shotBallController;
	public ShotBallAudioController shotBallAudioController;
	public ShotBallVfxManager shotBallVfxManager;

	public AudioSource audiosource1, audiosource2, audiosource3;

	public GameObject ballGroundImpactVfx, ballRimImpactVfx, ballBackboardImpactVfx, ballNetImpactVfx;

	public int pointValue;
	public bool floorBonusActive;

	public override void resetZoneState ()
	{
		
	}
}
