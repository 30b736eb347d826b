/// <summary>
/// Quest button modes; COLLECT is zero, so it is the default.
/// </summary>
public enum QuestButtonState
{
    COLLECT,
    PROCESS
}
