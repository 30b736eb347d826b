/// <summary>
/// Byte-backed daily bonus states; Claimed is zero, so an unset field reads as Claimed.
/// </summary>
public enum DailyBonusState : byte
{
    Claimed = 0,
    Locked = 1,
    Unlocked = 2
}
