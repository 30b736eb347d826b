/// <summary>
/// Player kinds with implicit values; Normal is zero, Bot is four.
/// </summary>
public enum PlayerType
{
    Normal,
    Test,
    Host0,
    Host1,
    Bot
}
