/*
 * Writes the game's messages and player data with NetworkWriter, reads them back with
 * NetworkReader.ReadMessage, and compares sent and read objects with strict Assert.Equivalent.
 * Other tests splice bad length or count prefixes into the written bytes and expect
 * IndexOutOfRangeException. Some pass PlayerController state through OnSerialize and
 * OnDeserialize, or call a client handler directly in a loaded scene, and check which ship is
 * seated. RichPlayer sets most player fields away from their defaults, so a field that fails to
 * round-trip shows up as a difference. Chest times are built relative to the current time because
 * the response message turns them into seconds left.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The game's messages and player data on the engine's networking: what one side writes, the
/// other reads back as it was written.
/// </summary>
public class WireTests : GameTest
{
    [Fact]
    public void PlayerData_RoundTripsWithDecksCardsChestsQuestsAndStoredCatalog()
    {
        // The current time is passed in so the chest unlock times are relative to it.
        PlayerData sent = RichPlayer(TimeUtil.GetCurrentUTCTime());

        PlayerData read = RoundTrip<PlayerData>(sent);

        // Strict equivalence compares every member, nested arrays included.
        Assert.Equivalent(sent, read, true);
        // Spot checks confirm that the non-default parts really arrived.
        Assert.Equal(2, read.availableDecks.decks.Length);
        Assert.Equal(3, read.productsData.cards.Length);
        Assert.Equal(ChestType.Giant, read.productsData.chests[0].chestType);
        Assert.Equal("Kill a hundred", read.questInfo.currentQuests[0].name);
    }

    [Fact]
    public void BotPlayerDataBytes_RebuildTheBotOnAClientThatTheServerSpawnsItFor()
    {
        // Host: InstantiateBot writes the training bot's data into playerDataByteArray.
        MatchScene.LoadHostMatch();
        Run(1f);
        PlayerController bot = UnityEngine.Object.FindObjectsOfType<PlayerController>().Single(x => x.botType != BotType.None);
        PlayerData botData = bot.shipController.playerData;
        int botID = bot.id;
        // The bot's data, id and spawn bytes are captured before the reset destroys the host
        // scene.
        byte[] initialState = InitialState(bot);

        // Client: the spawned bot rebuilds its data in OnStartClient and is seated on ship 1.
        Engine.Reset();
        MatchSceneController scene = LoadMatch(BuildMode.Client);
        // The client builds the bot from the host's spawn bytes, just as a spawn from a server
        // would.
        ClientScene.SpawnFromServer(GameNetworkManager.instance.playerPrefab, initialState, false);
        Run(0.1f);

        ShipController ship = scene.shipControllers[1];
        Assert.Equivalent(botData, ship.playerData, true);
        Assert.Equal(botID, ship.playerID);
        // The bot's name also reaches the label of seat 1.
        Assert.Equal(botData.displayName, Label(scene, "PlayerName1").text);
    }

    [Fact]
    public void PlayerResponseMessage_GivesEachChestTheSecondsLeftToUnlock()
    {
        int now = TimeUtil.GetCurrentUTCTime();
        PlayerData player = RichPlayer(now);

        // The response is built with newPlayerLevel 8 and chestIdx 2; its two null arguments leave
        // those parts out.
        PlayerResponseMessage read = RoundTrip<PlayerResponseMessage>(new PlayerResponseMessage(player, null, null, 8, 2));

        ChestDataCollection chests = read.playerData.chests;
        // Up to five seconds may pass between building the player and writing the message, so the
        // ranges start five seconds below the full delay.
        Assert.InRange(chests.freeChests[0].unlockDelay, 95f, 100f);           // in the future
        Assert.Equal(0f, chests.freeChests[1].unlockDelay);                    // in the past
        Assert.InRange(chests.crownChests[0].unlockDelay, 3595f, 3600f);
        Assert.InRange(chests.victoryChests[0].unlockDelay, 3 * 3600 - 65f, 3 * 3600 - 60f); // Silver started a minute ago
        Assert.Equal(0f, chests.victoryChests[1].unlockDelay);                 // Gold opened long ago
        // A chest with neither an unlock time nor a start time, and the empty slot, both read -1.
        Assert.Equal(-1f, chests.victoryChests[2].unlockDelay);                // not started
        Assert.Equal(-1f, chests.victoryChests[3].unlockDelay);                // empty slot
        Assert.Equal(8, read.newPlayerLevel);
        Assert.Equal(2, read.chestIdx);
    }

    // Bits: 1 player data, 2 chest loot, 4 card upgrade, 8 product id, 16 quest, 32 adventure,
    // 64 daily bonus reward.
    [Theory]
    [InlineData(0)]
    [InlineData(127)]
    public void PlayerResponseMessage_RoundTripsWithAndWithoutEachOptionalPart(int parts)
    {
        PlayerResponseMessage sent = new PlayerResponseMessage();
        sent.newPlayerLevel = 5;
        sent.chestIdx = 3;
        // 0 sends no optional part and 127 sends all seven.
        if ((parts & 1) != 0) sent.playerData = RichPlayer(TimeUtil.GetCurrentUTCTime());
        if ((parts & 2) != 0) sent.chestLootData = new ChestLootData {
            numGold = 120, numGems = 4, questPoints = 9,
            cardLoots = new[] { new CardLootData { unitType = UnitType.Knight, num = 6, isNew = true }, new CardLootData { unitType = UnitType.Wraith, num = 1 } } };
        if ((parts & 4) != 0) sent.cardUpgradeData = new CardUpgradeData();
        if ((parts & 8) != 0) sent.productId = "gems_500";
        if ((parts & 16) != 0) sent.questReward = new QuestReward();
        if ((parts & 32) != 0) sent.adventureReward = new AdventureReward();
        if ((parts & 64) != 0) sent.dailyBonusReward = new DailyBonusRewardMessage();

        PlayerResponseMessage read = RoundTrip<PlayerResponseMessage>(sent);

        // With parts=0 both sides are null, and the equivalence still holds.
        Assert.Equivalent(sent.playerData, read.playerData, true);
        Assert.Equivalent(sent.chestLootData, read.chestLootData, true);
        Assert.Equal(sent.cardUpgradeData != null, read.cardUpgradeData != null);
        Assert.Equal(sent.productId, read.productId);
        Assert.Equal(sent.questReward != null, read.questReward != null);
        Assert.Equal(sent.adventureReward != null, read.adventureReward != null);
        Assert.Equal(sent.dailyBonusReward != null, read.dailyBonusReward != null);
        Assert.Equal(5, read.newPlayerLevel);
        Assert.Equal(3, read.chestIdx);
    }

    [Fact]
    public void MatchStateMsg_RoundTrips()
    {
        MatchStateMsg sent = new MatchStateMsg {
            type = MatchStateMsg.MsgType.Finalized, matchTime = 187.25f, points = 3, batchID = 41,
            clientOperatingTimes = new[] { 1.5f, 2.25f }, clientProcessMsgDelays = new[] { 0.05f },
            status = MatchStatus.Finalized, scores = new[] { 2, 1 }, isPaused = true, replaceUnits = true,
            regulationDuration = 180f, energyIncrementDelay = 2.8f, overTimeDuration = 60f, defenseLvlPct = 0.75f,
            matchEnergyPerSecond = 0.36f,
            matchResults = new[] {
                new MatchResultData { playerUUID = "a-1", winner = MatchWinner.Me, points = 2, hasBoarded = true, pointsUsed = 1,
                    rankDelta = 28, goldWon = 15, chestWon = new ChestData { chestType = ChestType.Silver, chestLevel = 4, unlockDelay = 10800f },
                    chestWonIdx = 2, arenaLvlChange = 1, isAdventureMatch = true, adventureBotType = BotType.MasterCasters5, adventureScoreDelta = 3 },
                new MatchResultData { playerUUID = "b-2", winner = MatchWinner.Opponent, points = 1, rankDelta = -27, arenaLvlChange = -1 } }
        };

        MatchStateMsg read = RoundTrip<MatchStateMsg>(sent);

        Assert.Equivalent(sent, read, true);
        // playerID is never set on the sent message, yet it reads back as -1.
        Assert.Equal(-1, read.playerID);
    }

    [Theory]
    [InlineData(UnitStateMsg.MsgType.UnitHealthChange)]
    [InlineData(UnitStateMsg.MsgType.Attack)]
    [InlineData(UnitStateMsg.MsgType.DeployUnit)]
    [InlineData(UnitStateMsg.MsgType.FullStateSync)]
    public void UnitStateMsg_RoundTripsTheFieldsItsTypeCarries(UnitStateMsg.MsgType type)
    {
        // Each type carries its own groups of fields, and all of them must survive the trip.
        UnitStateMsg sent = UnitMsg(type);

        Assert.Equivalent(sent, RoundTrip<UnitStateMsg>(sent), true);
    }

    [Theory]
    [InlineData(int.MaxValue)]
    [InlineData(-1)]
    public void UnitStateMsg_RefusesALengthPrefixPastTheBytesLeft(int badLength)
    {
        UnitStateMsg msg = UnitMsg(UnitStateMsg.MsgType.Attack);
        msg.targetIDs = new int[0];
        // The target list's length prefix ends the message; it is replaced by a bad one and two
        // targets follow.
        byte[] head = Bytes(msg).SkipLast(Int(0).Length).ToArray();
        // The bad prefix is followed by two targets, 4 and 9; both a huge length and a negative
        // one must throw.
        byte[] bytes = head.Concat(Int(badLength)).Concat(Int(4)).Concat(Int(9)).ToArray();

        Assert.Throws<IndexOutOfRangeException>(() => new NetworkReader(bytes).ReadMessage<UnitStateMsg>());
    }

    [Fact]
    public void OpponentPlayerDataMsg_FromTheServerSeatsTheOpponentOnTheClient()
    {
        MatchSceneController scene = LoadMatch(BuildMode.Client);
        PlayerData opponent = RichPlayer(TimeUtil.GetCurrentUTCTime());
        byte[] bytes = Bytes(new OpponentPlayerDataMsg { playerID = 7, playerData = opponent });

        // The message is handed to the client's handler as if the server had sent it; the 0 is
        // passed as the handler's last argument.
        NetworkManager.singleton.client.connection.InvokeHandler((short)NetworkMessageType.OpponentPlayerData, new NetworkReader(bytes), 0);

        ShipController ship = scene.shipControllers[1];
        Assert.Equal(7, ship.playerID);
        Assert.Equivalent(opponent, ship.playerData, true);
        // "Ana" is RichPlayer's display name, shown on seat 1.
        Assert.Equal("Ana", Label(scene, "PlayerName1").text);
    }

    [Fact]
    public void ProductCatalogData_RoundTripsEveryProductKind()
    {
        MatchScene.LoadHostMatch();
        PlayerData player = RichPlayer(TimeUtil.GetCurrentUTCTime());
        ProductCatalogData sent = ProductCatalog.instance.GetAllProducts(player, true);
        // Each list is checked to be non-empty first, so the element-by-element comparisons below
        // are not trivially true.
        Assert.All(new ProductData[][] { sent.gemProducts, sent.goldProducts, sent.cardProducts, sent.chestProducts, sent.chestBoostProducts, sent.arenaPacks },
            products => Assert.NotEmpty(products));

        ProductCatalogData read = RoundTrip<ProductCatalogData>(sent);

        Assert.Equal(sent.gemProducts, read.gemProducts);
        Assert.Equal(sent.goldProducts, read.goldProducts);
        Assert.Equal(sent.cardProducts, read.cardProducts);
        Assert.Equal(sent.chestProducts, read.chestProducts);
        Assert.Equal(sent.chestBoostProducts, read.chestBoostProducts);
        Assert.Equal(sent.arenaPacks, read.arenaPacks);
        Assert.Equal(sent.lastGenerationTime, read.lastGenerationTime);
        Assert.Equal(sent.secondsRemainingTillExpiration, read.secondsRemainingTillExpiration);
        // A freshly generated catalog still reads as newly generated on the other side.
        Assert.True(read.isNewlyGenerated);
    }

    [Theory]
    [InlineData(int.MaxValue)]
    [InlineData(-1)]
    public void ProductCatalogData_RefusesACountPastTheBytesLeft(int badCount)
    {
        ProductCatalogData catalog = new ProductCatalogData { goldProducts = new[] { new GoldProductData { productId = "gold_1", goldCount = 1000, gemCost = 60 } } };
        // The gem count opens the message.
        byte[] bytes = Int(badCount).Concat(Bytes(catalog).Skip(Int(0).Length)).ToArray();

        Assert.Throws<IndexOutOfRangeException>(() => new NetworkReader(bytes).ReadMessage<ProductCatalogData>());
    }

    [Fact]
    public void PlayerController_InitialStateCarriesReconnectValidIdAndPlayerDataBytes()
    {
        MatchScene.LoadHostMatch();
        Run(0.5f);
        PlayerController server = UnityEngine.Object.FindObjectsOfType<PlayerController>().Single(x => x.isLocalPlayer);
        // Non-default values are set through the Network-prefixed setters, so the initial state
        // shows them.
        server.NetworkisReconnect = true;
        server.NetworkisValid = false;

        PlayerController client = UnityEngine.Object.Instantiate(GameNetworkManager.instance.playerPrefab).GetComponent<PlayerController>();
        // true marks the bytes as an initial spawn state.
        client.OnDeserialize(new NetworkReader(InitialState(server)), true);

        Assert.True(client.isReconnect);
        Assert.False(client.isValid);
        Assert.Equal(server.id, client.id);
        // The byte lists are compared index by index through their Count and indexer.
        Assert.Equal(Enumerable.Range(0, server.playerDataByteArray.Count).Select(i => server.playerDataByteArray[i]),
            Enumerable.Range(0, client.playerDataByteArray.Count).Select(i => client.playerDataByteArray[i]));
        Assert.NotEqual(0, client.playerDataByteArray.Count);
    }

    [Fact]
    public void PlayerController_UpdateCarriesOnlyTheChangedSyncVars()
    {
        MatchScene.LoadHostMatch();
        Run(0.5f);
        PlayerController server = UnityEngine.Object.FindObjectsOfType<PlayerController>().Single(x => x.isLocalPlayer);
        PlayerController client = UnityEngine.Object.Instantiate(GameNetworkManager.instance.playerPrefab).GetComponent<PlayerController>();
        client.OnDeserialize(new NetworkReader(InitialState(server)), true);

        // With no dirty bits, OnSerialize reports nothing to send, and reading that update leaves
        // the client's defaults alone.
        server.ClearAllDirtyBits();
        NetworkWriter unchanged = new NetworkWriter();
        Assert.False(server.OnSerialize(unchanged, false));
        client.OnDeserialize(new NetworkReader(unchanged.AsArray()), false);
        Assert.False(client.isReconnect);
        Assert.True(client.isValid);

        // Setting one value marks it dirty; the update sets isReconnect while isValid and id keep
        // their values.
        server.NetworkisReconnect = true;
        NetworkWriter changed = new NetworkWriter();
        Assert.True(server.OnSerialize(changed, false));
        client.OnDeserialize(new NetworkReader(changed.AsArray()), false);
        Assert.True(client.isReconnect);
        Assert.True(client.isValid);
        Assert.Equal(server.id, client.id);
    }

    // ---- helpers ----

    static T RoundTrip<T>(MessageBase msg) where T : MessageBase, new()
    {
        // T is the type read back; these tests use the same type that was written.
        return new NetworkReader(Bytes(msg)).ReadMessage<T>();
    }

    static byte[] Bytes(MessageBase msg)
    {
        NetworkWriter writer = new NetworkWriter();
        writer.Write(msg);
        return writer.AsArray();
    }

    static byte[] Int(int value)
    {
        // Used as the width of an encoded int, and as a prefix, when splicing bytes.
        NetworkWriter writer = new NetworkWriter();
        writer.Write(value);
        return writer.AsArray();
    }

    // The state a server sends with the spawn of a PlayerController.
    static byte[] InitialState(PlayerController controller)
    {
        NetworkWriter writer = new NetworkWriter();
        // true asks for the initial state, the same form as the spawn bytes.
        controller.OnSerialize(writer, true);
        return writer.AsArray();
    }

    // A player with two decks, leveled cards, every chest list (unlocking relative to now),
    // quests and a stored daily catalog.
    static PlayerData RichPlayer(int now)
    {
        PlayerData player = PlayerDataUtil.CreateStartingPlayerData();
        player.displayName = "Ana";
        player.playerLevel = 7;
        player.botType = BotType.MasterCasters5;
        player.eloRank = 1450;
        player.winStreak = 3;
        player.arenaLevel = 4;
        player.trainingMatchesWon = 9;
        player.numMatches = 60;
        player.availableDecks.defaultDeck = 1;
        player.availableDecks.decks = new[] {
            player.availableDecks.decks[0],
            new DeckData { cardDatas = PlayerDataUtil.CreateDeck(PlayerDataUtil.STARTING_DECK.Reverse().ToArray()) } };
        player.availableCards.data[2].unitLevel = 3;
        player.availableCards.data[2].numAvailable = 17;
        player.availableCards.data[2].isNew = true;
        player.chests = new ChestDataCollection {
            trainingChestIdx = 2, crownChestGemDropIdx = 1, freeChestGemDropIdx = 3, nextSMCChestIdx = 40,
            nextEpicChestIdx = 55, nextLegendaryChestIdx = 210, victoryChestCycleIdx = 5,
            freeChests = new[] { Chest(ChestType.Free, now + 100, 0), Chest(ChestType.Free, now - 5, 0) },
            crownChests = new[] { Chest(ChestType.Crown, now + 3600, 0) },
            victoryChests = new[] { Chest(ChestType.Silver, 0, now - 60), Chest(ChestType.Gold, 0, now - 9 * 3600),
                Chest(ChestType.Giant, 0, 0), Chest(ChestType.None, 0, now) }
        };
        player.questInfo = new PlayerQuestInfo {
            expirationTime = 86400.5f, previousQuest = Quest(QuestType.Play10Matches, UnitType.None, "Play ten"),
            currentQuests = new[] { Quest(QuestType.Kill100Enemies, UnitType.None, "Kill a hundred"), Quest(QuestType.PlayUnitYXTimes, UnitType.Knight, "Play Knight") },
            questChest = Chest(ChestType.Magic, now + 50, 0), questPoints = 40, questChestCycle = 2, indexInCycle = 1,
            currentQuestSequenceNumber = 12, claimedQuestCount = 3
        };
        // Generates and stores card and chest offers and sets the generation time. That call
        // resets the bought flags, so they are set again afterwards to give them non-default
        // values.
        CardCatalogUtil.GetCardProductsForSale(player, true);
        ChestCatalogUtil.GetPlayerChests(player, true);
        player.SetCatalogGenerationTimeAndResetBoughtProducts();
        player.productsData.hasBoughChest = true;
        player.productsData.boughtCards = new[] { UnitType.Knight };
        player.productsData.boughtArenaPacks = new[] { "arena_pack_2" };
        return player;
    }

    static ChestData Chest(ChestType type, int unlockTime, int unlockStartTime)
    {
        return new ChestData { chestType = type, chestLevel = 4, unlockTime = unlockTime, points = 7, unlockStartTime = unlockStartTime };
    }

    static PlayerQuestData Quest(QuestType type, UnitType unit, string name)
    {
        // Fixed values are filled in so a quest that fails to round-trip shows up in the
        // comparison.
        return new PlayerQuestData { questType = type, questUnitType = unit, targetActionCount = 10, questGenerationTime = 1700000000,
            name = name, description = name + " times", questPoints = 20, payoutType = QuestPayoutType.Gold, payoutAmount = 150,
            completedActionsCount = 4, isNew = true };
    }

    // A unit state message with the base fields and the groups of fields its type carries; the
    // lists it does not carry are as a reader leaves them.
    static UnitStateMsg UnitMsg(UnitStateMsg.MsgType type)
    {
        UnitStateMsg msg = new UnitStateMsg { type = type, playerID = 1, unitID = 23, matchTime = 42.5f, shipID = 1, x = -3.25f,
            laneID = 2, isFacingBase = true, health = 87.5f, targetIDs = new int[0], randomInts = new int[0] };
        // Attack carries targets; DeployUnit and FullStateSync share the unit type, level and
        // random ints. DeployUnit also carries the parent and deploy duration, and FullStateSync
        // carries every remaining status and timer field.
        if (type == UnitStateMsg.MsgType.Attack)
        {
            msg.targetID = 17;
            msg.targetIDs = new[] { 17, 18, 30 };
        }
        if (type == UnitStateMsg.MsgType.DeployUnit || type == UnitStateMsg.MsgType.FullStateSync)
        {
            msg.unitType = UnitType.Knight;
            msg.unitLevel = 3;
            msg.unitLvlPct = 0.8f;
            msg.randomInts = new[] { 5, -9, 123456 };
        }
        if (type == UnitStateMsg.MsgType.DeployUnit)
        {
            msg.parentUnitID = 11;
            msg.deployDuration = 1.2f;
        }
        if (type == UnitStateMsg.MsgType.FullStateSync)
        {
            msg.batchID = 6; msg._status = UnitStatus.Deploying; msg.lanePullStartMatchTime = 40f; msg.lanePullToLaneID = 1;
            msg.lanePullDestXPos = 2.5f; msg.lanePullOrigXPos = -1.5f; msg.randomIntsIdx = 2; msg.childUnitIDs = new[] { 24, 25 };
            msg.hasDeploymentMarker = true; msg.deploymentMarkerX = 1.75f; msg._isVisible = true; msg.hasBeenFound = true;
            msg.isMeleeVisionEnabled = true; msg.isRangeVisionEnabled = true; msg.isTagged = true; msg.consecutiveAttackCounter = 4;
            msg.deployTimer = 0.1f; msg.freezeTimer = 0.2f; msg.confusedTimer = 0.3f; msg.stunnedTimer = 0.4f; msg.blindTimer = 0.5f;
            msg.cloakedTimer = 0.6f; msg.obscuredTimer = 0.7f; msg.trackedTimer = 0.8f; msg.activationTimer = 0.9f;
            msg.jumpLaneTimer = 1.1f; msg.jumpLaneFirstAttackTimer = 1.2f; msg.attackDelayTimer = 1.3f; msg.lastAttackTimer = 1.4f;
            msg.finishAttackTimer = 1.5f; msg.spawnDelayTimer = 1.6f; msg.stealthDelayTimer = 1.7f; msg.lifeTimer = 1.8f;
            msg.dieAfterFirstAttackTimer = 1.9f; msg.startPosition = new Vector2(-4.5f, 2.25f); msg.spawnOrder = 8;
        }
        return msg;
    }
}
