/// <summary>
/// Touch restriction kinds; NotAvailable is zero and thus the default.
/// </summary>
public enum TouchRestrictionType
{
    NotAvailable,
    AnyWhere,
    Standard,
    AnyLane,
    Center,
    Middle,
    MiddleLane
}
