using UnityEngine.Networking;

/// <summary>
/// Part of a PlayerResponseMessage; the match carries it through without reading it.
/// </summary>
public class DailyBonusRewardMessage : MessageBase
{
}
