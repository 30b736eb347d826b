/// <summary>
/// Hint kinds with implicit values; NONE is zero and the default.
/// </summary>
public enum HintType
{
    NONE,
    GO_TO_BATTLE,
    UNLOCK_VICTORY_CHEST,
    OPEN_FREE_CHEST,
    CLAIM_QUEST,
    UPGRADE_A_CARD,
    PLAY_NEW_ADVENTURE,
    OPEN_SKULL_CHEST,
    OPEN_VICTORY_CHEST,
    PLAY_FIRST_ADVENTURE
}
