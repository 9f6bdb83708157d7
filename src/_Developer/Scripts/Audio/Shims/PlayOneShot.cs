/*
 * Plays the assigned clip through this object's AudioSource each time its Button is clicked. At
 * startup it also starts a coroutine that unloads the clip with Resources.UnloadAsset.
 */
using System.Collections;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.audio.util
{
    /// <summary>
    /// Both RequireComponent attributes make Unity add a Button and an AudioSource, so the
    /// GetComponent calls in Start find them.
    /// </summary>
    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(AudioSource))]
    public class PlayOneShot : BMonoBehaviour
    {
        public AudioClip clip;
        private AudioSource audioSource;

        private void Start()
        {
            audioSource = GetComponent<AudioSource>();
            GetComponent<Button>().onClick.AddListener(delegate
            {
                audioSource.PlayOneShot(clip);
            });
            StartCoroutine(unloadSoundSfx(audioSource, clip));
        }

        private IEnumerator unloadSoundSfx(AudioSource source, AudioClip clip)
        {
            var duration = clip.length;
            // The wait happens only if the source is already playing or looping when the coroutine
            // runs. Otherwise the clip is unloaded in the same frame the coroutine starts.
            if (source.isPlaying || source.loop)
            {
                yield return new WaitForSeconds(duration);
            }

            Resources.UnloadAsset(clip);
            yield return 0;
        }
    }
}
