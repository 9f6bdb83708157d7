/*
 * Plays impact sounds for a shot ball through the audio sources of the ShotBallZone on the same
 * object. Backboard and rim share audiosource1, the ground uses audiosource2 and the net
 * audiosource3, so a new backboard or rim hit replaces a sound still playing on that shared
 * source. Collision impacts scale with the hit's impulse. Net touches pass only a Collider, which
 * carries no impulse, so they play at the plain sound volume.
 */
using UnityEngine;

namespace com.quavovel.bball.manager
{
    /*
     The sounds of a shot ball hitting the backboard, the rim, the ground and the net,
     at the game's sound volume; harder hits sound louder.
     */
    public class ShotBallAudioController : MonoBehaviour
    {
        // An impact with this impulse (or more) plays at full volume.
        private const float FULL_VOLUME_IMPULSE = 5f;

        public AudioClip shotMissSound;
        public AudioClip backboardImpactSound;
        public AudioClip rimImpactSound;
        public AudioClip groundImpactSound;
        public AudioClip netImpactSound;

        ShotBallZone _mZone;

        /// <summary>
        /// Looked up once on first use and then cached, so the ShotBallZone must sit on the same
        /// GameObject.
        /// </summary>
        public ShotBallZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<ShotBallZone>();
                }
                return _mZone;
            }
        }

        public void playBackboardImpact(Collision collision)
        {
            playImpact(mZone.audiosource1, backboardImpactSound, getImpactVolume(collision));
        }

        public void playRimImpact(Collision collision)
        {
            playImpact(mZone.audiosource1, rimImpactSound, getImpactVolume(collision));
        }

        public void playGroundImpact(Collision collision)
        {
            playImpact(mZone.audiosource2, groundImpactSound, getImpactVolume(collision));
        }

        public void playNetImpact(Collider other)
        {
            playImpact(mZone.audiosource3, netImpactSound, GameAudioManager.Instance.getSoundVolume());
        }

        private float getImpactVolume(Collision collision)
        {
            float strength = Mathf.Clamp01(collision.impulse.magnitude / FULL_VOLUME_IMPULSE);
            // Example: an impulse of 1 gives 0.2, which is raised to the 0.3 floor, so even a
            // light touch plays at 30% of the sound volume; an impulse of 10 clamps to 1, which is
            // full volume.
            return GameAudioManager.Instance.getSoundVolume() * Mathf.Max(strength, 0.3f);
        }

        private void playImpact(AudioSource audioSource, AudioClip clip, float volume)
        {
            // A missing source or clip plays nothing and does not stop what the source is already
            // playing.
            if (audioSource == null || clip == null)
            {
                return;
            }
            audioSource.clip = clip;
            audioSource.volume = volume;
            audioSource.Play();
        }
    }
}
