/*
 * Describes an arena pack sold for real money. It holds a USD cost, an id for each app store, and
 * the gold, gems, chest type and arena level it grants. Serialize writes the shared ProductData
 * header through WriteState and then this class's fields in a fixed order. Deserialize reads them
 * back in exactly that order. Equals and GetHashCode fold all of these fields into the base class
 * comparison.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

[Serializable]
public class ArenaPackProductData : ProductData
{
    public float realMoneyCost;

    [Header("App Store properties")]
    public string iOSAppStoreId = string.Empty;
    public string googlePlayStoreId = string.Empty;

    [Header("Product data")]
    public int goldCount;
    public int gemCount;
    public ChestType chestType;
    public int arenaLevel;

    public override void Serialize(NetworkWriter writer)
    {
        // The base header goes first, and Deserialize calls ReadState first to match; if either
        // side changes the order, every later field is read from the wrong bytes.
        this.WriteState(writer);
        writer.Write(this.iOSAppStoreId);
        writer.Write(this.googlePlayStoreId);
        writer.Write(this.realMoneyCost);
        writer.Write(this.goldCount);
        writer.Write(this.gemCount);
        // The chest type is sent as a single byte, so only ChestType values from 0 to 255 survive
        // the round trip through Deserialize.
        writer.Write((byte)chestType);
        writer.Write(arenaLevel);
    }

    public override void Deserialize(NetworkReader reader)
    {
        this.ReadState(reader);
        this.iOSAppStoreId = reader.ReadString();
        this.googlePlayStoreId = reader.ReadString();
        this.realMoneyCost = reader.ReadSingle();
        this.goldCount = reader.ReadInt32();
        this.gemCount = reader.ReadInt32();
        // This reads the byte written in Serialize and casts it back to ChestType.
        this.chestType = (ChestType)reader.ReadByte();
        arenaLevel = reader.ReadInt32();
    }

    public override bool Equals(object obj)
    {
        // If parameter is null return false.
        if (obj == null || !(this.GetType() == obj.GetType()))
        {
            return false;
        }

        ArenaPackProductData p = (ArenaPackProductData)obj;
        // Two packs are equal only when every pack field and every base field match. The runtime
        // type check above means base.Equals is only reached with an object of the same type.
        return (p.iOSAppStoreId == this.iOSAppStoreId)
               && (p.googlePlayStoreId == this.googlePlayStoreId)
               && (p.realMoneyCost == this.realMoneyCost)
               && (p.gemCount == this.gemCount)
               && (p.goldCount == this.goldCount)
               && (p.chestType == this.chestType)
               && (p.arenaLevel == this.arenaLevel)
               && base.Equals(obj);
    }

    public override int GetHashCode()
    {
        int hash = base.GetHashCode();
        // Each field is folded in as hash*23+fieldHash, starting from the base hash. For example,
        // a base hash of 10 and an id hash of 5 give 235 before the next field.
        hash = hash * 23 + (this.iOSAppStoreId.GetHashCode());
        hash = hash * 23 + (this.googlePlayStoreId.GetHashCode());
        hash = hash * 23 + (this.realMoneyCost.GetHashCode());
        hash = hash * 23 + (this.goldCount.GetHashCode());
        hash = hash * 23 + (this.gemCount.GetHashCode());
        hash = hash * 23 + (this.chestType.GetHashCode());
        hash = hash * 23 + (this.arenaLevel.GetHashCode());

        return hash;
    }
}
