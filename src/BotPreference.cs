/// <summary>
/// Three choices between bot, player, or both; BotOnly is zero and the default.
/// </summary>
public enum BotPreference
{
    BotOnly,
    PlayerOnly,
    BotAndPlayer
}
