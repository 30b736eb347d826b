// Stand-in for the platform's app store behind Unity IAP (Google Play on Android, the App Store on
// iPhone; no store elsewhere). A billing service: a purchase is declined unless a test sets
// paysPurchases; a paid purchase gets a unified receipt in the store's JSON layout and goes to
// ProcessPurchase. Test hooks (statics, cleared on Engine.Resetting; nothing else sets them):
// paysPurchases, failsInitialization, prices (product id -> localized price, 0 when unset).
// Remembered: pendingTransactions (left Pending) and confirmedTransactions (ConfirmPendingPurchase).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public class StandInStore : IStoreController, IExtensionProvider
    {
        public const string PACKAGE_NAME = "com.studio.example";

        public static bool paysPurchases;
        public static bool failsInitialization;
        public static readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal>();
        public static readonly List<string> pendingTransactions = new List<string>();
        public static readonly List<string> confirmedTransactions = new List<string>();

        static StandInStore()
        {
            Engine.Resetting += () =>
            {
                paysPurchases = false;
                failsInitialization = false;
                prices.Clear();
                pendingTransactions.Clear();
                confirmedTransactions.Clear();
            };
        }

        IStoreListener listener;

        public ProductCollection products { get; private set; }

        // The store of this platform, or null where there is none.
        internal static string StoreName()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return GooglePlay.Name;
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return AppleAppStore.Name;
            }
            return null;
        }

        internal static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (failsInitialization)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            StandInStore store = new StandInStore();
            store.listener = listener;
            store.products = new ProductCollection(builder.products.Select(d =>
            {
                decimal price;
                prices.TryGetValue(d.id, out price);
                return new Product(d, new ProductMetadata(price));
            }).ToArray());
            listener.OnInitialized(store, store);
        }

        public void InitiatePurchase(string productId)
        {
            InitiatePurchase(productId, null);
        }

        public void InitiatePurchase(string productId, string payload)
        {
            Product product = products.WithID(productId);
            if (!paysPurchases)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }

            string store = StoreName();
            product.transactionID = Guid.NewGuid().ToString("N");
            product.receipt = null;
            if (store == GooglePlay.Name)
            {
                product.receipt = GooglePlayReceipt(product);
            }
            else if (store == AppleAppStore.Name)
            {
                product.receipt = AppStoreReceipt(product);
            }

            PurchaseProcessingResult result = listener.ProcessPurchase(new PurchaseEventArgs(product));
            // A listener may confirm while still inside ProcessPurchase; that purchase is not pending.
            if (result == PurchaseProcessingResult.Pending && !confirmedTransactions.Contains(product.transactionID))
            {
                pendingTransactions.Add(product.transactionID);
            }
        }

        public void ConfirmPendingPurchase(Product product)
        {
            pendingTransactions.Remove(product.transactionID);
            confirmedTransactions.Add(product.transactionID);
        }

        // Payload: {"json": <the purchase as a JSON string>, "signature": <base64>}; the transaction
        // id is the purchase token. The signature is the stand-in's own (a hash of json), not Google's.
        static string GooglePlayReceipt(Product product)
        {
            string json = JsonConvert.SerializeObject(new
            {
                orderId = "GPA." + Guid.NewGuid().ToString("N").Substring(0, 20),
                packageName = PACKAGE_NAME,
                productId = product.definition.storeSpecificId,
                purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                purchaseState = 0,
                purchaseToken = product.transactionID
            });
            string signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(json)));
            string payload = JsonConvert.SerializeObject(new { json = json, signature = signature });
            return Receipt(GooglePlay.Name, product.transactionID, payload);
        }

        // Payload: the base64 receipt (here the purchase as JSON, base64-encoded).
        static string AppStoreReceipt(Product product)
        {
            string receiptJson = JsonConvert.SerializeObject(new
            {
                bundle_id = PACKAGE_NAME,
                product_id = product.definition.storeSpecificId,
                transaction_id = product.transactionID,
                purchase_date_ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            });
            return Receipt(AppleAppStore.Name, product.transactionID, Convert.ToBase64String(Encoding.UTF8.GetBytes(receiptJson)));
        }

        static string Receipt(string store, string transactionID, string payload)
        {
            return JsonConvert.SerializeObject(new { Store = store, TransactionID = transactionID, Payload = payload });
        }
    }
}
