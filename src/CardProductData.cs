/*
 * Describes a card offer: a unit type, a card count, and gold and gem prices. These are serialized
 * after the ProductData header in the same order Deserialize reads them back. ToString, Equals and
 * GetHashCode cover the card fields together with the base ones.
 */
using System;
using UnityEngine.Networking;

[Serializable]
public class CardProductData : ProductData
{
    public UnitType unitType;
    public int cardCount;
    public int goldCost;
    public int gemCost;

    public CardProductData() : base()
    {
        // These run after base(), so a new card starts as a Card product limited to one purchase
        // per day. A later ReadState replaces both with whatever the sender wrote.
        this.category = ProductCategory.Card;
        this.canOnlyPurchase1PerDay = true;
    }

    public override void Serialize(NetworkWriter writer)
    {
        this.WriteState(writer);
        // The unit type is sent as one byte, so only UnitType values from 0 to 255 round-trip.
        writer.Write((byte)this.unitType);
        writer.Write(this.cardCount);
        writer.Write(this.goldCost);
        writer.Write(this.gemCost);
    }

    public override void Deserialize(NetworkReader reader)
    {
        this.ReadState(reader);
        this.unitType = (UnitType)reader.ReadByte();
        this.cardCount = reader.ReadInt32();
        this.goldCost = reader.ReadInt32();
        this.gemCost = reader.ReadInt32();
    }

    public override string ToString()
    {
        return this.productId + " " + this.unitType + " " + cardCount + " cost " + goldCost + " " + gemCost;
    }

    public override bool Equals(object obj)
    {
        // If parameter is null return false.
        if (obj == null || !(this.GetType() == obj.GetType()))
        {
            return false;
        }

        CardProductData p = (CardProductData)obj;
        // Card equality needs the type, count and both costs to match, and then defers to the base
        // fields.
        return (p.unitType == this.unitType) 
               && (p.cardCount == this.cardCount)
               && (p.goldCost == this.goldCost)
               && (p.gemCost == this.gemCost)
               && base.Equals(obj);
    }

    public override int GetHashCode()
    {
        int hash = base.GetHashCode();
        hash = hash * 23 + (this.unitType.GetHashCode());
        hash = hash * 23 + (this.cardCount.GetHashCode());
        hash = hash * 23 + (this.goldCost.GetHashCode());
        hash = hash * 23 + (this.gemCost.GetHashCode());

        return hash;
    }
}
