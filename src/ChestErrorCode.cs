/// <summary>
/// Byte-backed chest error codes where None is 1, distinct from the zero Null.
/// </summary>
public enum ChestErrorCode : byte
{
    Null = 0,
    None = 1,
    InvalidChestIndex = 2,
    EmptyChestSlot = 3,
    UnlockAlreadyStarted = 4,
    AnotherChestUnlocking = 5,
}
