using UnityEngine;

using com.quavovel.bball.play.manager;
using com.quavovel.util;

namespace com.quavovel.bball.manager {
	/*
	 * Knows whether the phone is online. The phone reports each change of its connection
	 * (NativeBridge.registerNetworkNotification) to onNetworkStatusChanged; while offline the
	 * "NO INTERNET CONNECTION!" toast is shown.
	 */
	public class NetworkInspector : Singleton<NetworkInspector> {

		public bool isInternetAvailable = true;
		bool noInternetToastShown = false;

		public override void onInstanceCreated() {
			isInternetAvailable = Application.internetReachability != NetworkReachability.NotReachable;
		}

		// "1": connected, "0": no connection
		public void onNetworkStatusChanged(string status) {
			// Any status other than "1", including null, counts as offline.
			bool available = status == "1";
			// Returns only when the state is unchanged and the toast already matches it (shown
			// exactly while offline); a repeated "0" with the toast hidden still shows it.
			if (available == isInternetAvailable && noInternetToastShown != available) {
				return;
			}
			isInternetAvailable = available;
			if (available) {
				hideNoInternetToast();
			} else {
				showNoInternetToast();
			}
		}

		public void showNoInternetToast() {
			if (noInternetToastShown) {
				return;
			}
			noInternetToastShown = true;
			BManager<GameManager>.Instance.showInternetToastWithText("NO INTERNET CONNECTION!");
		}

		public void hideNoInternetToast() {
			if (!noInternetToastShown) {
				return;
			}
			noInternetToastShown = false;
			BManager<GameManager>.Instance.playInternetToastAnim("ToastDown_Anim");
		}
	}
}
