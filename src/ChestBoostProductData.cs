using System;
using UnityEngine.Networking;

/// <summary>
/// Bought with gems: cuts boostSeconds off the opening time of a chest.
/// </summary>
[Serializable]
public class ChestBoostProductData : ProductData
{
    public int gemCost;
    public int boostSeconds;

    /// <summary>
    /// Fields go in the order WriteState, boostSeconds, gemCost, and Deserialize reads them back in
    /// the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        this.WriteState(writer);
        writer.Write(this.boostSeconds);
        writer.Write(this.gemCost);
    }

    public override void Deserialize(NetworkReader reader)
    {
        this.ReadState(reader);
        this.boostSeconds = reader.ReadInt32();
        this.gemCost = reader.ReadInt32();
    }

    public override string ToString()
    {
        return this.productId + " " + boostSeconds + "s cost " + gemCost;
    }

    public override bool Equals(object obj)
    {
        // If parameter is null return false.
        if (obj == null || !(this.GetType() == obj.GetType()))
        {
            return false;
        }

        ChestBoostProductData p = (ChestBoostProductData)obj;
        return (p.boostSeconds == this.boostSeconds)
               && (p.gemCost == this.gemCost)
               && base.Equals(obj);
    }

    public override int GetHashCode()
    {
        int hash = base.GetHashCode();
        hash = hash * 23 + (this.boostSeconds.GetHashCode());
        hash = hash * 23 + (this.gemCost.GetHashCode());

        return hash;
    }
}
