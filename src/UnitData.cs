using System;

/// <summary>
/// A unit's card data at one level: its rarity and what it costs to deploy.
/// </summary>
[Serializable]
public struct UnitData
{
    public UnitType unitType;
    public int unitLevel;
    public float unitLvlPct;
    public Rarity rarity;
    public float energyCost;
}
