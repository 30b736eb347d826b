/// <summary>
/// Byte-backed message codes 0–14 naming notices about chests, decks, levelling, shop, diamonds,
/// quests, store and challenges; FreeChestNotAvail is zero.
/// </summary>
public enum TextMessageType : byte
{
    FreeChestNotAvail = 0,
    SkullChestNotAvail = 1,
    NotEnoughSkulls = 2,
    OpenFirstChest = 3,
    OpenSecondChest = 4,
    ChestSlotsFullDuringTraining = 5,
    DeckNotFull = 6,
    DeckNotFullFirstMatch = 7,
    LearnToLevelUp = 8,
    ShopNotAvailable = 9,
    DiamondsComingSoon = 10,
    NeedQuestPoints = 11,
    OneQuestPerDay = 12,
    StoreNotInitialized = 13,
    ChallengesNotAvailable = 14
}
