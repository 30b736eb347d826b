/*
 * Drives ClientIAPManager's gem purchases end to end: BuildClient sets up the services the manager
 * runs among as scene objects, then each test initializes the store, calls Purchase and inspects
 * what got recorded, from analytics and Facebook events to PlayFab validation requests, ClaimGems
 * messages on the meta-game connection and StandInStore's transaction lists. StandInStore's flags
 * and PlayFabClientAPI.acceptsReceipts decide how the store and validation answer. Host mode
 * claims paid gems after a delay, while Client mode on a phone validates the receipt through
 * PlayFab first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using GameAnalyticsSDK;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Issue 10: buying gems through ClientIAPManager, the store and PlayFab's receipt validation
/// (billing stand-ins that answer unpaid and refuse unless the test's own call says otherwise).
/// </summary>
public class PurchaseTests : GameTest
{
    ClientIAPManager iap;
    NetworkConnection metaGameConnection;
    ActivityIndicatorCanvasController indicator;

    // The client's scene-surviving services, as the first scene holds them, with the gem products
    // shipped in Data/; each product gets store ids of its own ("gp."/"ios." + its id).
    void BuildClient()
    {
        // Read from the test binaries' folder, not the current directory, because GameTest moved
        // the current directory to an empty temporary one.
        GemProductCollection gems = JsonUtility.FromJson<GemProductCollection>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "GemProductCollection.json")));
        foreach (GemProductData gem in gems.products)
        {
            // For example gems_500 gets gp.gems_500 and ios.gems_500; the store-id assertions
            // below depend on these prefixes.
            gem.googlePlayStoreId = "gp." + gem.productId;
            gem.iOSAppStoreId = "ios." + gem.productId;
        }

        SceneObject<AnalyticsManager>();
        SceneObject<FacebookUtility>();
        SceneObject<MetaGameClient>();
        SceneObject<PlayFabClientManager>();
        indicator = SceneObject<ActivityIndicatorCanvasController>();
        metaGameConnection = new NetworkConnection();
        // ClientNetworkConnectionManager gets the test's own NetworkConnection before Awake, so
        // ClaimGems messages land in its sentMessages list, which Claims counts.
        SceneObject<ClientNetworkConnectionManager>(c => c.metaGameConnection = metaGameConnection);
        iap = SceneObject<ClientIAPManager>(c => c.gemProducts = gems);
    }

    int Claims()
    {
        return metaGameConnection.sentMessages.Count(m => m.Key == (short)NetworkMessageType.ClaimGems);
    }

    static bool Reported(string eventId)
    {
        return GameAnalytics.designEvents.Any(e => e.Key == eventId);
    }

    [Fact]
    public void InitStoreRegistersEveryGemProductAsConsumableOnce()
    {
        // On Android the registered store-specific ids are expected to be the gp. ones.
        Application.platform = RuntimePlatform.Android;
        BuildClient();
        int successes = 0;
        iap.OnStoreInitializationSuccess += () => successes++;

        // The second call must neither register the products again nor raise the success event a
        // second time.
        iap.InitStore();
        iap.InitStore();

        Assert.True(iap.IsInitialized);
        Assert.Equal(1, successes);
        Product[] products = iap.GetProductsMetaData();
        Assert.Equal(iap.gemProducts.products.Select(p => p.productId), products.Select(p => p.definition.id));
        Assert.All(products, p => Assert.Equal(ProductType.Consumable, p.definition.type));
        Assert.All(products, p => Assert.Equal("gp." + p.definition.id, p.definition.storeSpecificId));
    }

    [Fact]
    public void FailedInitStoreRaisesTheFailureAndALaterInitStoreTriesAgain()
    {
        BuildClient();
        List<InitializationFailureReason> failures = new List<InitializationFailureReason>();
        iap.OnStoreInitializationFailed += failures.Add;
        StandInStore.failsInitialization = true;

        iap.InitStore();

        // A failed start is reported once with PurchasingUnavailable and is not remembered: once
        // the store stops failing, the next InitStore succeeds.
        Assert.False(iap.IsInitialized);
        Assert.Equal(new[] { InitializationFailureReason.PurchasingUnavailable }, failures);

        StandInStore.failsInitialization = false;
        iap.InitStore();
        Assert.True(iap.IsInitialized);
    }

    [Fact]
    public void UnpaidPurchaseIsReportedAndRaisesThePurchaseFailure()
    {
        BuildClient();
        // The store's price differs from 4.99 so the events can be told apart: analytics is
        // expected to log 4.99, Facebook's InitiatedCheckout the store price of 4.49.
        StandInStore.prices["gems_500"] = 4.49m;
        iap.InitStore();
        List<string> failures = new List<string>();
        iap.OnPurchaseFailure += (id, reason) => failures.Add(id + ":" + reason);

        iap.Purchase("gems_500");

        Assert.Contains(new KeyValuePair<string, float?>("Purchase:Initiated:GemPack:gems_500", 4.99f), GameAnalytics.designEvents);
        Assert.Equal(new[] { new KeyValuePair<string, float?>(AppEventName.InitiatedCheckout, 4.49f) }, FB.appEvents);
        Assert.Equal(MetaGameClient.FocusChangeState.BackFromPurchase, MetaGameClient.Instance.focusChangeState);
        Assert.True(Reported("Purchase:Failed:GemPack:gems_500"));
        Assert.Equal(new[] { "gems_500:" + PurchaseFailureReason.PaymentDeclined }, failures);
        // Four seconds is past the three-second claim delay of a paid purchase, and still nothing
        // is claimed or sent to PlayFab.
        Run(4f);
        Assert.Equal(0, Claims());
        Assert.Empty(PlayFabClientAPI.requests);
    }

    [Fact]
    public void PurchaseOfAnUnknownProductThrowsBeforeAskingTheStore()
    {
        BuildClient();
        StandInStore.paysPurchases = true;
        iap.InitStore();

        // The throw comes before any Facebook event or focus change, which shows the store was
        // never asked.
        Assert.Throws<ArgumentException>(() => iap.Purchase("gems_unknown"));

        Assert.Empty(FB.appEvents);
        Assert.Equal(MetaGameClient.FocusChangeState.None, MetaGameClient.Instance.focusChangeState);
    }

    [Fact]
    public void PaidPurchaseInHostModeClaimsTheGemsThreeSecondsLater()
    {
        // BUILD_MODE stays Host from GameTest's constructor, so no receipt goes to PlayFab.
        BuildClient();
        StandInStore.paysPurchases = true;
        iap.InitStore();

        iap.Purchase("gems_80");

        Assert.True(Reported("IAP:PROCESSING_PURCHASE:gems_80"));
        // Nothing is left pending: the purchase completes at once and only the claim waits.
        Assert.Empty(StandInStore.pendingTransactions);
        // The claim falls between 2.9 and 3.1 seconds after the purchase: none after the first
        // run, one after 0.2 more.
        Run(2.9f);
        Assert.Equal(0, Claims());
        Run(0.2f);
        Assert.Equal(1, Claims());
        Assert.Empty(PlayFabClientAPI.requests);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, true)]
    [InlineData(RuntimePlatform.IPhonePlayer, false)]
    public void PaidPurchaseOnAPhoneIsValidatedThroughPlayFab(RuntimePlatform platform, bool accepted)
    {
        GameConstants.BUILD_MODE = BuildMode.Client;
        Application.platform = platform;
        BuildClient();
        StandInStore.paysPurchases = true;
        PlayFabClientAPI.acceptsReceipts = accepted;
        iap.InitStore();
        List<Product> sent = new List<Product>();
        iap.OnClientPurchaseSuccess += sent.Add;

        iap.Purchase("gems_500");

        // The same Product the manager holds is expected to reach OnClientPurchaseSuccess.
        Product product = iap.GetProductById("gems_500");
        Assert.Equal(new[] { product }, sent);
        Assert.True(Reported("IAP:BEING_VALIDATED:gems_500"));
        PlayFabRequestCommon request = Assert.Single(PlayFabClientAPI.requests);
        if (platform == RuntimePlatform.Android)
        {
            ValidateGooglePlayPurchaseRequest google = Assert.IsType<ValidateGooglePlayPurchaseRequest>(request);
            // On Android the receipt's purchase token must equal the transaction id and its
            // product id is the gp. store id; the request carries the payload's json and signature
            // unchanged.
            PayloadData payload = GooglePurchase.FromJson(product.receipt).PayloadData;
            Assert.Equal(product.transactionID, payload.JsonData.purchaseToken);
            Assert.Equal("gp.gems_500", payload.JsonData.productId);
            Assert.Equal(payload.json, google.ReceiptJson);
            Assert.Equal(payload.signature, google.Signature);
            Assert.Equal("USD", google.CurrencyCode);
            Assert.Equal(499, google.PurchasePrice);
        }
        else
        {
            ValidateIOSReceiptRequest apple = Assert.IsType<ValidateIOSReceiptRequest>(request);
            Assert.Equal(ApplePurchase.FromJson(product.receipt).Payload, apple.ReceiptData);
            Assert.False(string.IsNullOrEmpty(apple.ReceiptData));
            Assert.Equal("USD", apple.CurrencyCode);
            Assert.Equal(499, apple.PurchasePrice);
        }

        Assert.False(indicator.gameObject.activeSelf);
        Run(4f);
        // An accepted receipt claims the gems and confirms the transaction with the store; a
        // refused one claims nothing and leaves the transaction pending.
        if (accepted)
        {
            Assert.Equal(1, Claims());
            Assert.Equal(new[] { product.transactionID }, StandInStore.confirmedTransactions);
            Assert.Empty(StandInStore.pendingTransactions);
        }
        else
        {
            Assert.Equal(0, Claims());
            Assert.Empty(StandInStore.confirmedTransactions);
            Assert.Equal(new[] { product.transactionID }, StandInStore.pendingTransactions);
        }
    }

    [Fact]
    public void PaidPurchaseWithoutReceiptOrOnAnotherPlatformCompletesAndGrantsNothing()
    {
        GameConstants.BUILD_MODE = BuildMode.Client;
        Application.platform = RuntimePlatform.Android;
        BuildClient();
        iap.InitStore();
        Product product = iap.GetProductById("gems_80");

        // A desktop player: the store gives no receipt.
        Application.platform = RuntimePlatform.LinuxPlayer;
        // On LinuxPlayer the purchase yields no receipt, so nothing goes to PlayFab and nothing
        // stays pending.
        StandInStore.paysPurchases = true;
        iap.Purchase("gems_80");
        Assert.Empty(PlayFabClientAPI.requests);
        Assert.Empty(StandInStore.pendingTransactions);

        // A purchase that holds a Google receipt but reaches a player on neither phone platform.
        Application.platform = RuntimePlatform.Android;
        // The Android purchase sends the one request counted below; the direct ProcessPurchase on
        // WindowsPlayer returns Complete without sending a second.
        iap.Purchase("gems_80");
        Application.platform = RuntimePlatform.WindowsPlayer;
        Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(new PurchaseEventArgs(product)));
        Assert.Single(PlayFabClientAPI.requests);

        // With acceptsReceipts not set by this test, neither purchase leads to a claim.
        Run(4f);
        Assert.Equal(0, Claims());
    }
}
