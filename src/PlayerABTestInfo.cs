using System;

/// <summary>
/// Two independent lists: the A/B tests the player is in and the cohorts assigned.
/// </summary>
[Serializable]
public struct PlayerABTestInfo
{
    public string[] testTypes;
    public string[] cohorts;
}
