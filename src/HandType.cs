/// <summary>
/// Hand behaviours with implicit values; IncrementalNoSort is the zero default.
/// </summary>
public enum HandType
{
    IncrementalNoSort,
    Cooldown
}
