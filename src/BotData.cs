/// <summary>
/// A bot opponent: its name, the level of its cards, its deck and whether it may deploy without
/// the energy and hand rules.
/// </summary>
public class BotData
{
    public BotType botType;
    public string name;
    public int level;
    public bool canViolateDeploymentRules;
    public DeckCardData[] deck;
}
