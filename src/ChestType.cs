/// <summary>
/// Byte-backed chest kinds with explicit codes 0–18, None being zero; two training kinds take 17
/// and 18 after Crown instead of joining 1–7.
/// </summary>
public enum ChestType : byte
{
    None = 0,
    TrainingFixedCommon = 1,
    TrainingFixedEpicCommon = 2,
    TrainingNewRare = 3,
    TrainingRandom = 4,
    TrainingFixedEpic = 5,
    TrainingNewEpic = 6,
    TrainingRandomRare = 7,
    Silver = 8,
    Gold = 9,
    Magic = 10,
    Giant = 11,
    SuperMagic = 12,
    Epic = 13,
    Legendary = 14,
    Free = 15,
    Crown = 16,
    TrainingFixedCommonNewEpic = 17,
    TrainingFixedCommonNewCard = 18
}
