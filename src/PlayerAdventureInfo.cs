/*
 * Serializable holder of PlayerAdventureData entries plus the wonAdventurescount total.
 */
using System;

[Serializable]
public struct PlayerAdventureInfo
{
    public PlayerAdventureData[] adventures;
    public int wonAdventurescount;
}
