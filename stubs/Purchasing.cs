// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service. It answers unpaid: the
// store initializes on a later frame with the products the builder added, available, with no
// receipt, and every purchase fails. Only a test's own call to StoreStandIn may approve sales
// or hand out receipts.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

    public sealed class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public sealed class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        /// <summary>
        /// The modules are ignored here, while Unity IAP configures its store from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // Every product gets the fixed price 0.99, "$0.99" and its id as title, where Unity
            // IAP takes metadata from the store.
            products.Add(new Product
            {
                definition = new ProductDefinition { id = id, storeSpecificId = id, type = type },
                metadata = new ProductMetadata { localizedPrice = 0.99m, localizedPriceString = "$0.99", localizedTitle = id },
                availableToPurchase = true,
                hasReceipt = StoreStandIn.receipts.Contains(id)
            });
            return this;
        }
    }

    public sealed class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;
    }

    public sealed class ProductMetadata
    {
        public decimal localizedPrice;
        public string localizedPriceString;
        public string localizedTitle;
    }

    public sealed class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
        public bool hasReceipt;
    }

    public sealed class ProductCollection
    {
        internal List<Product> all;
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public sealed class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreStandIn store = new StoreStandIn { listener = listener, products = new ProductCollection { all = builder.products } };
            // Initialization always succeeds here, half a second later, and OnInitializeFailed is
            // never called.
            Engine.Schedule(0.5f, () => listener.OnInitialized(store, store));
        }
    }

    // The store's side. Unpaid unless a test approves sales; receipts only from approved sales
    // or a test's own grant.
    public sealed class StoreStandIn : IStoreController, IExtensionProvider
    {
        internal static bool approving;
        internal static readonly HashSet<string> receipts = new HashSet<string>();
        internal IStoreListener listener;

        public ProductCollection products { get; internal set; }

        public static void ApproveSales(bool approve) { approving = approve; }
        public static void GrantReceipt(string productId) { receipts.Add(productId); }
        public static void Reset() { approving = false; receipts.Clear(); }

        public void InitiatePurchase(Product product)
        {
            Engine.Schedule(0f, () =>
            {
                if (!approving)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                receipts.Add(product.definition.id);
                product.hasReceipt = true;
                // The returned PurchaseProcessingResult is ignored here, so Pending has no effect,
                // unlike Unity IAP, which keeps a Pending purchase open until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            });
        }

        public T GetExtension<T>() where T : IStoreExtension { return default(T); }
    }
}
