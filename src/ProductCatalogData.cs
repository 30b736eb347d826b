/*
 * A network message that carries a player's whole shop: six product arrays, the catalog's
 * generation time, the seconds left before it expires and whether it was just generated. Serialize
 * writes each array as an int count followed by its elements, then the three scalars. Deserialize
 * reads the same sequence and checks each count with ReadCount before allocating. GetProduct looks
 * up a product of any category by productId.
 */
using UnityEngine.Networking;
using System;
using System.Linq;

[Serializable]
public class ProductCatalogData : MessageBase
{
    public GoldProductData[] goldProducts;
    public GemProductData[] gemProducts;
    public ChestBoostProductData[] chestBoostProducts;
    public CardProductData[] cardProducts;
    public ChestProductData[] chestProducts;
    public ArenaPackProductData[] arenaPacks;
    public int lastGenerationTime;
    public int secondsRemainingTillExpiration;
    public bool isNewlyGenerated;

    /// <summary>
    /// The arrays start empty rather than null, so a fresh instance can be serialized or searched
    /// without null checks.
    /// </summary>
    public ProductCatalogData()
    {
        this.goldProducts = new GoldProductData[0];
        this.gemProducts = new GemProductData[0];
        this.cardProducts = new CardProductData[0];
        this.chestProducts = new ChestProductData[0];
        this.chestBoostProducts = new ChestBoostProductData[0];
        this.arenaPacks = new ArenaPackProductData[0];
    }

    /// <summary>
    /// Searches the gold, gem, card, chest, chest boost and arena pack arrays in that order, so an
    /// id repeated across categories resolves to the earliest. If no array has the id, it logs an
    /// error and returns null.
    /// </summary>
    public ProductData GetProduct(string id)
    {
        GoldProductData goldData = this.goldProducts.FirstOrDefault(x => x.productId == id);

        if (goldData != null)
        {
            return goldData;
        }

        GemProductData gemData = this.gemProducts.FirstOrDefault(x => x.productId == id);

        if (gemData != null)
        {
            return gemData;
        }

        CardProductData cardData = this.cardProducts.FirstOrDefault(x => x.productId == id);

        if (cardData != null)
        {
            return cardData;
        }

        ChestProductData chestData = this.chestProducts.FirstOrDefault(x => x.productId == id);

        if (chestData != null)
        {
            return chestData;
        }

        ChestBoostProductData chestBoostData = this.chestBoostProducts.FirstOrDefault(x => x.productId == id);

        if (chestBoostData != null)
        {
            return chestBoostData;
        }

        ArenaPackProductData arenaPackData = this.arenaPacks.FirstOrDefault(x => x.productId == id);
        if (arenaPackData != null)
        {
            return arenaPackData;
        }

        NorsavoLogger.LogError("product with id:" + id + " not found");

        return null;
    }

    public override void Serialize(NetworkWriter writer)
    {
        // This field order is the wire format, and Deserialize must read the same order.
        writer.Write(this.gemProducts.Length);

        for (int i = 0; i < this.gemProducts.Length; i++)
        {
            // Each element is written through its own Serialize override.
            writer.Write(this.gemProducts[i]);
        }

        writer.Write(this.goldProducts.Length);

        for (int i = 0; i < this.goldProducts.Length; i++)
        {
            writer.Write(this.goldProducts[i]);
        }

        writer.Write(this.cardProducts.Length);

        for (int i = 0; i < this.cardProducts.Length; i++)
        {
            writer.Write(this.cardProducts[i]);
        }

        writer.Write(this.chestProducts.Length);

        for (int i = 0; i < this.chestProducts.Length; i++)
        {
            writer.Write(this.chestProducts[i]);
        }

        writer.Write(this.chestBoostProducts.Length);

        for (int i = 0; i < this.chestBoostProducts.Length; i++)
        {
            writer.Write(this.chestBoostProducts[i]);
        }

        writer.Write(this.arenaPacks.Length);

        for (int i = 0; i < this.arenaPacks.Length; i++)
        {
            writer.Write(this.arenaPacks[i]);
        }

        // The scalars follow all the arrays. For example, an empty catalog serializes to 33 bytes:
        // six 4-byte zero counts, two 4-byte ints and a 1-byte bool.
        writer.Write(lastGenerationTime);
        writer.Write(secondsRemainingTillExpiration);
        writer.Write(isNewlyGenerated);
    }

    public override void Deserialize(NetworkReader reader)
    {
        // The count is checked before allocation, so an oversized count from a malformed message
        // fails before any array is created.
        int gemProductsCount = ReadCount(reader);
        this.gemProducts = new GemProductData[gemProductsCount];

        for (int i = 0; i < gemProductsCount; i++)
        {
            // ReadMessage builds the element and calls its Deserialize. That call must consume
            // exactly what Serialize wrote, or the next element reads from the wrong offset.
            this.gemProducts[i] = reader.ReadMessage<GemProductData>();
        }

        int goldProductsCount = ReadCount(reader);
        this.goldProducts = new GoldProductData[goldProductsCount];

        for (int i = 0; i < goldProductsCount; i++)
        {
            this.goldProducts[i] = reader.ReadMessage<GoldProductData>();
        }

        int cardProductCount = ReadCount(reader);
        this.cardProducts = new CardProductData[cardProductCount];

        for (int i = 0; i < cardProductCount; i++)
        {
            this.cardProducts[i] = reader.ReadMessage<CardProductData>();
        }

        int chestProductCount = ReadCount(reader);
        this.chestProducts = new ChestProductData[chestProductCount];

        for (int i = 0; i < chestProductCount; i++)
        {
            this.chestProducts[i] = reader.ReadMessage<ChestProductData>();
        }

        int chestBoostProductCount = ReadCount(reader);
        this.chestBoostProducts = new ChestBoostProductData[chestBoostProductCount];

        for (int i = 0; i < chestBoostProductCount; i++)
        {
            this.chestBoostProducts[i] = reader.ReadMessage<ChestBoostProductData>();
        }

        int arenaPackCount = ReadCount(reader);
        this.arenaPacks = new ArenaPackProductData[arenaPackCount];

        for (int i = 0; i < arenaPackCount; i++)
        {
            this.arenaPacks[i] = reader.ReadMessage<ArenaPackProductData>();
        }

        lastGenerationTime = reader.ReadInt32();
        secondsRemainingTillExpiration = reader.ReadInt32();
        isNewlyGenerated = reader.ReadBoolean();
    }

    /// <summary>
    /// Reads a 4-byte count and rejects it when it is negative or larger than the number of bytes
    /// left.
    /// </summary>
    private static int ReadCount(NetworkReader reader)
    {
        int count = reader.ReadInt32();
        // The difference is computed in long, so it cannot wrap.
        long remaining = (long)reader.Length - (long)reader.Position;

        // every element takes at least one byte of the message
        if (count < 0 || count > remaining)
        {
            // For example, a count of 50 with 20 bytes left throws here, while a count of 20 with
            // 20 bytes left passes.
            throw new IndexOutOfRangeException("NetworkReader: element count " + count + " out of range");
        }

        return count;
    }
}
