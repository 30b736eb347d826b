/// <summary>
/// Rarity tiers with implicit values, Common (0) through Legendary (3).
/// </summary>
public enum Rarity
{
    Common,
    Rare,
    Epic,
    Legendary,
}
