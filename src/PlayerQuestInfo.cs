/*
 * Serializable state of a player's quests: the current and previous quests, the quest chest,
 * points, cycle position and claim count.
 */
using System;

[Serializable]
public struct PlayerQuestInfo
{
    public float expirationTime;
    public PlayerQuestData previousQuest;
    /// <summary>
    /// New player data starts this as an empty array.
    /// </summary>
    public PlayerQuestData[] currentQuests;
    public ChestData questChest;
    public int questPoints;
    public int questChestCycle;
    public int indexInCycle;
    public int currentQuestSequenceNumber;
    public int claimedQuestCount;
}
