/// <summary>
/// Stat entry whose name, value and upgradeDelta are strings, not numbers.
/// </summary>
public struct UnitStat
{
    public UnitStatType type;
    public string name;
    public string value;
    public string upgradeDelta;
    public UnitType spawnUnitType;
}
