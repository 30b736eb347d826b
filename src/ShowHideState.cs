/// <summary>
/// Visibility transition states; NONE is zero, then HIDING through SHOWN.
/// </summary>
public enum ShowHideState {
    NONE,
    HIDING,
    HIDDEN,
    SHOWING,
    SHOWN
}
