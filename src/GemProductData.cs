/*
 * Describes a gem pack sold for real money, with its USD cost, an id for each store and a gem
 * count. Serialize writes the ProductData header and then the iOS id, Google Play id, cost and gem
 * count, and Deserialize must read them in that same order. Equals and GetHashCode add these
 * fields to the base comparison.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

[Serializable]
public class GemProductData : ProductData
{
    public float realMoneyCost;

    [Header("App Store properties")]
    public string iOSAppStoreId = string.Empty;
    public string googlePlayStoreId = string.Empty;

    [Header("Product data")]
    public int gemCount;

    public override void Serialize(NetworkWriter writer)
    {
        this.WriteState(writer);
        writer.Write(this.iOSAppStoreId);
        writer.Write(this.googlePlayStoreId);
        // The cost is written as a 4-byte float and read back with ReadSingle, so the value comes
        // back unchanged.
        writer.Write(this.realMoneyCost);
        writer.Write(this.gemCount);
    }

    public override void Deserialize(NetworkReader reader)
    {
        this.ReadState(reader);
        this.iOSAppStoreId = reader.ReadString();
        this.googlePlayStoreId = reader.ReadString();
        this.realMoneyCost = reader.ReadSingle();
        this.gemCount = reader.ReadInt32();
    }

    public override bool Equals(object obj)
    {
        // If parameter is null return false.
        if (obj == null || !(this.GetType() == obj.GetType()))
        {
            return false;
        }

        GemProductData p = (GemProductData)obj;
        // realMoneyCost is compared with ==, which works after a network round trip because the
        // float is sent unchanged.
        return (p.iOSAppStoreId == this.iOSAppStoreId)
               && (p.googlePlayStoreId == this.googlePlayStoreId)
               && (p.realMoneyCost == this.realMoneyCost)
               && (p.gemCount == this.gemCount)
               && base.Equals(obj);
    }

    public override int GetHashCode()
    {
        int hash = base.GetHashCode();
        // Both store ids start empty, so they have a hash unless null is assigned.
        hash = hash * 23 + (this.iOSAppStoreId.GetHashCode());
        hash = hash * 23 + (this.googlePlayStoreId.GetHashCode());
        hash = hash * 23 + (this.realMoneyCost.GetHashCode());
        hash = hash * 23 + (this.gemCount.GetHashCode());
        
        return hash;
    }
}
