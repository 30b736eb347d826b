/// <summary>
/// Outcome of a gold confirmation; NONE is the zero default.
/// </summary>
public enum GoldConfirmationState
{
    NONE,
    SUCCESS,
    FAIL
}
