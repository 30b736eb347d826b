/*
 * Parses a store receipt JSON string into the Store, TransactionID and Payload fields through
 * JsonUtility.
 */
using UnityEngine;

public class ApplePurchase
{
    public string Store;
    public string TransactionID;
    public string Payload;

    public static ApplePurchase FromJson(string json)
    {
        var applePurchase = JsonUtility.FromJson<ApplePurchase>(json);

        return applePurchase;
    }
}
