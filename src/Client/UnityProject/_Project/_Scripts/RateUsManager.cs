/*
 * Runs the rate-us popup. While the popup is enabled it pauses the shop animation and hides the
 * cred-boost VFX, and it restores both when disabled. Enabling also logs a screen view under the
 * popup's type name. Both buttons share one close path: they toggle a flag, save it to
 * PlayerPrefs, play the closing animation, and after 0.25 s hide the black background and destroy
 * the popup.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.audio;
using com.quavovel.bball.play.play;
using com.quavovel.bball.VFX;
using com.quavovel.bball.api;

namespace com.quavovel.bball.manager {
    public class RateUsManager : MonoBehaviour {

    	public GameObject blackBg;
    	public GameObject Holder;
    	bool isRateUsAppear;

    	/// <summary>
    	/// Runs each time the popup is shown, paired with OnDisable, so the shop animation and
    	/// boost VFX are off only while the popup is visible.
    	/// </summary>
    	void OnEnable () {
            Singleton<UIManager>.Instance.deactiveShopAnimation(false);
            if(Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx != null)
            	Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx.SetActive(false);

            // GA event
            var screenName = PopupType.RateUsPopup.ToString();
            GoogleAnalyticsManager.Instance.LogScreen(screenName);
		}

		void OnDisable () {
            Singleton<UIManager>.Instance.deactiveShopAnimation(true);
            if(Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx != null)
            	Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx.SetActive(true);
   	    }

    	public void closeCurrentPopUp (){
            // A fresh instance starts with the flag false, so a single press stores 1.
            isRateUsAppear = !isRateUsAppear;
            // Stores 1 when the flag is true and 0 when it is false.
            PlayerPrefs.SetInt(PrefsConsts.RATEUS_APPEAR, !isRateUsAppear ? 0 : 1);
            Holder.transform.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
            // The 0.25 s delay lets the closing animation play before teardown. Invoke looks the
            // method up by name, so renaming it breaks this call silently.
            Invoke("destroyObjAfterSomeTime", .25f);
    	}
    	private void destroyObjAfterSomeTime () {
    		blackBg.SetActive(false);
    		Destroy(gameObject);
    	}
    	/// <summary>
    	/// Same close path as closeCurrentPopUp.
    	/// </summary>
    	public void RateUs () {
    		isRateUsAppear = !isRateUsAppear;
            PlayerPrefs.SetInt(PrefsConsts.RATEUS_APPEAR, !isRateUsAppear ? 0 : 1);
            Holder.transform.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
            Invoke("destroyObjAfterSomeTime", .25f);
    	}
    }
}
