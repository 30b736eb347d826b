using System.Collections.Generic;

/// <summary>
/// The unit table: rarity and energy cost of every unit that a deck or a card collection in the
/// game holds. A unit missing here throws KeyNotFoundException.
/// </summary>
public static class DataLoader
{
    private static Dictionary<UnitType, UnitData> UNITS = new Dictionary<UnitType, UnitData> {
        { UnitType.Brute, new UnitData { rarity = Rarity.Common, energyCost = 3f } },
        { UnitType.Archers, new UnitData { rarity = Rarity.Common, energyCost = 3f } },
        { UnitType.Knight, new UnitData { rarity = Rarity.Common, energyCost = 3f } },
        { UnitType.Peasants, new UnitData { rarity = Rarity.Common, energyCost = 3f } },
        { UnitType.Darts, new UnitData { rarity = Rarity.Common, energyCost = 2f } },
        { UnitType.Arrows, new UnitData { rarity = Rarity.Common, energyCost = 3f } },
        { UnitType.Cannon, new UnitData { rarity = Rarity.Common, energyCost = 3f } },
        { UnitType.Catapult, new UnitData { rarity = Rarity.Rare, energyCost = 4f } },
        { UnitType.Rocketeer, new UnitData { rarity = Rarity.Rare, energyCost = 4f } },
        { UnitType.Hunter, new UnitData { rarity = Rarity.Rare, energyCost = 4f } },
        { UnitType.Fireball, new UnitData { rarity = Rarity.Rare, energyCost = 4f } },
        { UnitType.GuardDog, new UnitData { rarity = Rarity.Rare, energyCost = 3f } },
        { UnitType.Wraith, new UnitData { rarity = Rarity.Epic, energyCost = 4f } },
        { UnitType.Freeze, new UnitData { rarity = Rarity.Epic, energyCost = 4f } },
        { UnitType.GiantSpider, new UnitData { rarity = Rarity.Epic, energyCost = 6f } },
        { UnitType.Goliath, new UnitData { rarity = Rarity.Epic, energyCost = 7f } },
    };

    /// <summary>
    /// Rarity and energy cost are the same at every level, so level and pct (the share of that
    /// level the unit plays at) leave them as they are.
    /// </summary>
    public static UnitData LoadUnitData(UnitType type, int level, float pct)
    {
        return UNITS[type];
    }
}
