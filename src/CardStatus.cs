/// <summary>
/// Card states with implicit values; Available is zero and the default.
/// </summary>
public enum CardStatus
{
    Available,
    Shown,
    Cooldown,
    Highlighted,
    Moved,
    Deploying,
    NotAvailable,
    Locked
}
