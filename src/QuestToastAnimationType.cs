/// <summary>
/// Toast animation choices; NONE is zero, TRANSLATE is one.
/// </summary>
public enum QuestToastAnimationType
{
    NONE,
    TRANSLATE
}
