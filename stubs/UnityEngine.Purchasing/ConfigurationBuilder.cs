// Stand-in for Unity IAP's configuration: the purchasing module, the builder that collects the
// products to register, product types, the per-store ids (IDs) and the store names.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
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
        public readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        // The store-specific id is the one IDs gives for the store of this platform, else the id.
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string store = StandInStore.StoreName();
            string storeSpecificId;
            if (store == null || !storeIDs.TryGet(store, out storeSpecificId))
            {
                storeSpecificId = id;
            }
            products.Add(new ProductDefinition(id, storeSpecificId, type));
            return this;
        }
    }

    // Store name -> the product's id in that store; filled with a collection initializer.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, string store)
        {
            byStore[store] = id;
        }

        public bool TryGet(string store, out string id)
        {
            return byStore.TryGetValue(store, out id);
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return byStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }
}
