/// <summary>
/// Enumerates adventure kinds with implicit values from zero, so None is the default and reordering
/// changes every later member's number.
/// </summary>
public enum AdventureType
{
    None,
    MasterOfRangeAdventures,
    MasterOfShadowAdventures,
    WeightyWarlords,
    MasterCasters,
    ShadowPlusSpeed, // adventure
    BullRogFun, // adventure
    WidowMakerSpecial, // adventure
    ChipSpecial, // adventure
    MasterOfShadow, // adventure
    BuildingAndTraps, // adventure
}
