/// <summary>
/// Purchase progress states; NONE is zero and the default.
/// </summary>
public enum PurchaseState
{
    NONE,
    PENDING,
    SUCCESS,
    FAILURE
}
