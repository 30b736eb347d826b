using System;

/// <summary>
/// One player's result of a match: the winner as that player sees it, points, rank change and
/// what was won.
/// </summary>
[Serializable]
public class MatchResultData
{
    public string playerUUID;
    public MatchWinner winner;
    public int points;
    public bool hasBoarded;
    public int pointsUsed;
    public int rankDelta;
    public int goldWon;
    public ChestData chestWon;
    public int chestWonIdx;
    public int arenaLvlChange;
    public bool isAdventureMatch;
    public BotType adventureBotType;
    public int adventureScoreDelta;
}
