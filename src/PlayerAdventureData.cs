using System;

/// <summary>
/// The player's progress in one adventure; the arrays hold one entry per stage.
/// </summary>
[Serializable]
public struct PlayerAdventureData
{
    public AdventureType adventureType;
    public AdventureProgress[] progressData;
    public bool isNew;
    public bool[] claimedReward;
    public bool[] grantedReward;
}
