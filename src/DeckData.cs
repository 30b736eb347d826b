using System;

/// <summary>
/// A deck is only its list of cards.
/// </summary>
[Serializable]
public struct DeckData
{
    public DeckCardData[] cardDatas;
}
