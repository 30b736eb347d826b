/*
 * Serializable chest record; unlockDelay is excluded from serialization by NonSerialized.
 */
using System;

[Serializable]
public struct ChestData
{
    public ChestType chestType;
    public int chestLevel;
    public int unlockTime;
    public int points;

    public int unlockStartTime;
    [NonSerialized]
    public float unlockDelay;
}
