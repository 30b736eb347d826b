/*
 * The base product record shared by every shop item: id, category, display name and the
 * once-per-day flag. Subclasses write these fields through WriteState and read them through
 * ReadState before their own fields. A plain ProductData uses its own Serialize and Deserialize
 * instead. Each subclass extends Equals and GetHashCode.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

[Serializable]
public class ProductData : MessageBase
{
	[Tooltip("The ID that we use to refer to the product")]
	public string productId = string.Empty;
	public ProductCategory category;
    public string displayName = string.Empty;
    public bool canOnlyPurchase1PerDay;

    protected void WriteState(NetworkWriter writer)
    {
        writer.Write(this.productId);
        // Category is written as a single byte here, and ReadState reads it back the same way.
        writer.Write((byte)this.category);
        writer.Write(this.displayName);
        writer.Write(this.canOnlyPurchase1PerDay);
    }

    protected void ReadState(NetworkReader reader)
    {
        this.productId = reader.ReadString();
        this.category = (ProductCategory)reader.ReadByte();
        this.displayName = reader.ReadString();
        this.canOnlyPurchase1PerDay = reader.ReadBoolean();
    }

    public override bool Equals(object obj)
    {
        // If parameter is null return false.
        if (obj == null || !(this.GetType() == obj.GetType()))
        {
            return false;
        }

        ProductData p = (ProductData)obj;

        // This is only reached when both objects share a runtime type, which subclasses calling
        // base.Equals(obj) rely on.
        return 
            (this.productId == p.productId) && 
            (this.category == p.category) &&
            (this.displayName == p.displayName) &&
            (this.canOnlyPurchase1PerDay == p.canOnlyPurchase1PerDay);
    }

    public override int GetHashCode()
    {
        // Starts at 17 and folds in each field as hash*23+fieldHash. For example, a productId hash
        // of 1 gives 17*23+1 = 392 before the category is added.
        int hash = 17;
        hash = hash * 23 + (this.productId.GetHashCode());
        hash = hash * 23 + (this.category.GetHashCode());
        hash = hash * 23 + (this.displayName.GetHashCode());
        hash = hash * 23 + (this.canOnlyPurchase1PerDay.GetHashCode());
        return hash;
    }

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(this.productId);
        // Unlike WriteState, this writes category as a 4-byte int, so the base and subclass
        // layouts differ; Deserialize matches it with ReadInt32.
        writer.Write((int)this.category);
        writer.Write(this.displayName);
        writer.Write(this.canOnlyPurchase1PerDay);
    }

    public override void Deserialize(NetworkReader reader)
    {
        this.productId = reader.ReadString();
        this.category = (ProductCategory)reader.ReadInt32();
        this.displayName = reader.ReadString();
        this.canOnlyPurchase1PerDay = reader.ReadBoolean();
    }
}
