/*
 * startEngine gathers the product ids from the shop's cred and diamond categories, the promotions
 * and the M2G ticket. It registers each id once as a consumable and starts Unity IAP. The store
 * answers through the IStoreListener callbacks, which keep the controller and pass each outcome to
 * every IInAppBilling listener in AllListeners. Buy works only after OnInitialized has set the
 * controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using com.quavovel.bball.data;
using com.quavovel.bball.listener;
using com.quavovel.bball.util;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    /*
     * The store (Unity IAP): initialises it with the game's products (cred and diamond packs,
     * promotion packs, the M2G unlimited day) and buys them, reporting to the IInAppBilling listeners.
     */
    public class InAppBillingManager : Singleton<InAppBillingManager>, IStoreListener
    {
        /// <summary>
        /// Stays null until OnInitialized runs; Buy treats null as "no product".
        /// </summary>
        IStoreController storeController;
        /// <summary>
        /// Blocks a second Initialize while one is pending. Either callback clears it, so
        /// startEngine can be called again after a failure.
        /// </summary>
        bool initializing = false;

        public void startEngine()
        {
            if (storeController != null || initializing)
            {
                return;
            }
            initializing = true;

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (string productId in getProductIds())
            {
                builder.AddProduct(productId, ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void Buy(string productId)
        {
            // The click is reported before availability is checked, so on failure listeners hear
            // the click and then the failure.
            Singleton<AllListeners>.Instance.InAppBillingListeners.ForEach(x => x.onInAppPurchaseClick(productId));

            // Before initialisation, or for an id the store does not know or cannot sell, the
            // failure is reported with an empty price string.
            Product product = storeController != null ? storeController.products.WithID(productId) : null;
            if (product == null || !product.availableToPurchase)
            {
                Debug.LogError("InApp: product not available: " + productId);
                Singleton<AllListeners>.Instance.InAppBillingListeners.ForEach(x => x.onInAppPurchaseFailed(productId, string.Empty));
                return;
            }
            storeController.InitiatePurchase(product);
        }

        List<string> getProductIds()
        {
            List<string> ids = new List<string>();
            UIManager uiManager = Singleton<UIManager>.Instance;

            ShopItemType[] currencyPacks = { ShopItemType.CREDS, ShopItemType.DIAMONDS };
            foreach (ShopItemType type in currencyPacks)
            {
                // For each currency category, the shop data gives the item count, then each item
                // by index, and each item's Product_ID is taken.
                int count = uiManager.getShopData<int>(shopDataRetType.shopCategoryItemCount, type);
                for (int i = 0; i < count; i++)
                {
                    addId(ids, uiManager.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, type, i).Product_ID);
                }
            }

            foreach (Promotions promotion in Singleton<ItemsDataManager>.Instance.getPromotionsData())
            {
                addId(ids, promotion.PromoProductId);
            }

            // The unlimited M2G ticket is added as a product alongside the packs.
            addId(ids, Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GTicketInfo>(m2GDataRetType.ticketInfo).UnlimitedTicketID);
            return ids;
        }

        void addId(List<string> ids, string id)
        {
            // Skips null or empty ids and duplicates, so a promotion reusing a diamond pack's id
            // is registered only once.
            if (!string.IsNullOrEmpty(id) && !ids.Contains(id))
            {
                ids.Add(id);
            }
        }

        #region IStoreListener

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            initializing = false;
            storeController = controller;
            StartCoroutine(reportInitialized());
        }

        // On the next frame, so that the listeners the other engines register during the same start are told too.
        IEnumerator reportInitialized()
        {
            yield return null;
            Singleton<AllListeners>.Instance.InAppBillingListeners.ForEach(x => x.onInAppPurchaseInitialized(storeController));
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            initializing = false;
            Debug.LogError("InApp: store initialisation failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Singleton<AllListeners>.Instance.InAppBillingListeners.ForEach(x => x.onInAppPurchaseSuccessful(args));
            // Complete tells Unity IAP the purchase is finished, so it is not delivered again;
            // listeners must grant the rewards inside onInAppPurchaseSuccessful.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.LogError("InApp: purchase of " + product.definition.id + " failed: " + failureReason);
            // Unlike the failure reported from Buy, this one carries the product's localized price
            // string.
            Singleton<AllListeners>.Instance.InAppBillingListeners.ForEach(x => x.onInAppPurchaseFailed(product.definition.id, product.metadata.localizedPriceString));
        }

        #endregion
    }
}
