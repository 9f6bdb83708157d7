/*
 * Public handlers for a popup: hide it, destroy it, and play or release its appear sound through
 * the object's own AudioSource.
 */
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    public class PopUpAnimationController : MonoBehaviour
    {
        public void disablePopup()
        {
            gameObject.SetActive(false);
        }

        public void destroyGameObject()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Does nothing when the object has no AudioSource, and the volume is all-or-nothing: any
        /// non-zero game sound volume gives 1, zero gives 0.
        /// </summary>
        public void PlayAudio()
        {
            if (GetComponent<AudioSource>() != null)
            {
                if (GameAudioManager.Instance.getSoundVolume() != 0)
                {
                    GetComponent<AudioSource>().volume = 1;
                }
                else
                {
                    GetComponent<AudioSource>().volume = 0;
                }
                // The clip is loaded from Resources on every call, so it is replaced each time the
                // sound plays.
                GetComponent<AudioSource>().clip = Resources.Load(GameConstants.POPUP_APPEAR_SOUND) as AudioClip;
                GetComponent<AudioSource>().Play();
            }
        }

        public void UnloadSound()
        {
            if (GetComponent<AudioSource>() != null)
            {
                // The source and its current clip go to GameAudioManager, which takes over
                // unloading them.
                GameAudioManager.Instance.coroutineCalledToUnLoadMusic(GetComponent<AudioSource>(), GetComponent<AudioSource>().clip);
            }
        }
    }
}
