/// <summary>
/// Skull chest states; NONE is zero and the default value.
/// </summary>
public enum SkullChestState
{
    NONE,    
    WAITING,
    PROGRESS,
    OPENABLE,
    ANIMATING
}
