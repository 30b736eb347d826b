/// <summary>
/// Replace-quest modal modes; YES is zero and thus the default.
/// </summary>
public enum ReplaceQuestModalState
{
    YES,
    PROCESS
}
