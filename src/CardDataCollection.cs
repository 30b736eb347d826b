/*
 * Serializable wrapper holding a CardData array in one field.
 */
using System;

[Serializable]
public struct CardDataCollection
{
    public CardData[] data;
}
