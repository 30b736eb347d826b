/// <summary>
/// Byte-backed match result; Me is zero, so unset means Me.
/// </summary>
public enum MatchWinner : byte
{
    Me,
    Opponent,
    Draw
}
