/// <summary>
/// Currency kinds with implicit values; NONE is zero and the default.
/// </summary>
public enum CurrencyType
{
    NONE,
    GOLD,
    DIAMONDS
}
