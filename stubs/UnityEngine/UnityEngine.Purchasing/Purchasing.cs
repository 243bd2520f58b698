// Stands in for Unity IAP (UnityEngine.Purchasing). Billing answers unpaid: Initialize hands the
// listener a controller with the configured products, InitiatePurchase only records the request,
// and no purchase completes unless a test calls UnityPurchasing.CompletePurchase itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    /// <summary>
    /// Never raised here: initialisation always succeeds.
    /// </summary>
    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        Unknown
    }

    public enum PurchaseProcessingResult
    {
        Pending
    }

    public enum ProductType
    {
        Consumable
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Definitions = new List<ProductDefinition>();

        /// <summary>
        /// Ignores the modules it is given and returns a new, empty builder on each call, unlike
        /// Unity, whose builder is configured from those modules.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is dropped here, unlike Unity, whose ProductDefinition keeps it.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Definitions.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }

        /// <summary>
        /// The same as id: no store maps it to another.
        /// </summary>
        public string storeSpecificId
        {
            get { return id; }
        }
    }

    /// <summary>
    /// No store answered, so no price is known.
    /// </summary>
    public class ProductMetadata
    {
        public decimal localizedPrice
        {
            get { return 0m; }
        }

        public string localizedPriceString
        {
            get { return string.Empty; }
        }

        public string isoCurrencyCode
        {
            get { return string.Empty; }
        }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }

        /// <summary>
        /// Null until a test completes a purchase of this product.
        /// </summary>
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; private set; }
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
        static IStoreListener listener;
        static StoreController controller;

        public static void Initialize(IStoreListener storeListener, ConfigurationBuilder builder)
        {
            listener = storeListener;
            controller = new StoreController(builder.Definitions.Select(definition => new Product(definition)).ToArray());
            Debug.Log("Purchasing: initialised with " + controller.products.all.Length + " products; no purchase is ever paid here.");
            // The listener hears of success at once, inside Initialize, with one object as both
            // controller and extension provider; Unity reports later, once the store has answered,
            // and may call OnInitializeFailed instead.
            listener.OnInitialized(controller, controller);
        }

        /// <summary>
        /// For tests only: completes a purchase of productId with the given receipt, as a store
        /// would, by handing it to the listener's ProcessPurchase.
        /// </summary>
        public static PurchaseProcessingResult CompletePurchase(string productId, string receipt)
        {
            Product product = controller.products.all.First(entry => entry.definition.id == productId);
            product.receipt = receipt;
            return listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        class StoreController : IStoreController, IExtensionProvider
        {
            public StoreController(Product[] all)
            {
                products = new ProductCollection(all);
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                Debug.Log("Purchasing: purchase of " + productId + " requested; it stays unpaid.");
            }

            public void ConfirmPendingPurchase(Product product)
            {
                Debug.Log("Purchasing: purchase of " + product.definition.id + " confirmed.");
            }
        }
    }
}
