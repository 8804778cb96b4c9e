// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service. It never gives anything
// away: a purchase is paid only when a test called StandardPurchasingModule.MarkPaid for it first,
// every other purchase is declined. Answers come next frame through EngineLoop.Post.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable, NonConsumable, Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete, Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled,
        PaymentDeclined, DuplicateTransaction, Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable, NoProductsAvailable, AppNotKnown
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }

        public ProductType type { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }

        public bool availableToPurchase { get; internal set; }

        public bool hasReceipt { get; internal set; }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }

        public Product WithID(string id)
        {
            return Array.Find(all, product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product i, PurchaseFailureReason p);

        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    /// <summary>
    /// The one store of the process: it keeps the payments tests allowed and the non-consumables owned.
    /// </summary>
    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

        private readonly Dictionary<string, int> _paid = new Dictionary<string, int>();

        internal readonly HashSet<string> owned = new HashSet<string>();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return _instance;
        }

        /// <summary>
        /// Stand-in control: lets one later purchase of the product be paid.
        /// </summary>
        public void MarkPaid(string productId)
        {
            int count;
            _paid.TryGetValue(productId, out count);
            _paid[productId] = count + 1;
        }

        internal bool TakePayment(string productId)
        {
            int count;
            if (!_paid.TryGetValue(productId, out count) || count == 0)
            {
                return false;
            }
            _paid[productId] = count - 1;
            return true;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly StandardPurchasingModule module;
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder(StandardPurchasingModule module)
        {
            this.module = module;
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder(module);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(definition => definition.id == id);
            definitions.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.definitions)
            {
                bool owned = builder.module.owned.Contains(definition.id);
                products.Add(new Product { definition = definition, availableToPurchase = true, hasReceipt = owned });
            }
            StoreController controller = new StoreController(builder.module, listener, products.ToArray());
            EngineLoop.Post(() =>
            {
                if (products.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                }
                else
                {
                    listener.OnInitialized(controller, controller);
                }
            });
        }
    }

    /// <summary>
    /// The controller, the extension provider and the Apple extensions in one.
    /// </summary>
    internal class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly StandardPurchasingModule _module;
        private readonly IStoreListener _listener;

        internal StoreController(StandardPurchasingModule module, IStoreListener listener, Product[] products)
        {
            _module = module;
            _listener = listener;
            this.products = new ProductCollection { all = products };
        }

        public ProductCollection products { get; private set; }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T ? (T)(object)this : default(T);
        }

        /// <summary>
        /// Takes a payment allowed by MarkPaid now; without one the purchase is declined next frame.
        /// </summary>
        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            bool paid = product != null && _module.TakePayment(productId);
            EngineLoop.Post(() =>
            {
                if (product == null)
                {
                    ProductDefinition unknown = new ProductDefinition { id = productId, type = ProductType.Consumable };
                    _listener.OnPurchaseFailed(new Product { definition = unknown }, PurchaseFailureReason.ProductUnavailable);
                }
                else if (!paid)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    if (product.definition.type == ProductType.NonConsumable)
                    {
                        _module.owned.Add(productId);
                        product.hasReceipt = true;
                    }
                    // The returned Pending or Complete is ignored here. Unity keeps a Pending
                    // purchase open and delivers it again until it is confirmed.
                    _listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
            });
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            EngineLoop.Post(() =>
            {
                foreach (Product product in products.all)
                {
                    if (product.definition.type == ProductType.NonConsumable && _module.owned.Contains(product.definition.id))
                    {
                        _listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    }
                }
                // The callback always gets true here, whereas Unity reports whether the restore
                // succeeded.
                callback?.Invoke(true);
            });
        }
    }
}
