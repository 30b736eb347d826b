/*
 * Serializable store card entry pairing a UnitType with a count.
 */
using System;
using UnityEngine;

[Serializable]
public struct StoreCardData
{
    public UnitType type;
    public int count;
}
