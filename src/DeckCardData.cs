/*
 * Serializable deck card pairing an integer id with its UnitType.
 */
using System;
using UnityEngine;

[Serializable]
public struct DeckCardData
{
    public int id;
    public UnitType unitType;
}
