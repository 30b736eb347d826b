using System;

/// <summary>
/// A unit's card data: its rarity and what it costs to deploy.
/// </summary>
[Serializable]
public struct UnitData
{
    public Rarity rarity;
    public float energyCost;
}
