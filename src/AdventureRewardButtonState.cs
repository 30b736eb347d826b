/// <summary>
/// Reward button states numbered 0–2, with DEFAULT as the zero value.
/// </summary>
public enum AdventureRewardButtonState
{
    DEFAULT = 0,
    CLAIMABLE = 1,
    CLAIMED = 2,
}
