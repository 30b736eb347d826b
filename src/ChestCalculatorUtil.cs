using System.Collections.Generic;
using UnityEngine;

public static class ChestCalculatorUtil
{
    /// <summary>
    /// Seconds a chest takes to open once started. Training chests open almost at once; free and
    /// crown chests need no opening.
    /// </summary>
    private static Dictionary<ChestType, int> OPENING_DELAY_SECONDS = new Dictionary<ChestType, int> {
        { ChestType.TrainingFixedCommon, 5 },
        { ChestType.TrainingFixedEpicCommon, 5 },
        { ChestType.TrainingNewRare, 5 },
        { ChestType.TrainingRandom, 5 },
        { ChestType.TrainingFixedEpic, 5 },
        { ChestType.TrainingNewEpic, 5 },
        { ChestType.TrainingRandomRare, 5 },
        { ChestType.TrainingFixedCommonNewEpic, 5 },
        { ChestType.TrainingFixedCommonNewCard, 5 },
        { ChestType.Silver, 3 * 3600 },
        { ChestType.Gold, 8 * 3600 },
        { ChestType.Magic, 12 * 3600 },
        { ChestType.Giant, 12 * 3600 },
        { ChestType.SuperMagic, 24 * 3600 },
        { ChestType.Epic, 12 * 3600 },
        { ChestType.Legendary, 24 * 3600 },
        { ChestType.Free, 0 },
        { ChestType.Crown, 0 },
    };

    public static int GetChestOpeningDelay(ChestType type, PlayerData playerData)
    {
        return OPENING_DELAY_SECONDS[type];
    }

    /// <summary>
    /// A random unit of the rarity among the cards the player can get, that is the player's own.
    /// </summary>
    public static UnitType GetUnitToGrant(PlayerData playerData, int arenaLevel, Rarity rarity)
    {
        CardData[] cards = playerData.GetAccessibleCardsByRarity()[rarity];
        return cards[Random.Range(0, cards.Length)].unitType;
    }
}
