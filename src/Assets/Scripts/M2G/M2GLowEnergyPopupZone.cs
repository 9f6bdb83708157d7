/*
 * Drives a low-energy popup. setData hides M2GManager's VFX camera and fills the two price labels.
 * destroyMe shows the camera again, triggers the Holder's closing animation and destroys the popup
 * a quarter-second later.
 */
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;
namespace com.quavovel.bball.zone
{
    public class M2GLowEnergyPopupZone : MonoBehaviour
    {
        public Text rechargePrice;
        public Text unlimitedPlayPrice;
        public Button rechargeBtn;
        public Button unlimitedPlayBtn;
        public GameObject blackBg;
        public GameObject Holder;
        public void setData(string rechargePrice, string unlimitedPlayPrice)
        {
            Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive(false);
            this.rechargePrice.text = rechargePrice;
            this.unlimitedPlayPrice.text = unlimitedPlayPrice;
        }
        public void playSlideUPAnimation()
        {
            Singleton<M2GManager>.Instance.playSlideUPAnimation();
        }
        public void destroyMe()
        {
            Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive(true);
            Holder.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
            // Invoke finds the method by its name string, so it must match destroyObjAfterSomeTime
            // exactly; the 0.25 s delay lets the DisablePopupAnimation trigger play before the
            // object is removed.
            Invoke("destroyObjAfterSomeTime", 0.25f);
        }
        private void destroyObjAfterSomeTime()
        {
            blackBg.SetActive(false);
            Destroy(gameObject);
        }
        void Start()
        {
        }
    }
}
