// Stand-in for Unity IAP (UnityEngine.Purchasing), a store and billing service that can't run here,
// with only the members that InAppPurchase calls. It answers unpaid: no product has a receipt, and a
// purchase ends in the listener's OnPurchaseFailed. Only a test's own call to SetPaidByTest makes it
// pay; then a purchase gives the product a receipt and ends in ProcessPurchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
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

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule first)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class Product
    {
        internal Product(string id)
        {
            definition = new ProductDefinition { id = id };
        }

        public ProductDefinition definition { get; private set; }

        /// <summary>
        /// This stub always returns true; in Unity IAP, availableToPurchase reflects the store's
        /// own product data.
        /// </summary>
        public bool availableToPurchase { get { return true; } }

        public bool hasReceipt { get { return UnityPurchasing.receipts.Contains(definition.id); } }
    }

    public class ProductCollection
    {
        private readonly List<Product> all;

        internal ProductCollection(List<Product> all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.Find(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public static class UnityPurchasing
    {
        private static bool paid;
        internal static readonly HashSet<string> receipts = new HashSet<string>();

        // For a test's own call only: the store pays (true) or answers unpaid and forgets its receipts.
        public static void SetPaidByTest(bool pays)
        {
            paid = pays;
            if (!pays)
            {
                receipts.Clear();
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // This stub calls OnInitialized at once, inside Initialize, and never calls
            // OnInitializeFailed; Unity IAP reports initialization later, asynchronously, and can
            // report failure.
            listener.OnInitialized(new Store(listener, new ProductCollection(builder.products)), new Store(listener, null));
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                // In this stub, OnPurchaseFailed or ProcessPurchase runs inside InitiatePurchase;
                // in Unity IAP, the store's answer arrives later.
                if (!paid)
                {
                    Debug.Log("Store: " + product.definition.id + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                receipts.Add(product.definition.id);
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(IStoreExtension)this;
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                callback(paid);
            }
        }
    }
}
