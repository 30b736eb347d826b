/// <summary>
/// Deck card kinds with implicit values; Deck is the zero default.
/// </summary>
public enum DeckCardType
{
    Deck,
    Collection,
    SelectedCard,
    NotFound,
    General
}
