/*
 * Holds the game's audio sources and clips for the announcer, music, ambience, bonus, button
 * clicks and transitions.
 */
using UnityEngine;
using com.quavovel.util;

public class GameAudioZone : BZone {
	public AudioSource[] allAudioSources;
	public AudioSource announcerAudioSource;
	public AudioSource bgMusicAudioSource;
	public AudioSource bgMusicAudioSource2;
	public AudioSource ambience1AudioSource;
	public AudioSource ambience2AudioSource;
	public AudioSource bonusAudioSource;
	public AudioSource buttonClick;
	public AudioSource transition;
	public AudioSource ambienceBackgroundAudioSource1;
	public AudioSource ambienceBackgroundAudioSource2;
	public AudioClip[] announcerShotFeedbackClips;
	public AudioClip throwAudioClip;
	public GameObject transitionObj;
	public AudioClip defaultButtonClip;
	public AudioClip perfectShotClip;
	public AudioClip[] bonusEarnedClip;

	public override void resetZoneState ()
	{
		// Only the announcer and the first music source are stopped on reset; bgMusicAudioSource2,
		// the ambience sources and the rest are left as they are.
		announcerAudioSource.Stop();
		bgMusicAudioSource.Stop();
	}
}
