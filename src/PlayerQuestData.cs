using System;

/// <summary>
/// One quest: what to do, how far the player got and what it pays.
/// </summary>
[Serializable]
public struct PlayerQuestData
{
    public QuestType questType;
    public UnitType questUnitType;
    public int targetActionCount;
    public int questGenerationTime;
    public string name;
    public string description;
    public int questPoints;
    public QuestPayoutType payoutType;
    public int payoutAmount;
    public int completedActionsCount;
    public bool isNew;
}
