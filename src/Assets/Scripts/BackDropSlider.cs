/*
 * Swaps the full-screen backdrop images behind the bottom-panel tabs. The component registers with
 * the shared listener registry in Awake and unregisters in OnDestroy, so each tab click reaches
 * onClickListener. That method first queues a coroutine that loads the shop and stash sprites from
 * an asset bundle when they are missing. It then shows the image for the chosen tab and hides
 * whichever of the stash or shop images was showing. All image and camera references come from the
 * sibling BackDropSliderZone, which mZone fetches once and caches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BackDropSlider : MonoBehaviour, com.quavovel.bball.ui.IBottomPanelClickListener, com.quavovel.bball.ui.IUIListener {

	BackDropSliderZone _mZone;
	public BackDropSliderZone mZone {
		get {
			if(_mZone == null) {
				_mZone = GetComponent<BackDropSliderZone>();
			}
			return _mZone;
		}
	}
														
	void Awake() {
		com.quavovel.util.Singleton<AllListeners>.Instance.Add<com.quavovel.bball.ui.IBottomPanelClickListener>(com.quavovel.util.Singleton<AllListeners>.Instance.bottomPanelClickListener, this);
	}

	void OnDestroy() {
		com.quavovel.util.Singleton<AllListeners>.Instance.Remove<com.quavovel.bball.ui.IBottomPanelClickListener>(com.quavovel.util.Singleton<AllListeners>.Instance.bottomPanelClickListener, this);
	}

	#region IBottomPanelClickListener implementation
	public void onClickListener (com.quavovel.bball.util.ToggleBottom btn) {
		// Started on every click; the coroutine itself returns without loading once the shop
		// sprite is set.
		StartCoroutine(loadBgImages());

		switch (btn) {
		case com.quavovel.bball.util.ToggleBottom.Home:
			mZone.backDropCamera.SetActive(false);
			// In the Shop and Stash cases the camera always ends up on; here it stays off unless
			// the FTUE stat is 0.
			if(com.quavovel.util.Singleton<com.quavovel.bball.api.DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FTUE == 0) {
				mZone.backDropCamera.SetActive(true);
			}
			// If neither the stash nor the shop image is active, the home image is left as it is.
			if(mZone.stashBgImage.IsActive()) {
				stashToHome();
			} else if(mZone.shopBgImage.IsActive()) {
				shopToHome();
			}
			break;
		case com.quavovel.bball.util.ToggleBottom.None:
			mZone.backDropCamera.SetActive(false);
			break;
		case com.quavovel.bball.util.ToggleBottom.Shop:
			mZone.backDropCamera.SetActive(false);
			mZone.backDropCamera.SetActive(true);
			mZone.shopBgImage.SetActive(true);
			mZone.homeBgImage.SetActive(false);
			if(mZone.stashBgImage.IsActive()) {
				stashToShop();
			} else {
				homeToShop();
			}
			break;
		case com.quavovel.bball.util.ToggleBottom.Stash:
			mZone.backDropCamera.SetActive(false);
			mZone.backDropCamera.SetActive(true);
			mZone.stashBgImage.SetActive(true);
			mZone.homeBgImage.SetActive(false);
			if(mZone.shopBgImage.IsActive()) {
				shopToStash();
			} else {
				homeToStash();
			}
			break;

		}
	}
	#endregion
	void homeToStash() {
	}

	void homeToShop() {
	}

	void shopToStash() {
		mZone.shopBgImage.SetActive(false);
	}

	void stashToShop() {
		mZone.stashBgImage.SetActive(false);
	}
		
	void stashToHome() {
		mZone.stashBgImage.SetActive(false);
		mZone.homeBgImage.SetActive(true);
	}

	void shopToHome() {
		mZone.shopBgImage.SetActive(false);
		mZone.homeBgImage.SetActive(true);
	}

	IEnumerator<WaitForEndOfFrame> loadBgImages() {
		// Only the shop sprite is tested, so the stash sprite is loaded along with it or not at
		// all; the one-frame wait sits between fetching the bundle and reading its assets.
		if(mZone.shopBgImage.sprite == null) {
			AssetBundle bundle = com.quavovel.util.Singleton<com.quavovel.bball.api.AssetBundleManager>.Instance.getAssetBundle(com.quavovel.util.Singleton<com.quavovel.bball.api.DashboardManager>.Instance.dashboardInfo.AssetBundleData.BgURL);
			yield return new WaitForEndOfFrame();
			mZone.shopBgImage.sprite = bundle.LoadAsset<Sprite>("ShopBackdrop");
			mZone.stashBgImage.sprite = bundle.LoadAsset<Sprite>("StashBackdrop");
		}
	}

	/// <summary>
	/// The home and loading images are kept opposite: true hides home and shows loading, false
	/// restores home.
	/// </summary>
	public void showThreePCLoadingBG(bool show){
		mZone.homeBgImage.SetActive(!show);
		mZone.threePCLoadingBgImage.SetActive(show);
	}
}
