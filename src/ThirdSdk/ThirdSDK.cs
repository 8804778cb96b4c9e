/*
 * Wraps Unity IAP as a singleton IStoreListener. InitUnityPurchase registers product ids by type
 * and starts initialization, and OnInitialized stores the controller and the extension provider.
 * Only after that do DoIapPurchase and Restore act. Purchase outcomes come back through
 * ProcessPurchase and OnPurchaseFailed, which report them on ThirdEvent with the product id. Game
 * code listens through AddListener and never holds the store objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace ThirdSdk
{
    /// <summary>
    /// The store through Unity IAP: a paid purchase sends TET_IAP_PURCHASE with the product id, a
    /// failed one TET_IAP_PURCHASE_FAILED.
    /// </summary>
    public class ThirdSDK : IStoreListener
    {
        private static readonly ThirdSDK _inst = new ThirdSDK();

        /// <summary>
        /// Both fields stay null until OnInitialized runs, and they remain null if initialization
        /// fails.
        /// </summary>
        private IStoreController _storeController;
        private IExtensionProvider _extensions;

        public static ThirdSDK inst
        {
            get { return _inst; }
        }

        public void AddListener(THIRD_EVENT_TYPE type, Action<object> listener)
        {
            ThirdEvent.inst.AddListener(type, listener);
        }

        /// <summary>
        /// Hands the products to the store; the third list holds subscriptions.
        /// </summary>
        public void InitUnityPurchase(List<string> lstConsumable, List<string> lstNonConsumable, List<string> lstSubscription)
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            AddProducts(builder, lstConsumable, ProductType.Consumable);
            AddProducts(builder, lstNonConsumable, ProductType.NonConsumable);
            AddProducts(builder, lstSubscription, ProductType.Subscription);
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// A null list is skipped, so a caller may pass null for a product type it does not sell.
        /// </summary>
        private static void AddProducts(ConfigurationBuilder builder, List<string> lstProductId, ProductType type)
        {
            if (lstProductId == null)
            {
                return;
            }
            foreach (string productId in lstProductId)
            {
                builder.AddProduct(productId, type);
            }
        }

        public void DoIapPurchase(string productId)
        {
            // Before the store is initialized, a purchase request becomes a failure event, so
            // listeners waiting on that id still get an answer.
            if (_storeController == null)
            {
                Debug.LogError("iap not initialized, purchase " + productId);
                ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_IAP_PURCHASE_FAILED, productId);
                return;
            }
            _storeController.InitiatePurchase(productId);
        }

        /// <summary>
        /// Asks the store to give back the non-consumables bought before.
        /// </summary>
        public void Restore()
        {
            if (_extensions == null)
            {
                return;
            }
            // Uses the Apple extension's RestoreTransactions. Restored purchases come back through
            // ProcessPurchase as TET_IAP_PURCHASE events; this callback only logs whether the
            // restore succeeded.
            _extensions.GetExtension<IAppleExtensions>().RestoreTransactions((bool result) =>
            {
                Debug.Log("iap restore finished: " + result);
            });
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _storeController = controller;
            _extensions = extensions;
        }

        /// <summary>
        /// A failed initialization only logs. The controller stays null, so every later purchase
        /// request sends a failure event.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("iap init failed: " + error);
        }

        /// <summary>
        /// Returning Complete tells Unity IAP the purchase is finished, and no pending state is
        /// kept here. Granting the product is left to the TET_IAP_PURCHASE listeners.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_IAP_PURCHASE, e.purchasedProduct.definition.id);
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Reports the same id as the success path, so a listener can match either outcome to its
        /// request.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("iap purchase failed: " + product.definition.id + " " + reason);
            ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_IAP_PURCHASE_FAILED, product.definition.id);
        }
    }
}
