/// <summary>
/// Byte-backed quest reward kinds numbered 0–5; None is zero.
/// </summary>
public enum QuestPayoutType : byte
{
    None = 0,
    Gem = 1,
    Gold = 2,
    CommonCard = 3,
    RareCard = 4,
    EpicCard = 5
}
