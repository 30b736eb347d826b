/// <summary>
/// Top button kinds; TIP is zero, DAILY_BONUS is two.
/// </summary>
public enum TopButtonType
{
    TIP,
    ADVENTURE,
    DAILY_BONUS
}
