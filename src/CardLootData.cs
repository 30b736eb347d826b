using System;

/// <summary>
/// Cards of one unit granted from a chest; isNew marks a unit the player did not own before.
/// </summary>
[Serializable]
public struct CardLootData
{
    public UnitType unitType;
    public int num;
    public bool isNew;
}
