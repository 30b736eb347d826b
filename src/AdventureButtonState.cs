/// <summary>
/// Three explicit adventure button states; DEFAULT is zero and so the default.
/// </summary>
public enum AdventureButtonState
{
    DEFAULT = 0,
    SELECTED = 1,
    LOCKED = 2,
}
