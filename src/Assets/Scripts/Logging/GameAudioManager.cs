/*
 * Plays the game's music, ambience and sound effects through a fixed set of AudioSources held by a
 * GameAudioZone component on the same GameObject, choosing the clip, volume, pitch and looping for
 * each game event. Two mute flags, set by muteMusic and muteSound, gate most volumes, and every
 * registered AudioChangeListener, this one included, then re-applies volumes through setVolume.
 * Most clips that are started get passed to the unloadSoundSfx coroutine, which polls the source
 * until it stops and then unloads the clip. Music changes use two sources and coroutines that lerp
 * volumes over 1.5 seconds, and some of these swap the zone's source references so the newly
 * audible source becomes the primary. Score and bonus events come in through the listener
 * interfaces, registered in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.chest;
using System;
using com.quavovel.bball.power;

/// <summary>
/// Serves as the singleton audio entry point and as a listener for score and audio-setting changes;
/// it needs a GameAudioZone on the same GameObject, or every method that touches mZone fails.
/// </summary>
public class GameAudioManager : Singleton<GameAudioManager>, ScoreChangeListener, AudioChangeListener
{
    /// <summary>
    /// Finds the zone on first use and caches it; because Unity's == null is also true for a
    /// destroyed component, a destroyed zone is looked up again on the next access.
    /// </summary>
    public GameAudioZone mZone
    {
        get {
            if (_mZone == null) {
                _mZone = GetComponent<GameAudioZone>();
            } 
            return _mZone; 
        }
    }
    private GameAudioZone _mZone;
    /// <summary>
    /// Both flags start false and change only through muteMusic and muteSound; the music flag gates
    /// bgMusic volumes, and the sound flag gates effects, announcer and ambience sources.
    /// </summary>
    private bool isMuteMusicOn, isMuteSoundOn;
    /// <summary>
    /// Set for the lifetime of playClockTickSoundRepeat, so a second tick request made while one
    /// sequence runs is dropped.
    /// </summary>
    private bool clockTickIsOn;

    //default music/audio volume
    private float defaultMusicVolume = 0.45f;
    /// <summary>
    /// getSoundVolume returns this value when sound is not muted and the loading screen is hidden;
    /// getMusicVolume and getFractionMusicVolume scale from defaultMusicVolume, and
    /// getDribbleVolume returns defaultDribbleVolume.
    /// </summary>
    private float defaultSoundVolume = 1f;
    private float defaultDribbleVolume = 0.25f;
    private float defaultAnnouncerVolume = 1f;
    private float defaultAmbient1Volume = 1f;
    private float defaultAmbient2Volume = 1f;
    private float defaultBonusVolume = 1f;
    private float defaultShotBallVolume = 1f;

    //for cross fading created 2 bgmusic source
    private bool bgMusicSourceIs1 = true;

    /// <summary>
    /// Maps shot force to the throw sound's pitch in bands using strict greater-than, so exactly
    /// 0.7 falls into the 1.4 band; for example 0.5 gives 1.4, -0.2 gives 0.8 and -0.6 gives 0.6.
    /// </summary>
    public void onShootBall(AudioSource shotBallAudioSource, float normalizedForce, float normalizedAngle, MP_PlayerID mpPlayerId, bool announcerEnabled)
    {
        float pitch = 1f;

        if (normalizedForce > 0.7f) {
            pitch = 1.6f;
        } else if (normalizedForce > 0.3f) {
            pitch = 1.4f;
        } else if (normalizedForce > 0.1f) {
            pitch = 1.2f;
        } else if (normalizedForce > (-0.1f)) {
            pitch = 1f;
            if (announcerEnabled && GameManager.Instance.getPlayerID() == mpPlayerId && Mathf.Abs(normalizedAngle) < 0.05f && Mathf.Abs(normalizedForce) < 0.05f) {
            }
        } else if (normalizedForce > (-0.3f)) {
            pitch = 0.8f;
        } else if (normalizedForce > (-0.5f)) {
            pitch = 0.7f;
        } else {
            pitch = 0.6f;
        }
        playThrowSound(shotBallAudioSource, pitch);
    }

    public void playShotFeedback()
    {
        // The int overload of Random.Range excludes its upper bound, so the index stays within the
        // array; an empty array makes the indexing throw.
        int randomIndex = UnityEngine.Random.Range(0, (int)mZone.announcerShotFeedbackClips.Length);
        AudioClip rs = mZone.announcerShotFeedbackClips[randomIndex];
        if (isMuteSoundOn) {
            mZone.announcerAudioSource.volume = 0f;
        } else {
            mZone.announcerAudioSource.volume = 1f;
        }
        mZone.announcerAudioSource.clip = rs;
        mZone.announcerAudioSource.Play();
    }

    /// <summary>
    /// A mute sets the volume to 0 instead of skipping playback, so the clip still plays silently
    /// and the unload coroutine waits for it to finish.
    /// </summary>
    public void playThrowSound(AudioSource audioSource, float pitch)
    {
        if (isMuteSoundOn) {
            audioSource.volume = 0;
        } else {
            audioSource.volume = 1;
        }
        AudioClip rs = mZone.throwAudioClip;
        audioSource.clip = rs;
        audioSource.pitch = pitch;
        audioSource.Play();
        StartCoroutine(unloadSoundSfx(audioSource, rs));
    }

    public void playInGameVfxSound(AudioClip clip, float volume)
    {
        if (isMuteSoundOn) {
            volume = 0;
        }
        mZone.bonusAudioSource.clip = clip;
        mZone.bonusAudioSource.Play();
        // The volume is written after Play, which still takes effect on the frame's audio; a mute
        // has already forced it to 0.
        mZone.bonusAudioSource.volume = volume;
        StartCoroutine(unloadSoundSfx(mZone.bonusAudioSource, clip));
    }

    /// <summary>
    /// Starts the looping streak fire on ambience1; the volume is set before the early return, so a
    /// repeat call still applies a mute change without restarting the loop.
    /// </summary>
    public void playStreakFireSound()
    {
        if (isMuteSoundOn) {
            mZone.ambience1AudioSource.volume = 0;
        } else {
            mZone.ambience1AudioSource.volume = 1;
        }
        AudioClip rs = Resources.Load(GameConstants.STREAK_FIRE_SOUND) as AudioClip;
        // Comparing the source's clip with the freshly loaded asset detects that the fire loop is
        // already running, so repeated boost events don't restart it.
        if (mZone.ambience1AudioSource.clip == rs && mZone.ambience1AudioSource.isPlaying) {
            return;
        }
        mZone.ambience1AudioSource.clip = rs;
        mZone.ambience1AudioSource.loop = true;
        mZone.ambience1AudioSource.Play();

    }

    public void stopStreakFireSound()
    {
        AudioClip rs = Resources.Load(GameConstants.STREAK_FIRE_SOUND) as AudioClip;
        mZone.ambience1AudioSource.Stop();
        // Starting the fade by name lets a string-based StopCoroutine cancel it; the coroutine
        // fades ambienceBackgroundAudioSource2.
        StartCoroutine("crossFadeStreakVolume");
        if (mZone.ambience1AudioSource.clip == rs && mZone.ambience1AudioSource.isPlaying) {
            AudioClip rsTwo = Resources.Load(GameConstants.STREAK_END_SOUND) as AudioClip;
        }
        // ambience1 has just been stopped, so the unload coroutine finds it not playing and
        // unloads the clip at once.
        StartCoroutine(unloadSoundSfx(mZone.ambience1AudioSource, rs));
    }

    /// <summary>
    /// Ducks background music to 0.375 of the music volume (0.45 × 0.375 = 0.16875 when unmuted)
    /// while the popup sound plays, then setVolume restores all volumes after 4 seconds.
    /// </summary>
    public void playLevelUpSound()
    {
        if (isMuteSoundOn) {
            mZone.bonusAudioSource.volume = 0;
        } else {
            mZone.bonusAudioSource.volume = 1;
        }
        AudioClip rs = Resources.Load(GameConstants.POPUP_APPEAR_SOUND) as AudioClip;
        mZone.bgMusicAudioSource.volume = getFractionMusicVolume(0.375f);
        mZone.bonusAudioSource.Stop();
        // This replaces the mute-based volume set above with the music volume, so the popup is
        // silent only when music is muted.
        mZone.bonusAudioSource.volume = getMusicVolume();
        mZone.bonusAudioSource.clip = rs;
        mZone.bonusAudioSource.Play();
        Invoke("setVolume", 4.0f);
        StartCoroutine(unloadSoundSfx(mZone.bonusAudioSource, rs));
    }

    /// <summary>
    /// Ignored when the bonus source is busy, so an opponent search sound can't cut off another
    /// clip; the opponent-found clip plays once at 0.5, while any other clip loops at 0.67.
    /// </summary>
    public void playFindRivalSFX(AudioClip clip)
    {
        if (clip == null || mZone.bonusAudioSource.isPlaying) {
            return;
        }
        if (clip.name.Equals(GameConstants.OPPONENTFOUND_Sound)) {
            mZone.bonusAudioSource.loop = false;
            mZone.bonusAudioSource.volume = 0.5f;
        } else {
            mZone.bonusAudioSource.loop = true;
            mZone.bonusAudioSource.volume = 0.67f;
        }
        if (isMuteSoundOn) {
            mZone.bonusAudioSource.volume = 0;
        }
        mZone.bonusAudioSource.clip = clip;
        mZone.bonusAudioSource.Play();
        StartCoroutine(unloadSoundSfx(mZone.bonusAudioSource, clip));
    }

    public void stopFindRivalSFX()
    {
        mZone.bonusAudioSource.Stop();
    }

    /// <summary>
    /// The early return keeps the same track from restarting; the volume depends on the track (FTUE
    /// arena 0.86, main 0.45, anything else 0.5) and drops to 0 when music is muted.
    /// </summary>
    public void playBackgroundMusic(string musicFile)
    {
        if (mZone.bgMusicAudioSource.clip == Resources.Load(musicFile) && mZone.bgMusicAudioSource.isPlaying) {
            return;
        }
        AudioClip rs = Resources.Load(musicFile) as AudioClip;
        if (musicFile == GameConstants.FTUEARENA_BG_MUSIC) {
            mZone.bgMusicAudioSource.volume = 0.86f;
        } else if (musicFile == GameConstants.MAIN_BG_MUSIC) {
            mZone.bgMusicAudioSource.volume = 0.45f;
        } else {
            mZone.bgMusicAudioSource.volume = 0.5f;
        }
        if (isMuteMusicOn) {
            mZone.bgMusicAudioSource.volume = 0;
        }
        mZone.bgMusicAudioSource.clip = rs;
        mZone.bgMusicAudioSource.loop = true;
        mZone.bgMusicAudioSource.Play();
        // Clears the mute that stopBackgroundMusic sets, so playing a track after a stop is
        // audible again.
        mZone.bgMusicAudioSource.mute = false;
        // The clip loops, so the unload coroutine keeps polling until the music source is stopped
        // or its clip stops playing.
        StartCoroutine(unloadSoundSfx(mZone.bgMusicAudioSource, rs));
    }

    public void slowDownBgMusic(float volume)
    {
        if (!isMuteMusicOn) {
            mZone.bgMusicAudioSource.volume = volume;
        }
    }

    /// <summary>
    /// Lowers the volume to 0 without pausing, so the track keeps advancing and resumeBgMusic
    /// continues from the current position.
    /// </summary>
    public void pauseBgMusic()
    {
        mZone.bgMusicAudioSource.volume = 0f;
    }

    public void resumeBgMusic()
    {
        // Restores volume only when the stored MUSIC preference is exactly 1; a missing key reads
        // as 0 and leaves the music silent.
        if (PlayerPrefs.GetInt(PrefsConsts.MUSIC) == 1)
            mZone.bgMusicAudioSource.volume = 0.5f;
    }

    /// <summary>
    /// The argument is applied as the music source's volume; muted music forces it to 0.
    /// </summary>
    public void changeSoundForBackground(float pitch)
    {
        if (isMuteMusicOn) {
            pitch = 0;
        }
        mZone.bgMusicAudioSource.volume = pitch;
    }

    /// <summary>
    /// Loads the new track into the secondary source, then restarts crossfadeVolume, which swaps
    /// the references so this source becomes bgMusicAudioSource; stopping by name first prevents
    /// two fades from fighting over the volumes.
    /// </summary>
    public void crossFadeBackgroundMusic(string musicFile)
    {
        if (mZone.bgMusicAudioSource.clip == Resources.Load(musicFile) && mZone.bgMusicAudioSource.isPlaying) {
            return;
        }
        AudioClip rs = Resources.Load(musicFile) as AudioClip;
        if (isMuteSoundOn) {
            mZone.bgMusicAudioSource2.volume = 0;
        }
        mZone.bgMusicAudioSource2.clip = rs;
        mZone.bgMusicAudioSource2.loop = true;
        mZone.bgMusicAudioSource2.Play();
        StopCoroutine("crossfadeVolume");
        StartCoroutine("crossfadeVolume");
        StartCoroutine(unloadSoundSfx(mZone.bgMusicAudioSource2, rs));
    }

    public void stopCrowdMusic()
    {
        mZone.ambienceBackgroundAudioSource1.Stop();
        mZone.ambienceBackgroundAudioSource2.Stop();
    }

    /// <summary>
    /// Plays on the secondary music source at 1, or 0 under sound mute; the loop flag is not set
    /// here, so it keeps whatever value that source last had.
    /// </summary>
    public void playHomeScreenCrowdMusic(string musicFile)
    {
        if (mZone.bgMusicAudioSource2.clip == Resources.Load(musicFile) && mZone.bgMusicAudioSource2.isPlaying) {
            return;
        }
        AudioClip rs = Resources.Load(musicFile) as AudioClip;
        if (isMuteSoundOn) {
            mZone.bgMusicAudioSource2.volume = 0;
        } else {
            mZone.bgMusicAudioSource2.volume = 1;
        }
        mZone.bgMusicAudioSource2.clip = rs;
        mZone.bgMusicAudioSource2.Play();
        mZone.bgMusicAudioSource2.mute = false;
        StartCoroutine(unloadSoundSfx(mZone.bgMusicAudioSource2, rs));
    }

    /// <summary>
    /// Replaces the primary track, then fadeVolume raises it from 0 while lowering the secondary
    /// source, with no reference swap.
    /// </summary>
    public void playNewHsBgMusic (string musicFile)
    {
        if (mZone.bgMusicAudioSource.clip == Resources.Load (musicFile) && mZone.bgMusicAudioSource.isPlaying) {
            return;
        }
        AudioClip rs = Resources.Load (musicFile) as AudioClip;

        if (isMuteMusicOn) {
            mZone.bgMusicAudioSource.volume = 0;
        }
        mZone.bgMusicAudioSource.clip = rs;
        mZone.bgMusicAudioSource.Play ();
        mZone.bgMusicAudioSource.loop = true;
        mZone.bgMusicAudioSource.mute = false;

        StartCoroutine ("fadeVolume");
        StartCoroutine (unloadSoundSfx (mZone.bgMusicAudioSource, rs));
    }

    /// <summary>
    /// Lerps over 1.5 seconds; at t = 0.75 with music unmuted the primary is at 0.225 and the
    /// secondary also at 0.225. The loop exits before t reaches the fade time, so the final
    /// assignments snap both to their end values.
    /// </summary>
    IEnumerator fadeVolume()
    {
        //switching previous source
        AudioSource temp = mZone.bgMusicAudioSource;
        AudioSource temp2 = mZone.bgMusicAudioSource2;

        float fadeTime = 1.5f;// This is a float that in very simple terms is the length of time to fade for.
        for (float t = 0.0f; t < fadeTime; t += Time.deltaTime) {
            // getMusicVolume is read on every frame, so muting music mid-fade drives both sources
            // to 0 immediately.
            temp.volume = Mathf.Lerp(0.0f, getMusicVolume(), t / fadeTime); // volume = current volume
            temp2.volume = Mathf.Lerp(getMusicVolume(), 0.0f, t / fadeTime); // volume = current volume
            yield return null;
        }
        temp2.volume = 0.0f;
        temp.volume = getMusicVolume();


    }

    /// <summary>
    /// Mutes instead of stopping, so the clip keeps its playback position and the unload coroutine
    /// keeps waiting on it.
    /// </summary>
    public void stopBackgroundMusic()
    {
        mZone.bgMusicAudioSource.mute = true;
    }

    public void playBirdAmbientSound()
    {
    }

    /// <summary>
    /// Loads the new ambience track into ambienceBackgroundAudioSource2 and plays it; the early
    /// return compares against ambienceBackgroundAudioSource1, and any running crossfadeVolume2 is
    /// cancelled.
    /// </summary>
    public void crossFadeBackgroundMusic2(string musicFile)
    {
        if (mZone.ambienceBackgroundAudioSource1.clip == Resources.Load(musicFile) && mZone.ambienceBackgroundAudioSource1.isPlaying) {
            return;
        }

        // note that we are returning the audio clip type and need to cast 
        // if loading fails it will just return null
        if (isMuteMusicOn) {
            mZone.ambienceBackgroundAudioSource2.volume = 0;
        }
        AudioClip rs = Resources.Load(musicFile) as AudioClip;
        mZone.ambienceBackgroundAudioSource2.clip = rs;
        mZone.ambienceBackgroundAudioSource2.loop = true;
        mZone.ambienceBackgroundAudioSource2.Play();
        StopCoroutine("crossfadeVolume2");
        StartCoroutine(unloadSoundSfx(mZone.ambienceBackgroundAudioSource2, rs));

    }

    /// <summary>
    /// Swaps the zone's ambience references before fading, so code that runs during the fade
    /// already sees the new source as source 1.
    /// </summary>
    IEnumerator crossfadeVolume2()
    {
        //switching previous source
        AudioSource temp = mZone.ambienceBackgroundAudioSource1;
        AudioSource temp2 = mZone.ambienceBackgroundAudioSource2;
        // note the swap here
        mZone.ambienceBackgroundAudioSource1 = temp2;
        mZone.ambienceBackgroundAudioSource2 = temp;

        float fadeTime = 1.5f;// This is a float that in very simple terms is the length of time to fade for.
        for (float t = 0.0f; t < fadeTime; t += Time.deltaTime) {
            temp.volume = Mathf.Lerp(getMusicVolume(), 0.0f, t / fadeTime); // volume = current volume
            temp2.volume = Mathf.Lerp(0.0f, getMusicVolume(), t / fadeTime); // volume = current volume
            yield return null;
        }
        temp.volume = 0f;
        temp2.volume = getMusicVolume();
    }

    /// <summary>
    /// Fades ambienceBackgroundAudioSource2 from the sound volume to 0 over 1.5 seconds and ends at
    /// exactly 0; it reads getSoundVolume each frame, so it starts from 0 while the loading screen
    /// is visible.
    /// </summary>
    public IEnumerator crossFadeStreakVolume()
    {
        AudioSource temp = mZone.ambienceBackgroundAudioSource2;
        float fadeTime = 1.5f;// This is a float that in very simple terms is the length of time to fade for.
        for (float t = 0.0f; t < fadeTime; t += Time.deltaTime) {
            temp.volume = Mathf.Lerp(getSoundVolume(), 0.0f, t / fadeTime); // volume = current volume
            yield return null;
        }
        temp.volume = 0f;
    }

    public void playCrowdAmbientSoud()
    {
    }

    /// <summary>
    /// Plays a non-looping effect on ambience2 unless the clip is null or sound is muted; the
    /// unload coroutine returns at once for a null clip.
    /// </summary>
    public void playSFXSound(AudioClip clip, float volume = 1f)
    {
        AudioClip rs = clip;
        if (rs != null && !isMuteSoundOn) {
            mZone.ambience2AudioSource.volume = volume;
            mZone.ambience2AudioSource.clip = rs;
            mZone.ambience2AudioSource.loop = false;
            mZone.ambience2AudioSource.Play();
        }
        StartCoroutine(unloadSoundSfx(mZone.ambience2AudioSource, rs));
    }

    /// <summary>
    /// The clip comes from the zone rather than Resources and is not passed to the unload
    /// coroutine.
    /// </summary>
    public void playPerfectShotSound(float volume)
    {
        AudioClip rs = mZone.perfectShotClip;
        if (rs != null && !isMuteSoundOn) {
            mZone.ambience2AudioSource.volume = volume;
            mZone.ambience2AudioSource.clip = rs;
            mZone.ambience2AudioSource.loop = false;
            mZone.ambience2AudioSource.Play();
        }
    }

    public void playBonuEarnedSound(AudioClip clip, float volume = 1f)
    {
        AudioClip rs = clip;
        if (rs != null && !isMuteSoundOn) {
            mZone.ambience2AudioSource.volume = volume;
            mZone.ambience2AudioSource.clip = rs;
            mZone.ambience2AudioSource.loop = false;
            mZone.ambience2AudioSource.Play();
        }
    }

    /// <summary>
    /// The coach clip uses the bonus source at full volume, so it interrupts any bonus or FTUE clip
    /// playing there.
    /// </summary>
    public void playCoachSFXSound(AudioClip clip)
    {
        AudioClip rs = clip;
        if (rs != null && !isMuteSoundOn) {
            mZone.bonusAudioSource.volume = 1;
            mZone.bonusAudioSource.clip = rs;
            mZone.bonusAudioSource.loop = false;
            mZone.bonusAudioSource.Play();
        }
        StartCoroutine(unloadSoundSfx(mZone.bonusAudioSource, rs));
    }

    public void playPerfectShotClip(AudioClip clip)
    {
        AudioClip rs = clip;
        if (rs != null && !isMuteSoundOn) {
            mZone.bonusAudioSource.volume = 1;
            mZone.bonusAudioSource.clip = rs;
            mZone.bonusAudioSource.loop = false;
            mZone.bonusAudioSource.Play();
        }
    }

    /// <summary>
    /// Plays once on the announcer source, which replaces any whistle, buzzer or shot feedback
    /// playing there.
    /// </summary>
    public void playCredTransferSound(AudioClip clip)
    {
        AudioClip rs = clip;
        if (rs != null && !isMuteSoundOn) {
            mZone.announcerAudioSource.volume = 1;
            mZone.announcerAudioSource.clip = rs;
            mZone.announcerAudioSource.loop = false;
            mZone.announcerAudioSource.Play();
        }
        StartCoroutine(unloadSoundSfx(mZone.announcerAudioSource, rs));
    }

    public void stopCredAndXpTransferSound()
    {
        // Stops the announcer only if its current clip is the same asset as the loaded
        // CRED_TRANSFER_SOUND, so other announcer clips are left alone.
        if ((mZone.announcerAudioSource.isPlaying) && (mZone.announcerAudioSource.clip == Resources.Load(GameConstants.CRED_TRANSFER_SOUND) as AudioClip)) {
            mZone.announcerAudioSource.Stop();
        }
    }

    /// <summary>
    /// This variant loops, so it keeps playing, and its clip stays loaded, until
    /// stopCredAndXpTransferSound_1 finds the matching coin clip and stops it.
    /// </summary>
    public void playCredTransferSound_New(AudioClip clip)
    {
        AudioClip rs = clip;
        if (rs != null && !isMuteSoundOn) {
            mZone.announcerAudioSource.volume = 1;
            mZone.announcerAudioSource.clip = rs;
            mZone.announcerAudioSource.loop = true;
            mZone.announcerAudioSource.Play();
        }
        StartCoroutine(unloadSoundSfx(mZone.announcerAudioSource, rs));
    }

    public void stopCredAndXpTransferSound_1()
    {
        if ((mZone.announcerAudioSource.isPlaying) && (mZone.announcerAudioSource.clip == Resources.Load(GameConstants.CRED_TRANSFER_COIN_SOUND) as AudioClip)) {
            // Clearing loop before Stop leaves the shared announcer source non-looping for the
            // next clip played without setting loop.
            mZone.announcerAudioSource.loop = false;
            mZone.announcerAudioSource.Stop();
        }
    }

    /// <summary>
    /// The two values go into one array because the string overload of StartCoroutine passes a
    /// single object argument.
    /// </summary>
    public void playClockTickSound(float duration, AudioClip clip)
    {
        var param = new object[] { duration, clip };
        if (!clockTickIsOn) {
            // StartCoroutine runs the coroutine up to its first yield right away, so clockTickIsOn
            // is already true when this call returns.
            StartCoroutine("playClockTickSoundRepeat", param);
        }
    }

    /// <summary>
    /// Plays the clip five times, one second apart; each Play restarts ambience2, so an effect
    /// started on that source in between is cut off or replaced by the next tick.
    /// </summary>
    IEnumerator playClockTickSoundRepeat(object[] param)
    {
        mZone.ambience2AudioSource.clip = (AudioClip)param[1];
        mZone.ambience2AudioSource.loop = false; 
        float intDuration = (float)param [0];
        clockTickIsOn = true;
        for (int i = 0; i < 5; i++) {
            mZone.ambience2AudioSource.Play();
            yield return new WaitForSeconds(1.0f);
        }
        clockTickIsOn = false;
        // Unloading is scheduled after the last tick, once ambience2 has finished playing whatever
        // clip it then holds.
        StartCoroutine(unloadSoundSfx(mZone.ambience2AudioSource, (AudioClip)param[1]));
    }

    public void stopAmbientSounds()
    {
        mZone.ambience1AudioSource.Stop();
        mZone.ambience2AudioSource.Stop();
    }

    public void playWhistle()
    {
        AudioClip rs = Resources.Load(GameConstants.WHISTLE_SOUND) as AudioClip;
        if (rs != null && !isMuteSoundOn) {
            mZone.announcerAudioSource.volume = 1;
            mZone.announcerAudioSource.clip = rs;
            mZone.announcerAudioSource.Play();
        } 
        StartCoroutine(unloadSoundSfx(mZone.announcerAudioSource, rs));
    }

    public void playGameEndBuzzer()
    {
        AudioClip rs = Resources.Load(GameConstants.BUZZER_SOUND) as AudioClip;
        if (rs != null && !isMuteSoundOn) {
            mZone.announcerAudioSource.clip = rs;
            mZone.announcerAudioSource.volume = 1;
            mZone.announcerAudioSource.Play();
        }
        StartCoroutine(unloadSoundSfx(mZone.announcerAudioSource, rs));
    }

    public void playDifferentGameMusic(AudioClip myclip)
    {
        AudioClip rs = myclip;
        if (rs != null && !isMuteSoundOn) {
            mZone.announcerAudioSource.volume = 1;
            mZone.announcerAudioSource.clip = rs;
            mZone.announcerAudioSource.Play();
        } 

        StartCoroutine(unloadSoundSfx(mZone.announcerAudioSource, rs));
    }



    /// <summary>
    /// Backdrop enter and exit clips play at 0.6 and all others at full volume on
    /// ambienceBackgroundAudioSource2, and value decides whether the clip loops.
    /// </summary>
    public void playBoostMusic(AudioClip myclip, bool value)
    {
        AudioClip rs = myclip;
        if (rs != null && !isMuteSoundOn) {
            
            if (rs.name == GameConstants.BACKDROP_ENTER_M2G_VERSUS || rs.name == GameConstants.BACKDROP_ENTER_NORMAL || rs.name == GameConstants.BACKDROP_EXIT) {
                mZone.ambienceBackgroundAudioSource2.volume = 0.6f;
            } else {
                mZone.ambienceBackgroundAudioSource2.volume = 1;
            }
            
            mZone.ambienceBackgroundAudioSource2.clip = rs;
            mZone.ambienceBackgroundAudioSource2.loop = value;
            mZone.ambienceBackgroundAudioSource2.Play();
        }
        StartCoroutine(unloadSoundSfx(mZone.ambienceBackgroundAudioSource2, rs));
    }

    public void playSoundEffect(AudioClip clip)
    {
        if (clip != null && !isMuteSoundOn) {
            mZone.transition.volume = getSoundVolume();
            mZone.transition.clip = clip;
            mZone.transition.Play();
        }
        StartCoroutine(unloadSoundSfx(mZone.transition, clip));
    }

    /// <summary>
    /// Ducks the background music to 0.25 while the celebration plays on ambience2 at the sound
    /// volume; the music check afterwards keeps muted music at 0.
    /// </summary>
    public void gameWinMusic()
    {
        AudioClip rs = Resources.Load(GameConstants.CELEBRATION_SOUND_AFTER_BASKET) as AudioClip;
        if (rs != null && !isMuteSoundOn) {
            mZone.bgMusicAudioSource.volume = 0.25f;
            mZone.ambience2AudioSource.volume = getFractionMusicVolume(0.375f);
            mZone.ambience2AudioSource.volume = getSoundVolume();

            mZone.ambience2AudioSource.clip = rs;
            mZone.ambience2AudioSource.loop = false;
            mZone.ambience2AudioSource.Play();
            if (isMuteMusicOn) {
                mZone.bgMusicAudioSource.volume = 0;
            }
        } 
        StartCoroutine(unloadSoundSfx(mZone.ambience2AudioSource, rs));

    }

    public void playGenericSound(AudioClip clip)
    {
        if (clip != null && !isMuteSoundOn) {
            mZone.bonusAudioSource.volume = getSoundVolume();
            mZone.bonusAudioSource.clip = clip;
            mZone.bonusAudioSource.Play();
            // The M2G active node clip is raised to full volume after it starts, overriding the
            // sound volume set above.
            if (clip.name == GameConstants.M2G_ACTIVE_NODE) {
                mZone.bonusAudioSource.volume = 1;
            }
        } 
        StartCoroutine(unloadSoundSfx(mZone.bonusAudioSource, clip));
    }

    /// <summary>
    /// Plays at half the sound volume, 0.5 with the default of 1, and is not passed to the unload
    /// coroutine.
    /// </summary>
    public void playGenericSoundQuiet(AudioClip clip)
    {
        if (clip != null && !isMuteSoundOn) {
            mZone.bonusAudioSource.volume = getSoundVolume() / 2f;
            mZone.bonusAudioSource.clip = clip;
            mZone.bonusAudioSource.Play();
        }
    }

    public void playGenericPlayerSoundQuiet(AudioClip clip)
    {
        if (clip != null && !isMuteSoundOn) {
            mZone.bonusAudioSource.volume = getSoundVolume();
            mZone.bonusAudioSource.clip = clip;
            mZone.bonusAudioSource.Play();
        }
    }

    /// <summary>
    /// Mirrors gameWinMusic with the lose clip: music ducked to 0.25, the effect at sound volume,
    /// and muted music kept at 0.
    /// </summary>
    public void gameLoseMusic()
    {
        AudioClip rs = Resources.Load(GameConstants.GAME_LOSE_SOUND) as AudioClip;
        if (rs != null && !isMuteSoundOn) {
            mZone.bgMusicAudioSource.volume = 0.25f;
            mZone.ambience2AudioSource.volume = getFractionMusicVolume(0.375f);
            mZone.ambience2AudioSource.volume = getSoundVolume();
            mZone.ambience2AudioSource.clip = rs;
            mZone.ambience2AudioSource.loop = false;
            mZone.ambience2AudioSource.Play();
            if (isMuteMusicOn) {
                mZone.bgMusicAudioSource.volume = 0;
            }
        } 
        StartCoroutine(unloadSoundSfx(mZone.ambience2AudioSource, rs));

    }

    /// <summary>
    /// Plays at the music volume but is gated by the sound mute flag, so either mute can silence
    /// it.
    /// </summary>
    public void moodMusic(AudioClip music)
    {
        AudioClip rs = (AudioClip)music;
        if (rs != null && !isMuteSoundOn) {
            mZone.bonusAudioSource.volume = getMusicVolume();
            mZone.bonusAudioSource.clip = rs;
            mZone.bonusAudioSource.Play();
        }
        StartCoroutine(unloadSoundSfx(mZone.bonusAudioSource, rs));
    }

    /// <summary>
    /// Ignores the click while the button source is still playing, so rapid taps don't restart the
    /// clip.
    /// </summary>
    public void stash3dItemClick(AudioClip clip)
    {
        if (clip != null && !isMuteSoundOn && !mZone.buttonClick.isPlaying) {
            mZone.buttonClick.volume = getSoundVolume();
            mZone.buttonClick.clip = clip;
            mZone.buttonClick.Play();
        } 
    }

    /// <summary>
    /// The FTUE clips use the bonus source at the music volume, so they are silent when music is
    /// muted even though the sound mute gates them.
    /// </summary>
    public void playFirstGestureFTUE()
    {
        AudioClip rs = Resources.Load(GameConstants.FTUE_FIRST_GESTURE_SOUND) as AudioClip;
        if (rs != null && !isMuteSoundOn) {
            mZone.bonusAudioSource.volume = getMusicVolume();
            mZone.bonusAudioSource.clip = rs;
            mZone.bonusAudioSource.Play();
        } 
        StartCoroutine(unloadSoundSfx(mZone.bonusAudioSource, rs));
    }

    public void playThreeShotsFTUE()
    {
        AudioClip rs = Resources.Load(GameConstants.FTUE_THIRD_SHOT_SOUND) as AudioClip;
        if (rs != null && !isMuteSoundOn) {
            mZone.bonusAudioSource.volume = getMusicVolume();
            mZone.bonusAudioSource.clip = rs;
            mZone.bonusAudioSource.Play();
        } 
        StartCoroutine(unloadSoundSfx(mZone.bonusAudioSource, rs));
    }

    /// <summary>
    /// Updates the flag before notifying listeners, so each setVolume call already sees the new
    /// state.
    /// </summary>
    public void muteMusic(bool value)
    {
        isMuteMusicOn = value;
        foreach (AudioChangeListener audioListener in Singleton<AllListeners>.Instance.audioChangeListeners) {
            audioListener.setVolume();
        }

    }

    public void muteSound(bool value)
    {
        isMuteSoundOn = value;
        foreach (AudioChangeListener audioListener in Singleton<AllListeners>.Instance.audioChangeListeners) {
            audioListener.setVolume();
        }
    }

    public float getMusicVolume()
    {
        if (isMuteMusicOn) {
            return 0;
        } else {
            return defaultMusicVolume;
        }
    }

    /// <summary>
    /// Reports 0 while the loading screen's BG object is active, so any setVolume during loading
    /// silences every effect source.
    /// </summary>
    public float getSoundVolume()
    {
        if (UIManager.Instance.loadingManger.mZone.BG.gameObject.activeInHierarchy) {
            return 0;
        } else if (isMuteSoundOn) {
            return 0;
        } else {
            return defaultSoundVolume;
        }
    }

    public float getDribbleVolume()
    {
        if (isMuteSoundOn) {
            return 0;
        } else {
            return defaultDribbleVolume;
        }
    }

    /// <summary>
    /// Scales the default music volume, for example 0.375 gives 0.16875, and returns 0 when music
    /// is muted.
    /// </summary>
    public float getFractionMusicVolume(float fraction)
    {
        if (isMuteMusicOn) {
            return 0;
        } else {
            return defaultMusicVolume * fraction;
        }
    }

    public void playMainMenuMusic()
    {
        //	playing background music
        playBackgroundMusic(GameConstants.MAIN_BG_MUSIC);
        //stop ambient sounds
        stopAmbientSounds();
    }

    /// <summary>
    /// Both callees have empty bodies, so this call plays nothing.
    /// </summary>
    public void PlayAroundTheWorldAmbience()
    {
        playBirdAmbientSound();
        playCrowdAmbientSoud();
    }

    /// <summary>
    /// Swaps the references first, so once the fade starts bgMusicAudioSource holds the new track;
    /// at t = 0.5 with music unmuted the old source is at 0.3 and the new one at 0.15.
    /// </summary>
    IEnumerator crossfadeVolume()
    {
        //switching previous source
        AudioSource temp = mZone.bgMusicAudioSource;
        AudioSource temp2 = mZone.bgMusicAudioSource2;
        mZone.bgMusicAudioSource = temp2;
        mZone.bgMusicAudioSource2 = temp;

        float fadeTime = 1.5f;// This is a float that in very simple terms is the length of time to fade for.
        for (float t = 0.0f; t < fadeTime; t += Time.deltaTime) {
            temp.volume = Mathf.Lerp(getMusicVolume(), 0.0f, t / fadeTime); // volume = current volume
            temp2.volume = Mathf.Lerp(0.0f, getMusicVolume(), t / fadeTime); // volume = current volume
            yield return null;
        }
        temp.volume = 0f;
        temp2.volume = getMusicVolume();
    }

    #region LISTENER IMPLEMENTATION
    /// <summary>
    /// Registration lets muteMusic and muteSound reach this instance's setVolume and lets score
    /// events reach boostStarted and boostEnded.
    /// </summary>
    public void OnEnable()
    {
        AllListeners.Instance.Add<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
        AllListeners.Instance.Add<AudioChangeListener>(AllListeners.Instance.audioChangeListeners, this);
    }

    /// <summary>
    /// Removing both registrations keeps a disabled instance from receiving events that would touch
    /// its audio sources.
    /// </summary>
    public void OnDisable()
    {
        AllListeners.Instance.Remove<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
        AllListeners.Instance.Remove<AudioChangeListener>(AllListeners.Instance.audioChangeListeners, this);
    }

    public void showVFX(ShotType shotType, int score, bool isBankShot)
    {
    }

    public void incrementScore(int score, PlayerType pType)
    {
       

    }

    /// <summary>
    /// Only the local player's boost with isBoostOn true starts the fire loop; opponent boosts are
    /// silent.
    /// </summary>
    public void boostStarted(ScoreBoardInfo scoreInfo, float totalIntervals, PlayerType pType, bool isBoostOn, BackBoardBonusType bonusType)
    {
        if (pType == PlayerType.PLAYER) {
            if (isBoostOn) {
                playStreakFireSound();
            }
        }
    }

    public void shotMissed(PlayerType pType)
    {
       
    }

    /// <summary>
    /// Stops the fire loop for every player boost end, even when no fire sound is playing.
    /// </summary>
    public void boostEnded(PlayerType pType)
    {
        if (pType == PlayerType.PLAYER) {
            stopStreakFireSound();
        }
    }

    public void showDrawVfx()
    {
      
    }

    /// <summary>
    /// ambience2's volume is reset to 0 or 1 before PlayOneShot, which plays at the source's
    /// volume; bonusEarnedClip needs at least four entries for the indexed cases.
    /// </summary>
    public void bonusChange(BonusType bonusType, PlayerType playerType)
    {
        if (isMuteSoundOn) {
            mZone.ambience2AudioSource.volume = 0;
        } else {
            mZone.ambience2AudioSource.volume = 1;
        }
        switch (bonusType) {
            case BonusType.BACKBOARD_ON:
                // The backboard-on clip plays on the bonus source at whatever volume that source
                // last had, since only ambience2 is adjusted above.
                mZone.bonusAudioSource.PlayOneShot(mZone.bonusEarnedClip[0]);
                break;
            case BonusType.BACKBOARD_OFF:
                break;
            case BonusType.BACKBOARD_EARNED:
                if (playerType == PlayerType.PLAYER) {
                    mZone.ambience2AudioSource.PlayOneShot(mZone.bonusEarnedClip[1]);
                } else {
                    mZone.ambience2AudioSource.PlayOneShot(mZone.bonusEarnedClip[2]);
                }
                break;
            case BonusType.NET_ON:
                break;
            case BonusType.NET_OFF:
                break;
            case BonusType.NET_EARNED:
                mZone.ambience2AudioSource.PlayOneShot(mZone.bonusEarnedClip[3]);
                break;
            case BonusType.STREAK:
                    
                break;

        }
    }

    /// <summary>
    /// Re-applies the mute-aware volumes to the primary music source and the effect sources;
    /// bgMusicAudioSource2 and both ambienceBackground sources keep their current volumes.
    /// </summary>
    public void setVolume()
    {
        mZone.bgMusicAudioSource.volume = getMusicVolume();
        mZone.ambience1AudioSource.volume = getSoundVolume();
        mZone.ambience2AudioSource.volume = getSoundVolume();
        mZone.announcerAudioSource.volume = getSoundVolume();
        mZone.bonusAudioSource.volume = getSoundVolume();
        mZone.buttonClick.volume = getSoundVolume();
        mZone.transition.volume = getSoundVolume();
    }

    /// <summary>
    /// Writes 0.45 directly, without checking the music mute flag.
    /// </summary>
    public void setMusicVolume()
    {
        mZone.bgMusicAudioSource.volume = 0.45f;
    }

    #endregion

    /// <summary>
    /// Runs only when the clip, the source and the source's current clip are all non-null; it polls
    /// every 0.1 seconds, and a looping source keeps it waiting until stopped.
    /// </summary>
    IEnumerator unloadSoundSfx(AudioSource source, AudioClip clipDummy)
    {
        AudioClip clip = clipDummy;
        if (clip != null && source != null && source.clip != null) {
            float duration = source.clip.length;
            while (source != null && source.isPlaying) {
                yield return new WaitForSeconds(0.1f);
            }
            // Unloads the clip that was passed in, even if another clip has replaced it on the
            // source; a later Resources.Load brings the asset back.
            Resources.UnloadAsset(clip);
            yield return 0;
        }
    }

    /// <summary>
    /// Lets other components schedule an unload that runs on this MonoBehaviour, so it continues
    /// while this object stays active.
    /// </summary>
    public void coroutineCalledToUnLoadMusic(AudioSource source, AudioClip clip)
    {
        StartCoroutine(unloadSoundSfx(source, clip));
    }

}
