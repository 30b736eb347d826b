/// <summary>
/// An adventure: its match background and the bots of its stages, in order.
/// </summary>
public struct AdventureData
{
    public AdventureType adventureType;
    public int background;
    public BotType[] bots;
}
