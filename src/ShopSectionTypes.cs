/// <summary>
/// Byte-backed shop sections; None is zero, Gold is four.
/// </summary>
public enum ShopSectionTypes : byte
{
    None,
    Cards,
    Chests,
    Diamonds,
    Gold
}
