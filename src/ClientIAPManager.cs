/*
 * A singleton that runs Unity IAP for gem packs. It registers each gem product from the
 * collection, starts purchases, and receives the store callbacks as an IStoreListener. InitStore
 * must run first, because storeController is only set in OnInitialized. ProcessPurchase parses the
 * receipt for Android or iOS, passes it to PlayFabClientManager for validation and returns
 * Pending. The purchase stays open until CompletePurchase confirms it. Results are published
 * through the four events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class ClientIAPManager : MonoBehaviour, IStoreListener
{

    public static ClientIAPManager instance;

    [ScriptableObjectSelector(typeof(GemProductCollection))]
    public GemProductCollection gemProducts;

    private IStoreController storeController;
    private IExtensionProvider extensionProvider;

    public bool IS_ENABLED = true;

    private InitializationFailureReason failureReason;
    public bool IsInitialized { get; private set; }

    /// <summary>
    /// This is the store's success callback; it keeps the controller and extensions before raising
    /// the event, so handlers can already query products.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        extensionProvider = extensions;
        IsInitialized = true;

        if (OnStoreInitializationSuccess != null)
        {
            OnStoreInitializationSuccess();
        }
    }

    public event Action OnStoreInitializationSuccess;
    public event Action<InitializationFailureReason> OnStoreInitializationFailed;
    public event Action<Product> OnClientPurchaseSuccess;
    public event Action<string, PurchaseFailureReason> OnPurchaseFailure;

    /// <summary>
    /// This is the store's failure callback; it records the reason and clears IsInitialized, so a
    /// later InitStore call tries again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        failureReason = error;
        NorsavoLogger.LogError("Failed to initialize the store, Error: " + error);
        IsInitialized = false;

        if (OnStoreInitializationFailed != null)
        {
            OnStoreInitializationFailed(error);
        }
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // Every failure is reported as GemPack, because InitStore registers only gem products.
        AnalyticsManager.instance.ReportPurchaseFailed(product.definition.id, ProductCategory.GemPack);

        if (OnPurchaseFailure != null)
        {
            OnPurchaseFailure(product.definition.id, reason);
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // PROCESSING_PURCHASE is reported first, and BEING_VALIDATED only once the product and
        // receipt checks pass.
        AnalyticsManager.instance.ReportIAPPurchaseSuccess(e.purchasedProduct.definition.id, IAPPurchaseEvent.PROCESSING_PURCHASE);

        // In Host build mode no receipt is checked. The purchase completes at once, and a
        // coroutine sends the gem claim request after 3 seconds.
        if (GameConstants.BUILD_MODE == BuildMode.Host)
        {
            StartCoroutine(SimulatePurchaseFlowForEditor());
            return PurchaseProcessingResult.Complete;
        }

        // Returning Complete for a missing product or receipt tells Unity IAP the transaction is
        // finished, so it is not offered again and nothing is granted here.
        if (e.purchasedProduct == null)
        {
            NorsavoLogger.LogError("No product received on successful purchase");
            return PurchaseProcessingResult.Complete;
        }

        if (string.IsNullOrEmpty(e.purchasedProduct.receipt))
        {
            NorsavoLogger.LogError("Had no receipt after succesfful purchase");
            return PurchaseProcessingResult.Complete;
        }

        AnalyticsManager.instance.ReportIAPPurchaseSuccess(e.purchasedProduct.definition.id, IAPPurchaseEvent.BEING_VALIDATED);

        ShowPurchasingStatus();

        if (Application.platform == RuntimePlatform.Android)
        {
            GooglePurchase googlePurchase = GooglePurchase.FromJson(e.purchasedProduct.receipt);

            // The USD price comes from the gem collection, and that lookup throws for an id that
            // is not in it.
            PlayFabClientManager.Instance.ValidateGoogleReceipt(e, googlePurchase, e.purchasedProduct, GetUSDPriceFromProjectData(e.purchasedProduct.definition.id));

            // Subscribers are told of success as soon as validation is requested, not when it
            // finishes.
            if (OnClientPurchaseSuccess != null)
            {
                OnClientPurchaseSuccess(e.purchasedProduct);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ApplePurchase applePurchase = ApplePurchase.FromJson(e.purchasedProduct.receipt);

            PlayFabClientManager.Instance.ValidateAppleReceipt(e, applePurchase, e.purchasedProduct, GetUSDPriceFromProjectData(e.purchasedProduct.definition.id));

            if (OnClientPurchaseSuccess != null)
            {
                OnClientPurchaseSuccess(e.purchasedProduct);
            }
        }
        else
        {
            NorsavoLogger.LogError("None supported IAP platform");
            HidePurchasingStatus();
            return PurchaseProcessingResult.Complete;
        }

        // Pending keeps the transaction open until CompletePurchase confirms it. Until then, Unity
        // IAP can offer it to ProcessPurchase again on a later launch.
        return PurchaseProcessingResult.Pending;
    }

    IEnumerator SimulatePurchaseFlowForEditor()
    {
        yield return new WaitForSeconds(3f);
        MetaGameClient.Instance.SendClaimGemsRequest();
    }

    void Awake()
    {
        // The first instance is kept. Any later one destroys its whole GameObject immediately, and
        // the survivor persists across scene loads.
        if (instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void InitStore()
    {
        // This guard skips setup once OnInitialized has run. After a failure IsInitialized is
        // false, so calling again retries.
        if (!IsInitialized)
        {
            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (GemProductData gpd in gemProducts.products)
            {
                // Each gem product is consumable and maps its shared productId to its Google Play
                // id and its App Store id.
                builder.AddProduct(gpd.productId, ProductType.Consumable, new IDs(){
                    { gpd.googlePlayStoreId, GooglePlay.Name },
                    { gpd.iOSAppStoreId, AppleAppStore.Name }});
            }


            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }
    }

    /// <summary>
    /// Runs a linear search of the gem collection and returns the configured realMoneyCost, not the
    /// store's localized price.
    /// </summary>
    public float GetUSDPriceFromProjectData(string productId)
    {
        foreach (GemProductData productData in gemProducts.products)
        {
            if(productData.productId == productId)
            {
                return productData.realMoneyCost;
            }
        }

        throw new ArgumentException(productId + " did not exist");
    }

    public Product[] GetProductsMetaData()
    {
        return this.storeController.products.all;
    }

    public Product GetProductById(string productId)
    {
        return this.storeController.products.WithID(productId);
    }

    /// <summary>
    /// The analytics call runs first, and its price lookup throws for ids outside the gem
    /// collection before any purchase is started.
    /// </summary>
    public void Purchase(string productId, string payload = null)
    {
        AnalyticsManager.instance.ReportPurchaseInitiated(productId, ProductCategory.GemPack, GetUSDPriceFromProjectData(productId));

        Product product = GetProductById(productId);

        FacebookUtility.instance.LogInitiateCheckout((float)product.metadata.localizedPrice);

        // MetaGameClient's focus state is set to BackFromPurchase before the store UI opens.
        MetaGameClient.Instance.focusChangeState = MetaGameClient.FocusChangeState.BackFromPurchase;

        // A null or empty payload uses the overload without a developer payload.
        if (string.IsNullOrEmpty(payload))
        {
            storeController.InitiatePurchase(productId);
        }
        else
        {
            storeController.InitiatePurchase(productId, payload);
        }
    }

    public void ShowPurchasingStatus()
    {
        ActivityIndicatorCanvasController.instance.Show();
    }

    public void HidePurchasingStatus()
    {
        ActivityIndicatorCanvasController.instance.Hide();
    }

    /// <summary>
    /// Confirms a purchase that ProcessPurchase left Pending; until this runs, the store keeps it
    /// open.
    /// </summary>
    public void CompletePurchase(Product product)
    {
        storeController.ConfirmPendingPurchase(product);
    }
}
