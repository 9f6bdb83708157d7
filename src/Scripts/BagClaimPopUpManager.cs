/*
 * Popup offering to claim a bag now or later. While it is enabled, the 3D touch check of
 * Touch3DManager is off. The later option sends MSG_CLAIM_LATER and closes. The claim option sends
 * MSG_CLAIM_REWARD with the current bag type, then after 0.3 seconds opens the stash tab and
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.play.manager;

namespace com.quavovel.bball.manager {
	public class BagClaimPopUpManager : MonoBehaviour {

		private DailyRewardManager dailyRewardManager;

		void Awake() {
		}

		void OnEnable() {
			Singleton<Touch3DManager>.Instance.check3DTouch = false;
		}

		void OnDisable() {
			Singleton<Touch3DManager>.Instance.check3DTouch = true;
		}

		public void onClickStayHere() {
			EventManager.SendMessageEvent(com.quavovel.bball.util.GameConstants.MSG_CLAIM_LATER, string.Empty);
			Destroy(gameObject);
		}

		public void claimBag() {
			EventManager.SendMessageEvent(com.quavovel.bball.util.GameConstants.MSG_CLAIM_REWARD, BManager<GameManager>.Instance.bagType);
			// Invoked by method name, so renaming enableStash would stop the stash from opening
			// and the popup from closing without any compile error.
			Invoke("enableStash", 0.3f);
		}

		void enableStash() {
			Singleton<UIManager>.Instance.gameUIManager.onStashClick();
			Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.stash.GetComponent<com.quavovel.bball.ui.TToggle>().isOn = true;
			Destroy(gameObject);
		}
	}
}
