using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking;
using Unity;

/// <summary>
/// Everything the match and the shop know about a player. Sent whole as a message: Deserialize
/// reads the fields in the order Serialize writes them.
/// </summary>
[Serializable]
public class PlayerData : MessageBase
{
    public string uuid;
    public string displayName;
    public int playerLevel;
    public BotType botType;
    public int eloRank;
    public int winStreak;
    public int arenaLevel;
    public int trainingMatchesWon;
    public int numMatches;
    public int firstLogin;
    public int lastCatalogGenerationTime;
    public AvailableDecksData availableDecks;
    public CardDataCollection availableCards;
    public ChestDataCollection chests;
    public PlayerQuestInfo questInfo;
    public PlayerProductsData productsData;

    /// <summary>
    /// Still in training: fewer training matches won than there are training bots.
    /// </summary>
    public bool isPlayingBot()
    {
        return trainingMatchesWon < BotDataUtil.TRAINING_BOTS.Length;
    }

    public int GetUnitLevelForUnitType(UnitType unitType)
    {
        return availableCards.data.First(x => x.unitType == unitType).unitLevel;
    }

    /// <summary>
    /// The player's cards grouped by their unit's rarity; every rarity has an entry, empty when the
    /// player has none of it.
    /// </summary>
    public Dictionary<Rarity, CardData[]> GetAccessibleCardsByRarity()
    {
        Dictionary<Rarity, CardData[]> result = new Dictionary<Rarity, CardData[]>();
        foreach (Rarity rarity in Enum.GetValues(typeof(Rarity)))
        {
            result[rarity] = availableCards.data.Where(x => DataLoader.LoadUnitData(x.unitType, x.unitLevel, 1f).rarity == rarity).ToArray();
        }
        return result;
    }

    public void SetCardCatalogData(CardProductData[] cards)
    {
        productsData.cards = cards.Select(x => new StoreCardData { type = x.unitType, count = x.cardCount }).ToArray();
    }

    public StoreCardData[] GetStoredCardCatalog()
    {
        return productsData.cards;
    }

    public void SetChestCatalogData(ChestProductData[] chestProducts)
    {
        productsData.chests = chestProducts.Select(x => new StoreChestData { chestType = x.chestType }).ToArray();
    }

    public StoreChestData[] GetStoredChestCatalog()
    {
        return productsData.chests;
    }

    /// <summary>
    /// A new daily catalog: the cards and chest bought from the last one may be bought again.
    /// </summary>
    public void SetCatalogGenerationTimeAndResetBoughtProducts()
    {
        lastCatalogGenerationTime = TimeUtil.GetCurrentUTCTime();
        productsData.hasBoughChest = false;
        productsData.boughtCards = new UnitType[0];
    }

    /// <summary>
    /// The catalog is renewed at the start of each UTC day, so the next generation is midnight UTC
    /// after the given Unix time.
    /// </summary>
    public DateTime GetNextGenerationUTCDateTime(int lastGenerationTime)
    {
        return DateTimeOffset.FromUnixTimeSeconds(lastGenerationTime).UtcDateTime.Date.AddDays(1);
    }

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(uuid);
        writer.Write(displayName);
        writer.WritePackedUInt32((uint)playerLevel);
        // Adventure bots sit at 1000 and up, so the bot type is a full int.
        writer.Write((int)botType);
        writer.WritePackedUInt32((uint)eloRank);
        writer.WritePackedUInt32((uint)winStreak);
        writer.WritePackedUInt32((uint)arenaLevel);
        writer.WritePackedUInt32((uint)trainingMatchesWon);
        writer.WritePackedUInt32((uint)numMatches);
        writer.WritePackedUInt32((uint)firstLogin);
        writer.WritePackedUInt32((uint)lastCatalogGenerationTime);
        GeneratedNetworkCode._WriteAvailableDecksData_None(writer, availableDecks);
        GeneratedNetworkCode._WriteCardDataCollection_None(writer, availableCards);
        GeneratedNetworkCode._WriteChestDataCollection_None(writer, chests);
        GeneratedNetworkCode._WritePlayerQuestInfo_None(writer, questInfo);
        GeneratedNetworkCode._WritePlayerProductsData_None(writer, productsData);
    }

    public override void Deserialize(NetworkReader reader)
    {
        uuid = reader.ReadString();
        displayName = reader.ReadString();
        playerLevel = (int)reader.ReadPackedUInt32();
        botType = (BotType)reader.ReadInt32();
        eloRank = (int)reader.ReadPackedUInt32();
        winStreak = (int)reader.ReadPackedUInt32();
        arenaLevel = (int)reader.ReadPackedUInt32();
        trainingMatchesWon = (int)reader.ReadPackedUInt32();
        numMatches = (int)reader.ReadPackedUInt32();
        firstLogin = (int)reader.ReadPackedUInt32();
        lastCatalogGenerationTime = (int)reader.ReadPackedUInt32();
        availableDecks = GeneratedNetworkCode._ReadAvailableDecksData_None(reader);
        availableCards = GeneratedNetworkCode._ReadCardDataCollection_None(reader);
        chests = GeneratedNetworkCode._ReadChestDataCollection_None(reader);
        questInfo = GeneratedNetworkCode._ReadPlayerQuestInfo_None(reader);
        productsData = GeneratedNetworkCode._ReadPlayerProductsData_None(reader);
    }
}
