/*
 * Builds the three chests shown in the shop for a player's arena level and prices them from fixed
 * tables. GetPlayerChests either generates a fresh set and stores it in the player data, or
 * rebuilds chests from the stored chest types. In both cases CreateChest prices each chest at the
 * current arena level. ChooseDailyRandomChest picks the third chest by chance.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ChestCatalogUtil {

    /// <summary>
    /// Gem price by arena level, from 1 to 11, rising by 40 per level from 200. CreateChest indexes
    /// this table directly, so a level outside 1 to 11 throws KeyNotFoundException.
    /// </summary>
    private static Dictionary<int, int> GIANT_CHEST_PRICE_IN_DIAMONDS = new Dictionary<int, int> {
        { 1, 200 },
        { 2, 240 },
        { 3, 280 },
        { 4, 320 },
        { 5, 360 },
        { 6, 400 },
        { 7, 440 },
        { 8, 480 },
        { 9, 520 },
        { 10, 560 },
        { 11, 600 }
    };

    /// <summary>
    /// Uses the same levels, rising by 60 per level from 300; for example, level 4 costs 480.
    /// </summary>
    private static Dictionary<int, int> MAGICAL_CHEST_PRICE_IN_DIAMONDS = new Dictionary<int, int> {
        { 1, 300 },
        { 2, 360 },
        { 3, 420 },
        { 4, 480 },
        { 5, 540 },
        { 6, 600 },
        { 7, 660 },
        { 8, 720 },
        { 9, 780 },
        { 10, 840 },
        { 11, 900 },
    };

    /// <summary>
    /// Uses the same levels, rising by 350 per level from 1750; for example, level 3 costs 2450.
    /// </summary>
    private static Dictionary<int, int> SUPER_MAGICAL_CHEST_PRICE_IN_DIAMONDS = new Dictionary<int, int> {
        { 1, 1750 },
        { 2, 2100 },
        { 3, 2450 },
        { 4, 2800 },
        { 5, 3150 },
        { 6, 3500 },
        { 7, 3850 },
        { 8, 4200 },
        { 9, 4550 },
        { 10, 4900 },
        { 11, 5250 },
    };

    /// <summary>
    /// A flat gem price for legendary chests that does not depend on arena level.
    /// </summary>
    private static int LEGENDARY_CHEST_PRICE_IN_DIAMONDS = 500;

    /// <summary>
    /// Epic chests are priced in gold, at a flat amount.
    /// </summary>
    private static int EPIC_CHEST_PRICE_IN_GOLD = 7500;

    /// <summary>
    /// Gets the chests to be displayed in the shop.
    /// There will always be 3 chests,
    /// a giant, a magic and 
    /// a random one for the same day (UTC time)
    /// </summary>
    /// <returns>The chests.</returns>
    /// <param name="playerData">Player data.</param>
    public static ChestProductData[] GetPlayerChests(PlayerData playerData, bool shouldRegenerate)
    {
        int currentArena = playerData.arenaLevel;
        ChestProductData[] playerChests = new ChestProductData[3];

        if (shouldRegenerate)
        {
            // Slots 0 and 1 are always a giant and a magic chest, and only slot 2 is rolled.
            playerChests[0] = CreateChest(ChestType.Giant, currentArena);
            playerChests[0].InitializeNameAndId();
            playerChests[1] = CreateChest(ChestType.Magic, currentArena);
            playerChests[1].InitializeNameAndId();
            playerChests[2] = ChooseDailyRandomChest(currentArena);
            playerChests[2].InitializeNameAndId();       

            //Since the catalog is generated on the client, we need to set the stored chest catalog on the client
            playerData.SetChestCatalogData(playerChests);
        }
        else
        {
            // Only each stored chest's type is reused, while the price and arena level are
            // recomputed from the current arena. The stored array must hold at least three
            // entries.
            StoreChestData[] storedChestProductData = playerData.GetStoredChestCatalog();
            for (int i = 0; i < playerChests.Length; i++) {
                playerChests[i] = CreateChest(storedChestProductData[i].chestType, currentArena);
                playerChests[i].InitializeNameAndId();
            }
        }

        return playerChests;
    }

    private static ChestProductData ChooseDailyRandomChest(int arenaLevel)
    {
        ChestProductData randomChest;
        // Super magic is the result when neither roll below succeeds.
        randomChest = CreateChest(ChestType.SuperMagic, arenaLevel);

        //1/30 chance that daily chest is epic chest
        if (UnityEngine.Random.value < 1f/ 30f)
        {
            randomChest = CreateChest(ChestType.Epic, arenaLevel);
            return randomChest;
        }
        //1/40 chance to get a legendary chest as the daily chest
        else if (arenaLevel >= MetaGameUtil.MIN_ARENA_LEVEL_W_LEGENDARY_CARD
            && MetaGameUtil.MIN_ARENA_LEVEL_W_LEGENDARY_CARD >= 0
            && UnityEngine.Random.value < 1f/ 40f)
        {
            randomChest = CreateChest(ChestType.Legendary, arenaLevel);
            return randomChest;
        }

        return randomChest;
    }

    private static ChestProductData CreateChest(ChestType type, int arenaLevel)
    {
        // Types not handled in the switch leave this null, and callers use the result without a
        // null check.
        ChestProductData chestProduct = null;

        switch (type)
        {
            case ChestType.Giant:
                chestProduct = new ChestProductData
                {
                    chestType = ChestType.Giant,
                    arenaLevel = arenaLevel,
                    gemCost = GIANT_CHEST_PRICE_IN_DIAMONDS[arenaLevel],
                };
                break;
            case ChestType.Magic:
                chestProduct = new ChestProductData
                {
                    chestType = ChestType.Magic,
                    arenaLevel = arenaLevel,
                    gemCost = MAGICAL_CHEST_PRICE_IN_DIAMONDS[arenaLevel],
                };
                break;
            case ChestType.SuperMagic:
                chestProduct = new ChestProductData
                {
                    chestType = ChestType.SuperMagic,
                    arenaLevel = arenaLevel,
                    gemCost = SUPER_MAGICAL_CHEST_PRICE_IN_DIAMONDS[arenaLevel],
                };
                break;
            case ChestType.Epic:
                chestProduct = new ChestProductData
                {
                    chestType = ChestType.Epic,
                    arenaLevel = arenaLevel,
                    goldCost = EPIC_CHEST_PRICE_IN_GOLD,
                };
                break;
            case ChestType.Legendary:
                chestProduct = new ChestProductData
                {
                    chestType = ChestType.Legendary,
                    arenaLevel = arenaLevel,
                    gemCost = LEGENDARY_CHEST_PRICE_IN_DIAMONDS,
                };
                break;
                
        }

        return chestProduct;
    }
}
