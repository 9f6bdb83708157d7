using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
	// Plays every particle system of its effect from the start.
	public class ParticleEffectController : BMonoBehaviour
	{
		public void Play()
		{
			gameObject.SetActive(true);
			foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
			{
				particles.Stop();
				particles.Play();
			}
		}
	}
}
