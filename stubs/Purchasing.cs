// Stand-in for Unity IAP (UnityEngine.Purchasing). No store is reached and nothing is paid:
// every purchase fails as declined, unless a test's own call sets storePays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined }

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

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        /// <summary>
        /// The product type is dropped, while Unity IAP keeps it in the product's definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static bool storePays; // only a test's own call sets it

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            // Calls back before Initialize returns, while Unity IAP reports initialization later.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                Console.WriteLine("Store: purchase of " + product.definition.id);
                // The result is reported before InitiatePurchase returns, while Unity IAP reports
                // it once the store answers.
                if (storePays) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
