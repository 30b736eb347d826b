/// <summary>
/// One card of a ship's deck in a match: the deck card's id, the card with its level and the
/// unit it deploys.
/// </summary>
public class ShipCard {
    public int id;
    public CardData cardData;
    public int unitLevel;
    public UnitData unitData;
}
