/// <summary>
/// Badge styles with explicit values 0–2; RED_CIRCLE is the default.
/// </summary>
public enum NotificationBadgeStyle
{
    RED_CIRCLE = 0,
    GREEN_ARROW = 1,
    RED_LOCK = 2
}
