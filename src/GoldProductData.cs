/*
 * Describes a gold bundle bought with gems. It is serialized after the ProductData header, and its
 * equality and hash cover the gold count, the gem cost and the base fields.
 */
using System;
using UnityEngine.Networking;

[Serializable]
public class GoldProductData : ProductData
{
    public int gemCost;
    public int goldCount;

    public override void Serialize(NetworkWriter writer)
    {
        this.WriteState(writer);
        // goldCount is written before gemCost, the reverse of the field declarations; Deserialize
        // follows this written order.
        writer.Write(this.goldCount);
        writer.Write(this.gemCost);
    }

    public override void Deserialize(NetworkReader reader)
    {
        this.ReadState(reader);
        this.goldCount = reader.ReadInt32();
        this.gemCost = reader.ReadInt32();
    }

    public override string ToString()
    {
        // For example, productId "gold_small" with 1000 gold for 60 gems prints "gold_small 1000
        // cost 60".
        return this.productId + " " + goldCount + " cost " + gemCost;
    }

    public override bool Equals(object obj)
    {
        // If parameter is null return false.
        if (obj == null || !(this.GetType() == obj.GetType()))
        {
            return false;
        }

        GoldProductData p = (GoldProductData)obj;
        return (p.goldCount == this.goldCount)
               && (p.gemCost == this.gemCost)
               && base.Equals(obj);
    }

    public override int GetHashCode()
    {
        int hash = base.GetHashCode();
        hash = hash * 23 + (this.goldCount.GetHashCode());
        hash = hash * 23 + (this.gemCost.GetHashCode());

        return hash;
    }
}
