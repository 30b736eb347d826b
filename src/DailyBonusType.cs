/// <summary>
/// Daily bonus reward kinds with explicit values 0–7; NONE is zero.
/// </summary>
public enum DailyBonusType
{
    NONE = 0,
    GOLD = 1,
    BIG_GOLD = 2,
    GEM = 3,
    COMMON_CARDS = 4,
    RARE_CARDS = 5,
    EPIC_CARD = 6,
    MYTHIC_CHEST = 7
}
