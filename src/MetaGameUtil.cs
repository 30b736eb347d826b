public static class MetaGameUtil
{
    /// <summary>
    /// Legendary cards and chests appear from this arena level on.
    /// </summary>
    public const int MIN_ARENA_LEVEL_W_LEGENDARY_CARD = 4;

    /// <summary>
    /// Sets the player's level and every card's level to the given level.
    /// </summary>
    public static void ChangePlayerAndCardLevelTo(PlayerData playerData, int level)
    {
        playerData.playerLevel = level;
        for (int i = 0; i < playerData.availableCards.data.Length; i++)
        {
            playerData.availableCards.data[i].unitLevel = level;
        }
    }
}
