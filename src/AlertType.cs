/// <summary>
/// Alert severities numbered 0–2, rising from Info to Error.
/// </summary>
public enum AlertType
{
    Info = 0,
    Warning = 1,
    Error = 2
}
