/// <summary>
/// Kept for each connection's session; nothing in the match reads it.
/// </summary>
public class PlayerDirtyState
{
}
