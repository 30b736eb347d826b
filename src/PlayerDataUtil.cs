using System;
using System.Linq;

public static class PlayerDataUtil
{
    /// <summary>
    /// The eight cards a new player starts with: four common, three rare and one epic.
    /// </summary>
    public static readonly UnitType[] STARTING_DECK = {
        UnitType.Brute, UnitType.Archers, UnitType.Knight, UnitType.Peasants,
        UnitType.Catapult, UnitType.Rocketeer, UnitType.Hunter, UnitType.Wraith
    };

    private const int VICTORY_CHEST_SLOTS = 4;

    /// <summary>
    /// Deck cards take their index as id.
    /// </summary>
    public static DeckCardData[] CreateDeck(UnitType[] unitTypes)
    {
        return unitTypes.Select((x, i) => new DeckCardData { id = i, unitType = x }).ToArray();
    }

    public static PlayerData CreateBotPlayerData(BotData botData, int eloRank, int winStreak)
    {
        PlayerData playerData = CreatePlayerData(botData.name, botData.level, botData.deck);
        playerData.botType = botData.botType;
        playerData.eloRank = eloRank;
        playerData.winStreak = winStreak;
        return playerData;
    }

    /// <summary>
    /// A new player: level 1, still in training, holding only the starting deck, chest slots empty.
    /// </summary>
    public static PlayerData CreateStartingPlayerData()
    {
        PlayerData playerData = CreatePlayerData("Player", 1, CreateDeck(STARTING_DECK));
        playerData.firstLogin = TimeUtil.GetCurrentUTCTime();
        return playerData;
    }

    /// <summary>
    /// One deck, the default, and a card at the given level for each of its units.
    /// </summary>
    private static PlayerData CreatePlayerData(string displayName, int level, DeckCardData[] deck)
    {
        return new PlayerData {
            uuid = Guid.NewGuid().ToString(),
            displayName = displayName,
            playerLevel = level,
            availableDecks = new AvailableDecksData {
                defaultDeck = 0,
                decks = new DeckData[] { new DeckData { cardDatas = deck } }
            },
            availableCards = new CardDataCollection {
                data = deck.Select(x => new CardData { unitType = x.unitType, unitLevel = level }).ToArray()
            },
            chests = new ChestDataCollection {
                crownChests = new ChestData[0],
                freeChests = new ChestData[0],
                victoryChests = new ChestData[VICTORY_CHEST_SLOTS]
            },
            questInfo = new PlayerQuestInfo {
                currentQuests = new PlayerQuestData[0]
            },
            productsData = new PlayerProductsData {
                cards = new StoreCardData[0],
                chests = new StoreChestData[0],
                boughtCards = new UnitType[0],
                boughtArenaPacks = new string[0]
            }
        };
    }
}
