/// <summary>
/// Player data categories; DisplayName is zero and the default value.
/// </summary>
public enum PlayerDataType
{
    DisplayName,
    Stats,
    Gold,
    Gem,
    Internal
}
