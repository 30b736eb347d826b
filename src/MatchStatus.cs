/// <summary>
/// Match phases in declared order, Initializing (0) through Finalized (5).
/// </summary>
public enum MatchStatus
{
    Initializing,
    Ready,
    Regulation,
    Overtime,
    Ended,
    Finalized
}
