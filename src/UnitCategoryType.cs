/// <summary>
/// Unit category types; None is zero, Trap is four.
/// </summary>
public enum UnitCategoryType
{
    None,
    Troop,
    Spell,
    Building,
    Trap,
}
