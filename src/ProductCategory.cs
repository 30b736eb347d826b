/// <summary>
/// Byte-backed store product categories with explicit values 0–6.
/// </summary>
public enum ProductCategory : byte
{
    GoldPack = 0,
    GemPack = 1,
    Card = 2,
    Chest = 3,
    ChestBoost = 4,
    ArenaPack = 5,
    TimeBasedPack = 6
}
