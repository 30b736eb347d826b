/// <summary>
/// Modal visibility states; HIDING, not HIDDEN, is the zero default.
/// </summary>
public enum ModalState
{
    HIDING,
    HIDDEN,
    SHOWING,
    SHOWN
}
