/// <summary>
/// Toast positions; TOP is zero, MIDDLE comes last at two.
/// </summary>
public enum QuestToastPositionType
{
    TOP,
    BOTTOM,
    MIDDLE
}
