// Stands in for Unity's audio: AudioSource keeps its clip/volume/pitch/loop/mute state and knows whether it is playing
// (a non-looping clip ends after clip.length / pitch seconds of unscaled time; nothing is heard), and AudioClip.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		[SerializeField] float m_Length;
		public float length { get => m_Length; set => m_Length = value; }
		[SerializeField] int m_Samples;
		public int samples { get => m_Samples; set => m_Samples = value; }
		[SerializeField] int m_Channels = 1;
		public int channels { get => m_Channels; set => m_Channels = value; }
		[SerializeField] int m_Frequency = 44100;
		public int frequency { get => m_Frequency; set => m_Frequency = value; }
		/// <summary>
		/// The stream argument is ignored in this stub, unlike Unity, where it decides whether the
		/// clip's data is streamed.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_PlayOnAwake = true;
		float m_Volume = 1f, m_Pitch = 1f;
		bool m_Playing, m_Paused;
		double m_Start, m_PausedAt, m_DelayUntil;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public float pitch { get => m_Pitch; set => m_Pitch = Mathf.Clamp(value, -3f, 3f); }
		[SerializeField] bool m_Loop;
		public bool loop { get => m_Loop; set => m_Loop = value; }
		[SerializeField] bool m_Mute;
		public bool mute { get => m_Mute; set => m_Mute = value; }

		static double Now => Time.unscaledTime;
		double Length => m_Clip == null ? 0 : m_Clip.length / Math.Max(Math.Abs(m_Pitch), 0.0001f);
		double Elapsed => (m_Paused ? m_PausedAt : Now) - m_Start;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused || m_Clip == null) return false;
				if (Now < m_DelayUntil) return true;
				if (loop) return true;
				if (Elapsed >= Length) { m_Playing = false; return false; }
				return true;
			}
		}
		public float time
		{
			get { if (!m_Playing || m_Clip == null) return 0f; double e = Elapsed * Math.Abs(m_Pitch); return (float)(loop && m_Clip.length > 0 ? e % m_Clip.length : Math.Min(e, m_Clip.length)); }
			set { m_Start = (m_Paused ? m_PausedAt : Now) - value / Math.Max(Math.Abs(m_Pitch), 0.0001f); }
		}

		public void Play() { if (m_Clip == null) return; m_Playing = true; m_Paused = false; m_Start = Now; m_DelayUntil = 0; }
		/// <summary>
		/// Here the delay counts samples at the clip's own frequency, unlike Unity, which counts
		/// them at 44100 Hz whatever the clip: 44100 samples on a 22050 Hz clip wait 2 s here but 1
		/// s in Unity.
		/// </summary>
		public void Play(ulong delaySamples) { PlayDelayed(m_Clip != null && m_Clip.frequency > 0 ? (float)delaySamples / m_Clip.frequency : 0f); }
		public void PlayDelayed(float delay) { if (m_Clip == null) return; m_Playing = true; m_Paused = false; m_DelayUntil = Now + delay; m_Start = m_DelayUntil; }
		public void Stop() { m_Playing = false; m_Paused = false; }
		// One-shots mix over the source's clip and do not change isPlaying/clip; nothing is heard here.
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
		public AudioClip lastOneShot { get; private set; }

		void OnEnable() { if (m_PlayOnAwake && !m_Playing) Play(); }
		void OnDisable() { Stop(); }
	}

}
