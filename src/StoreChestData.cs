/*
 * Serializable store chest entry holding only its ChestType.
 */
using System;

[Serializable]
public struct StoreChestData
{
    public ChestType chestType;
}
