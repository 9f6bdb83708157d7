/*
 * Handles the buttons of a network-check popup: opening a store page chosen by bundle identifier,
 * quitting when the sibling CheckNetworkZone allows it, and closing the popup through its Animator
 * trigger.
 */
using UnityEngine;

using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.util;

namespace com.quavovel.bball.manager {
	public class CheckNetworkManager : BManager {

		CheckNetworkZone _mZone = null;

		/// <summary>
		/// Looks up the CheckNetworkZone on first use and caches it.
		/// </summary>
		public CheckNetworkZone mZone { get {

			if ( _mZone == null ) { _mZone = GetComponent<CheckNetworkZone>(); }
			return _mZone;

		} }

        public void onUpdateClicked()
		{
		    // Only three bundle identifiers have a URL; in any other build the click does nothing.
		    switch (Application.bundleIdentifier)
            {
                case "com.quavovel.captivate":
                    Application.OpenURL(ItemsDataManager.Instance.gameUrlClass.GetUrl(gameUrlsType.rateUsCaptivate));
                    break;
                case "com.quavovel.uscollegebb":
                    Application.OpenURL(ItemsDataManager.Instance.gameUrlClass.GetUrl(gameUrlsType.rateUsCollegeUS));
                    break;
                case "com.quavovel.collegebb":
                    Application.OpenURL(ItemsDataManager.Instance.gameUrlClass.GetUrl(gameUrlsType.rateUsCollegeBb));
                    break;
            }

        }

		public void onRetryClicked() 
		{ if ( mZone.quitOnClick ) { Application.Quit();  } }

		/// <summary>
		/// The settings manager's Facebook handler runs before the popup's close animation is
		/// triggered.
		/// </summary>
		public void onFBClicked() { 
            Singleton<UIManager>.Instance.settingsManager.fbButtonPressed();
            transform.GetComponent<Animator>().SetTrigger("DestroyPopupAnimation");
        }
		public void onCrossClicked() { transform.GetComponent<Animator>().SetTrigger("DestroyPopupAnimation"); }
	}
}
