/// <summary>
/// Tutorial steps in declared order ending in COMPLETE; OPEN_CHEST is zero.
/// </summary>
public enum InitialTutorialStep
{
    OPEN_CHEST,
    UPGRADE_CARD,
    GO_TO_BATTLE,
    COMPLETE
}
