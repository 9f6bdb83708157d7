/*
 * Unity IAP flow callbacks: purchase click, success with PurchaseEventArgs, failure with id and
 * localized price, and initialization with the IStoreController.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace com.quavovel.bball.listener
{
	public interface IInAppBilling
	{
		void onInAppPurchaseClick (string id);

		void onInAppPurchaseSuccessful (PurchaseEventArgs args);

		void onInAppPurchaseFailed (string id, string localizedPrice);

		void onInAppPurchaseInitialized (IStoreController controller);
	}
}
