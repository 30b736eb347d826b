/// <summary>
/// Placement kinds with implicit values; Square is the zero default.
/// </summary>
public enum PlacementType
{
    Square,
    Lane,
    Center,
    MiddleLane
}
