/// <summary>
/// Byte-backed panel kinds; Deck, not Home, is the zero value.
/// </summary>
public enum PanelType : byte
{
    Deck,
    Home,
    Adventure,
    Shop
}
