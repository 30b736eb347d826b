/// <summary>
/// Ids of the game's own network messages. They start above the engine's MsgType.Highest so that
/// they never clash with the engine's ids.
/// </summary>
public enum NetworkMessageType : short
{
    SetBotDisplayName = 100,
    PlayerControllerReady,
    MatchState,
    CardState,
    UnitState,
    OpponentPlayerData,
    FailClient,
    ClaimGems
}
