using System;

/// <summary>
/// One card the player owns: its unit, level and the spare cards held toward the next upgrade.
/// </summary>
[Serializable]
public struct CardData
{
    /// <summary>
    /// Cards needed to go from level n to n + 1 sit at index n - 1, so a level 1 card needs 2.
    /// </summary>
    private static readonly int[] UPGRADE_CARD_COUNTS = { 2, 4, 10, 20, 50, 100, 200, 400, 800, 1000, 2000, 5000 };

    public UnitType unitType;
    public int unitLevel;
    public int numAvailable;
    public bool isNew;

    public int GetNextUpgradeCardCount()
    {
        return UPGRADE_CARD_COUNTS[unitLevel - 1];
    }
}
