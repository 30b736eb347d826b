/// <summary>
/// Toast lifecycle states; NONE is zero and the default value.
/// </summary>
public enum QuestToastState
{
    NONE,
    SHOWING,
    ANIMATING,
    HIDING,
    HIDDEN
}
