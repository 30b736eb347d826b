/*
 * Drives ProductCatalog.GetAllProducts with starting players at chosen arenas, and checks card
 * offers, chest prices and picks, the stored offers, lookups by id, quest rewards and quest texts.
 * Catalog loads a host match because ProductCatalog.instance and its collections come from that
 * scene. Random choices are checked by repeating the call many times (200, 300, 3000 or 6400
 * draws) and asserting that every result is allowed and that counts fall within ranges. Each draw
 * uses a fresh player from PlayerAtArena, so no stored offers carry over between draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Issue 9: the daily shop catalog (with the product collections the start loads), the product
/// lookups, quest rewards and quest texts.
/// </summary>
public class ShopAndQuestTests : GameTest
{
    /// <summary>
    /// The common and rare cards of a starting player; Wraith is the epic card these tests expect
    /// in the epic slot.
    /// </summary>
    static readonly UnitType[] Commons = { UnitType.Brute, UnitType.Archers, UnitType.Knight, UnitType.Peasants };
    static readonly UnitType[] Rares = { UnitType.Catapult, UnitType.Rocketeer, UnitType.Hunter };

    // The catalog of the match scene as the start builds it, its collections from the shipped data.
    static ProductCatalog Catalog()
    {
        // The catalog instance exists only once the match scene is loaded.
        MatchScene.LoadHostMatch();
        return ProductCatalog.instance;
    }

    // A starting player (4 common, 3 rare, 1 epic card) at the arena, its cards at levels 3 to 10.
    static PlayerData PlayerAtArena(int arenaLevel)
    {
        PlayerData player = Player("Player");
        player.arenaLevel = arenaLevel;
        for (int i = 0; i < player.availableCards.data.Length; i++)
        {
            // Levels rise with index: card 0 is level 3 and card 7 is level 10.
            player.availableCards.data[i].unitLevel = 3 + i;
        }
        return player;
    }

    static Rarity RarityOf(UnitType unitType)
    {
        return DataLoader.LoadUnitData(unitType, 1, 1f).rarity;
    }

    [Fact]
    public void DailyCatalogOffersTheCollectionsCardsAndChestsAndStoresThem()
    {
        ProductCatalog catalog = Catalog();
        PlayerData player = PlayerAtArena(3);
        // The bought flags are set here so the asserts below can show that a new generation resets
        // them.
        player.productsData.hasBoughChest = true;
        player.productsData.boughtCards = new[] { UnitType.Brute };

        ProductCatalogData data = catalog.GetAllProducts(player, true);

        Assert.True(data.isNewlyGenerated);
        Assert.Equal(6, data.gemProducts.Length);
        // Assert.Same shows the collections' arrays are handed out as they are, not copied.
        Assert.Same(catalog.gemProducts.products, data.gemProducts);
        Assert.Same(catalog.goldProducts.products, data.goldProducts);
        Assert.Same(catalog.chestBoostProducts.products, data.chestBoostProducts);
        Assert.Same(catalog.arenaPackProducts.products, data.arenaPacks);
        Assert.Equal(3, data.cardProducts.Length);
        Assert.Equal(new[] { ChestType.Giant, ChestType.Magic, ChestType.SuperMagic }, data.chestProducts.Select(c => c.chestType));
        // Chest prices rise with the arena: Giant by 40, Magic by 60 and SuperMagic by 350 per
        // level. At arena 3 that gives 200+80=280, 300+120=420 and 1750+700=2450.
        Assert.Equal(new[] { 280, 420, 2450 }, data.chestProducts.Select(c => c.gemCost));
        // A chest's product id is its type and the arena level.
        Assert.Equal("Giant_3", data.chestProducts[0].productId);

        // The offers are stored, the bought ones reset, the generation time is now.
        Assert.Equal(data.cardProducts.Select(c => c.unitType), player.productsData.cards.Select(c => c.type));
        Assert.Equal(data.cardProducts.Select(c => c.cardCount), player.productsData.cards.Select(c => c.count));
        Assert.Equal(data.chestProducts.Select(c => c.chestType), player.productsData.chests.Select(c => c.chestType));
        Assert.False(player.productsData.hasBoughChest);
        Assert.Empty(player.productsData.boughtCards);
        // The generation time is the current UTC time, give or take two seconds.
        Assert.InRange(player.lastCatalogGenerationTime, TimeUtil.GetCurrentUTCTime() - 2, TimeUtil.GetCurrentUTCTime());
        Assert.Equal(player.lastCatalogGenerationTime, data.lastGenerationTime);
        DateTime now = DateTime.UtcNow;
        // Seconds left to the next UTC midnight; at 23:00:00 this is 3600, and the catalog's
        // expiry must agree within a couple of seconds.
        int toMidnight = (int)(now.Date.AddDays(1) - now).TotalSeconds;
        Assert.InRange(data.secondsRemainingTillExpiration, toMidnight - 2, toMidnight + 1);
    }

    [Fact]
    public void CardOffersFollowTheSlotRarityPriceAndCountRules()
    {
        ProductCatalog catalog = Catalog();
        var secondRarities = new HashSet<Rarity>();
        var thirdRarities = new HashSet<Rarity>();
        // 300 fresh players, so each iteration is a separate daily draw.
        for (int day = 0; day < 300; day++)
        {
            PlayerData player = PlayerAtArena(1);
            CardProductData[] offers = catalog.GetAllProducts(player, true).cardProducts;

            // Slot 0 is a common card, slot 1 is common or rare, and slot 2 is rare or the epic;
            // neighbouring slots never repeat a card.
            Assert.Contains(offers[0].unitType, Commons);
            Assert.Contains(offers[1].unitType, Commons.Concat(Rares));
            Assert.Contains(offers[2].unitType, Rares.Append(UnitType.Wraith));
            Assert.NotEqual(offers[0].unitType, offers[1].unitType);
            Assert.NotEqual(offers[1].unitType, offers[2].unitType);
            secondRarities.Add(RarityOf(offers[1].unitType));
            thirdRarities.Add(RarityOf(offers[2].unitType));

            foreach (CardProductData offer in offers)
            {
                CardData card = player.availableCards.data.First(c => c.unitType == offer.unitType);
                int needed = card.GetNextUpgradeCardCount();
                // The count lies between 5% and 25% of the cards the next upgrade needs, both
                // rounded up; for example, needing 40 cards gives 2 to 10.
                Assert.InRange(offer.cardCount, (int)Math.Ceiling(needed * 0.05), (int)Math.Ceiling(needed * 0.25));
                Assert.Equal(offer.unitType + "_" + offer.cardCount, offer.productId);
                switch (RarityOf(offer.unitType))
                {
                    case Rarity.Common:
                        // Commons cost 50 gold a card, rares 300 gold a card, and the epic 150
                        // gems a card, rounded up.
                        Assert.Equal((50 * offer.cardCount, 0), (offer.goldCost, offer.gemCost));
                        break;
                    case Rarity.Rare:
                        Assert.Equal((300 * offer.cardCount, 0), (offer.goldCost, offer.gemCost));
                        break;
                    default:
                        Assert.Equal((0, (int)Math.Ceiling(150.0 * offer.cardCount)), (offer.goldCost, offer.gemCost));
                        break;
                }
            }
        }
        // Across 300 draws, slot 1 showed both rarities and slot 2 showed both rare and epic.
        Assert.Equal(new[] { Rarity.Common, Rarity.Rare }, secondRarities.OrderBy(r => r));
        Assert.Equal(new[] { Rarity.Rare, Rarity.Epic }, thirdRarities.OrderBy(r => r));
    }

    [Theory]
    [InlineData(1, 200, 300, 1750, false)]
    [InlineData(4, 320, 480, 2800, true)]
    public void ChestsArePricedByArenaAndTheDailyPickIsSuperMagicEpicOrLegendary(int arena, int giant, int magic, int superMagic, bool legendaryFromArena)
    {
        ProductCatalog catalog = Catalog();
        var picks = new Dictionary<ChestType, int>();
        for (int day = 0; day < 3000; day++)
        {
            ChestProductData[] chests = catalog.GetAllProducts(PlayerAtArena(arena), true).chestProducts;
            Assert.Equal((ChestType.Giant, giant, 0), (chests[0].chestType, chests[0].gemCost, chests[0].goldCost));
            Assert.Equal((ChestType.Magic, magic, 0), (chests[1].chestType, chests[1].gemCost, chests[1].goldCost));
            ChestProductData pick = chests[2];
            // SuperMagic costs its arena price in gems, Legendary costs 500 gems, and Epic costs
            // no gems but 7500 gold.
            int expectedGems = pick.chestType == ChestType.SuperMagic ? superMagic : pick.chestType == ChestType.Legendary ? 500 : 0;
            Assert.Equal((expectedGems, pick.chestType == ChestType.Epic ? 7500 : 0), (pick.gemCost, pick.goldCost));
            Assert.Equal(pick.chestType + "_" + arena, pick.productId);
            // Counts how often each chest type is picked.
            picks[pick.chestType] = picks.GetValueOrDefault(pick.chestType) + 1;
        }
        // Epic 1 in 30, else legendary 1 in 40 from the legendary arena on.
        Assert.InRange(picks[ChestType.Epic], 60, 150);
        Assert.Equal(legendaryFromArena, picks.ContainsKey(ChestType.Legendary));
        if (legendaryFromArena)
        {
            Assert.InRange(picks[ChestType.Legendary], 35, 110);
        }
        // Every draw yields exactly one pick.
        Assert.Equal(3000, picks.Values.Sum());
    }

    [Fact]
    public void WithoutRegeneratingTheStoredOffersAreRebuiltAtTheCurrentArena()
    {
        ProductCatalog catalog = Catalog();
        PlayerData player = PlayerAtArena(3);
        ProductCatalogData generated = catalog.GetAllProducts(player, true);
        // `-=` both moves the stored time back a minute and captures the new value, so the check
        // below can tell a stored time from a new one.
        int generationTime = player.lastCatalogGenerationTime -= 60;
        player.productsData.hasBoughChest = true;
        // The arena is raised after generation to show that stored offers are repriced at the
        // current arena.
        player.arenaLevel = 5;

        ProductCatalogData stored = catalog.GetAllProducts(player, false);

        Assert.False(stored.isNewlyGenerated);
        Assert.Equal(generated.cardProducts, stored.cardProducts);
        Assert.Equal(generated.chestProducts.Select(c => c.chestType), stored.chestProducts.Select(c => c.chestType));
        // Arena 5 prices: Giant 200+4×40=360 and Magic 300+4×60=540.
        Assert.Equal(new[] { 360, 540 }, stored.chestProducts.Take(2).Select(c => c.gemCost));
        Assert.Equal("Magic_5", stored.chestProducts[1].productId);
        Assert.Equal(generationTime, stored.lastGenerationTime);
        // Without regeneration the bought flag is left as it was.
        Assert.True(player.productsData.hasBoughChest);
    }

    [Fact]
    public void ArenaPacksAndCollectionsAreFoundByLevelAndId()
    {
        ProductCatalog catalog = Catalog();
        // Pack levels run from 1 to the number of packs, and each is found by its "arena_pack_"
        // id.
        for (int level = 1; level <= catalog.arenaPackProducts.products.Length; level++)
        {
            Assert.Equal("arena_pack_" + level, catalog.GetArenaPackForLevel(level).productId);
        }

        Assert.Same(catalog.gemProducts.products[2], catalog.gemProducts.Find("gems_1200"));
        Assert.Same(catalog.goldProducts.products[1], catalog.goldProducts.Find("gold_10000"));
        Assert.Same(catalog.chestBoostProducts.products[2], catalog.chestBoostProducts.Find("chest_boost_8h"));
        Assert.Same(catalog.arenaPackProducts.products[0], catalog.arenaPackProducts.Find("arena_pack_1"));
        // Find searches only its own collection, so ids from other collections, or past the last
        // pack, give null.
        Assert.Null(catalog.gemProducts.Find("gold_1000"));
        Assert.Null(catalog.goldProducts.Find("gems_80"));
        Assert.Null(catalog.chestBoostProducts.Find("none"));
        Assert.Null(catalog.arenaPackProducts.Find("arena_pack_12"));

        // The first of two products with one id.
        GoldProductData second = new GoldProductData { productId = "gold_1000" };
        // A duplicate id is appended; Find still returns the earlier product.
        catalog.goldProducts.products = catalog.goldProducts.products.Append(second).ToArray();
        Assert.Same(catalog.goldProducts.products[0], catalog.goldProducts.Find("gold_1000"));
    }

    [Fact]
    public void GetProductSearchesGoldGemCardChestBoostArenaPackInOrder()
    {
        // Each entry fills one kind of list in the catalog data with a product named "x" and
        // returns that product.
        var lists = new Func<ProductCatalogData, ProductData>[]
        {
            d => (d.goldProducts = new[] { new GoldProductData { productId = "x" } })[0],
            d => (d.gemProducts = new[] { new GemProductData { productId = "x" } })[0],
            d => (d.cardProducts = new[] { new CardProductData { productId = "x" } })[0],
            d => (d.chestProducts = new[] { new ChestProductData { productId = "x" } })[0],
            d => (d.chestBoostProducts = new[] { new ChestBoostProductData { productId = "x" } })[0],
            d => (d.arenaPacks = new[] { new ArenaPackProductData { productId = "x" } })[0],
        };
        for (int first = 0; first < lists.Length; first++)
        {
            ProductCatalogData data = new ProductCatalogData();
            // Skip(first) fills only the kinds from `first` onward. GetProduct must return the
            // first of those in the order gold, gem, card, chest, chest boost, arena pack; for
            // example, with first=2 the card product is expected.
            ProductData[] added = lists.Skip(first).Select(add => add(data)).ToArray();
            Assert.Same(added[0], data.GetProduct("x"));
            Assert.Null(data.GetProduct("y"));
        }
    }

    [Fact]
    public void AGivenGemPayoutIsPaidWithQuestPointsOf20TimesTheMultiple()
    {
        // A gem payout of 40 is kept as given; the quest points come out at 20 × 1.29 = 25.8, read
        // back as 25.
        PlayerQuestData quest = QuestRewardCalculatorUtil.CreatePlayerQuestDataWithQuestRewards(0, 40, 2f, 1.29f, false);

        Assert.Equal((25, QuestPayoutType.Gem, 40), (quest.questPoints, quest.payoutType, quest.payoutAmount));
    }

    [Theory]
    [InlineData(10, false, 595, 60, 16, 3)]
    [InlineData(7, true, 150, 15, 4, 1)]
    public void RolledPayoutIsWeightedWithTheArenaRowTimesTheMultiple(int arena, bool graduating, int gold, int common, int rare, int epic)
    {
        var expected = new Dictionary<QuestPayoutType, int>
        {
            { QuestPayoutType.Gold, gold }, { QuestPayoutType.CommonCard, common },
            { QuestPayoutType.RareCard, rare }, { QuestPayoutType.EpicCard, epic },
        };
        var counts = new Dictionary<QuestPayoutType, int>();
        // 6400 draws make the expected counts whole numbers: 5000 gold, 1000 common, 300 rare and
        // 100 epic.
        for (int i = 0; i < 6400; i++)
        {
            PlayerQuestData quest = QuestRewardCalculatorUtil.CreatePlayerQuestDataWithQuestRewards(arena, 0, 1.5f, 1f, graduating);
            // Each payout type has a fixed amount for the given arena and graduation flag at a
            // multiple of 1.5.
            Assert.Equal(expected[quest.payoutType], quest.payoutAmount);
            counts[quest.payoutType] = counts.GetValueOrDefault(quest.payoutType) + 1;
        }
        // Weights 5 gold, 1 common, 0.3 rare, 0.1 epic of 6.4.
        Assert.InRange(counts[QuestPayoutType.Gold], 4700, 5300);
        Assert.InRange(counts[QuestPayoutType.CommonCard], 850, 1150);
        Assert.InRange(counts[QuestPayoutType.RareCard], 220, 380);
        Assert.InRange(counts[QuestPayoutType.EpicCard], 60, 140);
    }

    [Fact]
    public void CardPayoutGrantsAUnitOfTheQuestsCardRarityAndNoneOtherwise()
    {
        PlayerData player = PlayerAtArena(2);
        QuestPayoutType[] payouts = { QuestPayoutType.CommonCard, QuestPayoutType.RareCard, QuestPayoutType.EpicCard, QuestPayoutType.Gold, QuestPayoutType.Gem };
        // Quests 0 to 4 are common, rare, epic, gold and gem payouts, in that order; the second
        // argument below is the quest's index.
        player.questInfo.currentQuests = payouts.Select(p => new PlayerQuestData { payoutType = p }).ToArray();

        var commons = new HashSet<UnitType>();
        var rares = new HashSet<UnitType>();
        // 200 draws are enough for every common and every rare card to appear.
        for (int i = 0; i < 200; i++)
        {
            commons.Add(QuestRewardCalculatorUtil.CalculateCardPayoutGrant(player, 0));
            rares.Add(QuestRewardCalculatorUtil.CalculateCardPayoutGrant(player, 1));
            Assert.Equal(UnitType.Wraith, QuestRewardCalculatorUtil.CalculateCardPayoutGrant(player, 2));
        }
        Assert.Equal(Commons.OrderBy(u => u), commons.OrderBy(u => u));
        Assert.Equal(Rares.OrderBy(u => u), rares.OrderBy(u => u));
        // Gold and gem quests grant no unit.
        Assert.Equal(UnitType.None, QuestRewardCalculatorUtil.CalculateCardPayoutGrant(player, 3));
        Assert.Equal(UnitType.None, QuestRewardCalculatorUtil.CalculateCardPayoutGrant(player, 4));
    }

    [Fact]
    public void EveryListedQuestHasItsNameAndDescriptionAndAnUnlistedOneHasNone()
    {
        // Every quest type except None must have a non-empty name and description.
        foreach (QuestType questType in Enum.GetValues(typeof(QuestType)).Cast<QuestType>().Where(q => q != QuestType.None))
        {
            Assert.True(QuestNameAndDescriptionsUtility.HasValue(questType));
            QuestNameAndDescriptionsUtility.QuestNameAndDescription text = QuestNameAndDescriptionsUtility.GetQuestNameAndDescription(questType);
            Assert.NotEmpty(text.displayName);
            Assert.NotEmpty(text.description);
        }
        QuestNameAndDescriptionsUtility.QuestNameAndDescription open = QuestNameAndDescriptionsUtility.GetQuestNameAndDescription(QuestType.Open10Chests);
        Assert.Equal(("Spoils of Battle", "Open 10 chests."), (open.displayName, open.description));
        QuestNameAndDescriptionsUtility.QuestNameAndDescription none = QuestNameAndDescriptionsUtility.GetQuestNameAndDescription(QuestType.None);
        Assert.Equal((string.Empty, string.Empty), (none.displayName, none.description));

        // 200 is used as a value that is not one of the listed quest types.
        QuestType unlisted = (QuestType)200;
        Assert.False(QuestNameAndDescriptionsUtility.HasValue(unlisted));
        // An unlisted type throws KeyNotFoundException instead of returning empty text.
        Assert.Throws<KeyNotFoundException>(() => QuestNameAndDescriptionsUtility.GetQuestNameAndDescription(unlisted));
    }
}
