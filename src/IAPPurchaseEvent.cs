/// <summary>
/// The stage a successful store purchase has reached when it is reported.
/// </summary>
public enum IAPPurchaseEvent
{
    PROCESSING_PURCHASE,
    BEING_VALIDATED
}
