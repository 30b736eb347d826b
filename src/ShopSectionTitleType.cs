/// <summary>
/// Shop section title layouts; ONE_ROW is zero and the default.
/// </summary>
public enum ShopSectionTitleType
{
    ONE_ROW,
    TWO_ROW
}
