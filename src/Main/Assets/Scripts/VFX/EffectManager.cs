/*
 * Spawns a burst of sprite objects that fly toward a target and then destroys the effect's parent
 * after timeToReachTarget. playEffect chooses a per-object delay step from the first flag set
 * among effect1, effect2 and effect3, then populateObjects creates objCount objects, one per
 * frame. Each object is placed at a random offset around this transform and handed to its
 * ImageMovementEffect, and only the first object carries firstHitCallBack.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine.UI;
using UnityEngine.Events;

namespace com.quavovel.bball.VFX
{  
    public class EffectManager : MonoBehaviour
    {        
        public GameObject myObj;
        public Transform target;
        public Sprite targetImg;
        public int objCount;                
        [Range(300, 600)]
        public int flowSpeed;
        public Vector2 finalScale;
        public float timeToReachTarget;
        public int radius;
        public float waitingTimeBeforePlay;
        public Vector2 scaleFrom;
        public Vector2 scaleTo;
        public UnityAction firstHitCallBack;

        float timeFactor;

        public bool effect1;
        public bool effect2;
        public bool effect3;

        /// <summary>
        /// Plays the cred transfer sound for CredBoost or ShopCred and the reward claim sound
        /// otherwise, then runs the same burst as the parameterless overload.
        /// </summary>
        public void playEffect(claimCredSFX credSfx)
        {
            if (credSfx == claimCredSFX.CredBoost || credSfx == claimCredSFX.ShopCred)
			{
				Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.CRED_TRANSFER_SOUND) as AudioClip);
            }
            else
            {
				Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.REWARD_CLAIM_SOUND) as AudioClip);
            }
            
            chooseEffctType();
            StartCoroutine("populateObjects");
            Destroy(transform.parent.gameObject, timeToReachTarget);
        }

        public void playEffect()
        {
            chooseEffctType();
            StartCoroutine("populateObjects");
            Destroy(gameObject.transform.parent.gameObject, timeToReachTarget);
        }

        /// <summary>
        /// The first true flag wins. If none is set, timeFactor keeps its previous value, which
        /// starts at 0.
        /// </summary>
        void chooseEffctType()
        {
            if (effect1)
            {
                timeFactor = 0;
            }
            else if (effect2)
            {
                timeFactor = 0.02f;
            }
            else if (effect3)
            {
                timeFactor = 0.1f;
            }
        }
       
        IEnumerator populateObjects()
        {            
            for (int i = 0; i < objCount; i++)
            {                             
                GameObject g = (GameObject)Instantiate(myObj);                
                if (targetImg != null)
                {                    
                    g.GetComponent<Image>().sprite = targetImg;
                }                
                g.transform.SetParent(transform);
                // Unity's integer Random.Range excludes the maximum, so offsets fall in [-radius,
                // radius).
                int bufferX = Random.Range(-radius, radius);
                int bufferY = Random.Range(-radius, radius);                
                g.transform.localPosition = new Vector2(bufferX, bufferY);
                g.transform.localScale = scaleFrom;                
                // The delay accumulates on the field itself. With effect2 and a zero start, the
                // object at index i waits 0.02 × (i + 1) seconds, and later calls continue from
                // the value already reached.
                waitingTimeBeforePlay = waitingTimeBeforePlay + timeFactor;
                ImageMovementEffect ime = g.GetComponent<ImageMovementEffect>();
                switch (i)
                {
                    // Only the first object triggers firstHitCallBack, so the callback fires once
                    // per burst.
                    case 0:
                        ime.setData(target.transform.localPosition, finalScale, scaleTo, timeToReachTarget, waitingTimeBeforePlay, flowSpeed, firstHitCallBack);
                        break;
                    default:
                        ime.setData(target.transform.localPosition, finalScale, scaleTo, timeToReachTarget, waitingTimeBeforePlay, flowSpeed, null);
                        break;
                }

                yield return new WaitForEndOfFrame();
            }
        }       
    }
}
