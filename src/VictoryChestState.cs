/// <summary>
/// Byte-backed victory chest states; Empty, not None, is zero.
/// </summary>
public enum VictoryChestState : byte
{
    Empty,
    Locked,
    Unlockable,
    Unlocking,
    Openable,
    None
}
