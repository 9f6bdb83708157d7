using UnityEngine;

namespace com.quavovel.util
{
	/*
	 The bounce sounds of a player's dribble, at the game's dribble volume.
	 */
	public class DribbleBallAudioController : BMonoBehaviour
	{
		public AudioSource audioSource;
		public AudioClip[] dribbleSounds = new AudioClip[0];

		private AudioSource getAudioSource()
		{
			if (audioSource == null)
			{
				audioSource = GetComponent<AudioSource>();
			}
			return audioSource;
		}

		public void setVolume()
		{
			getAudioSource().volume = GameAudioManager.Instance.getDribbleVolume();
		}

		public void muteDribbleSound()
		{
			getAudioSource().volume = 0f;
		}

		// Called by the animation event of each bounce.
		public void playRandomDribbleSound()
		{
			if (dribbleSounds == null || dribbleSounds.Length == 0)
			{
				return;
			}
			AudioSource source = getAudioSource();
			source.clip = dribbleSounds[Random.Range(0, dribbleSounds.Length)];
			source.Play();
		}
	}
}
