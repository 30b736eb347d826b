/*
 * Parses a Google Play receipt in three JSON layers: the outer receipt, its Payload string, and
 * the json string inside that. GooglePurchase.FromJson fills the outer fields and then passes
 * Payload to PayloadData.FromJson, which parses the order data into JsonData.
 */
using UnityEngine;

public class JsonData
{
    public string orderId;
    public string packageName;
    public string productId;
    public long purchaseTime;
    public int purchaseState;
    public string purchaseToken;
}

public class PayloadData
{
    public JsonData JsonData;

    public string signature;
    public string json;

    public static PayloadData FromJson(string json)
    {
        var payloadData = JsonUtility.FromJson<PayloadData>(json);

        // The json field holds the order as a nested JSON string, so it is parsed a second time.
        payloadData.JsonData = JsonUtility.FromJson<JsonData>(payloadData.json);

        return payloadData;
    }
}

public class GooglePurchase
{
    public PayloadData PayloadData;

    public string Store;
    public string TransactionID;
    public string Payload;

    public static GooglePurchase FromJson(string json)
    {
        var googlePurchase = JsonUtility.FromJson<GooglePurchase>(json);

        googlePurchase.PayloadData = PayloadData.FromJson(googlePurchase.Payload);

        return googlePurchase;
    }
}
