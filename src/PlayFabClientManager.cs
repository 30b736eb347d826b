using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The logged-in player's PlayFab session on the client, a scene-surviving singleton. Instance
/// stays null until a logged-in client creates one. Store receipts are validated through PlayFab;
/// once PlayFab accepts one, the gems are claimed from the meta-game server and the pending store
/// purchase is completed.
/// </summary>
public class PlayFabClientManager : MonoBehaviour
{
    public static PlayFabClientManager Instance { get; private set; }

    public string playFabId;

    void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void ValidateGoogleReceipt(PurchaseEventArgs e, GooglePurchase googlePurchase, Product product, float usdPrice)
    {
        var request = new ValidateGooglePlayPurchaseRequest()
        {
            ReceiptJson = googlePurchase.PayloadData.json,
            Signature = googlePurchase.PayloadData.signature,
            CurrencyCode = "USD",
            PurchasePrice = PriceInCents(usdPrice)
        };

        PlayFabClientAPI.ValidateGooglePlayPurchase(request, result => OnReceiptValidated(product), OnReceiptRefused);
    }

    public void ValidateAppleReceipt(PurchaseEventArgs e, ApplePurchase applePurchase, Product product, float usdPrice)
    {
        var request = new ValidateIOSReceiptRequest()
        {
            ReceiptData = applePurchase.Payload,
            CurrencyCode = "USD",
            PurchasePrice = PriceInCents(usdPrice)
        };

        PlayFabClientAPI.ValidateIOSReceipt(request, result => OnReceiptValidated(product), OnReceiptRefused);
    }

    /// <summary>
    /// PlayFab takes the price in cents.
    /// </summary>
    private static int PriceInCents(float usdPrice)
    {
        return (int)Math.Round(usdPrice * 100);
    }

    private void OnReceiptValidated(Product product)
    {
        NorsavoLogger.Log("Receipt validated for " + product.definition.id);
        MetaGameClient.Instance.SendClaimGemsRequest();
        ClientIAPManager.instance.CompletePurchase(product);
        ClientIAPManager.instance.HidePurchasingStatus();
    }

    private void OnReceiptRefused(PlayFabError error)
    {
        NorsavoLogger.LogError("Receipt validation failed: " + error.ErrorMessage);
        ClientIAPManager.instance.HidePurchasingStatus();
    }
}
