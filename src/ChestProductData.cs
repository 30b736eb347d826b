using System;
using UnityEngine.Networking;

/// <summary>
/// A chest for sale in the daily shop, priced for an arena level in gems or in gold.
/// </summary>
[Serializable]
public class ChestProductData : ProductData
{
    public ChestType chestType;
    public int arenaLevel;
    public int gemCost;
    public int goldCost;

    /// <summary>
    /// Chests are in the Chest category and one may be bought a day.
    /// </summary>
    public ChestProductData() : base()
    {
        this.category = ProductCategory.Chest;
        this.canOnlyPurchase1PerDay = true;
    }

    /// <summary>
    /// Names the product after its chest type and arena level, e.g. "Giant_3".
    /// </summary>
    public void InitializeNameAndId()
    {
        this.displayName = this.productId = this.chestType + "_" + this.arenaLevel;
    }

    /// <summary>
    /// chestType is sent as one byte. Deserialize reads the fields in the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        this.WriteState(writer);
        writer.Write((byte)this.chestType);
        writer.Write(this.arenaLevel);
        writer.Write(this.gemCost);
        writer.Write(this.goldCost);
    }

    public override void Deserialize(NetworkReader reader)
    {
        this.ReadState(reader);
        this.chestType = (ChestType)reader.ReadByte();
        this.arenaLevel = reader.ReadInt32();
        this.gemCost = reader.ReadInt32();
        this.goldCost = reader.ReadInt32();
    }

    public override string ToString()
    {
        return this.productId + " " + this.chestType + " cost " + goldCost + " " + gemCost;
    }

    public override bool Equals(object obj)
    {
        // If parameter is null return false.
        if (obj == null || !(this.GetType() == obj.GetType()))
        {
            return false;
        }

        ChestProductData p = (ChestProductData)obj;
        return (p.chestType == this.chestType)
               && (p.arenaLevel == this.arenaLevel)
               && (p.gemCost == this.gemCost)
               && (p.goldCost == this.goldCost)
               && base.Equals(obj);
    }

    public override int GetHashCode()
    {
        int hash = base.GetHashCode();
        hash = hash * 23 + (this.chestType.GetHashCode());
        hash = hash * 23 + (this.arenaLevel.GetHashCode());
        hash = hash * 23 + (this.gemCost.GetHashCode());
        hash = hash * 23 + (this.goldCost.GetHashCode());

        return hash;
    }
}
