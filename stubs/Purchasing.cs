// Stand-in for the Unity store (UnityEngine.Purchasing), the billing service the game sells coin
// packs through. It hands the listener every added product with the price string of its catalogue
// and declines every purchase, unless a test's own call to StoreStandIn.LetPay lets it pay; then
// the listener's ProcessPurchase runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

    public enum InitializationFailureReason { NoProductsAvailable }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StoreStandIn(listener, builder.products.Select(d => new Product
            {
                definition = d,
                metadata = new ProductMetadata { localizedPriceString = StoreStandIn.prices.TryGetValue(d.id, out string price) ? price : string.Empty }
            }).ToArray());
            if (store.products.all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else listener.OnInitialized(store, store);
        }
    }

    public class StoreStandIn : IStoreController, IExtensionProvider
    {
        /// <summary>The store's catalogue: product id to its price string.</summary>
        public static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
        private static bool pays;
        private readonly IStoreListener listener;

        public ProductCollection products { get; }

        internal StoreStandIn(IStoreListener listener, Product[] all)
        {
            this.listener = listener;
            products = new ProductCollection { all = all };
        }

        /// <summary>For a test's own call only: whether the store takes the next payments.</summary>
        public static void LetPay(bool value) => pays = value;

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            Debug.Log("store: purchase of " + productId + (pays && product != null ? " paid" : " declined"));
            if (product == null) listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
            else if (!pays) listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            else listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
    }
}
