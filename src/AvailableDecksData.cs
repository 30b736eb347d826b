/*
 * Serializable struct pairing an array of decks with a defaultDeck integer.
 */
using System;

[Serializable]
public struct AvailableDecksData
{
    public int defaultDeck;
    public DeckData[] decks;
}
