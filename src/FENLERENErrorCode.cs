/// <summary>
/// Signed-byte error codes 0–18 covering general and PlayFab errors, naming, chest, card, gold,
/// matchmaking, quest, mulligan, adventure and daily bonus problems; General is zero and the
/// default.
/// </summary>
public enum FENLERENErrorCode : sbyte
{
    General = 0,
    FENLERENServerError = 1,
    PlayFabServerError = 2,
    NameNotAvailable = 3,
    InAppropriateName = 4,
    NoChestAvailable = 5,
    ChestUnlockFailed = 6,
    NotEnoughCards = 7,
    NotEnoughGold = 8,
    CardAtMaxLevel = 9,
    AlreadyFoundMatch = 10,
    ErrorCancelingMatch = 11,
    CantLoadPlayerData = 12,
    OtherPlayerDidntJoinInTime = 13,
    ServerWaitedTooLongForPlayerInit = 14,
    InvalidQuestIndex = 15,
    MulliganCouldNotBeTaken = 16,
    IncorrectAdventureIndex = 17,
    CantClaimDailyBonus = 18,
}
