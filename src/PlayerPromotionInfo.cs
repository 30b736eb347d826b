/*
 * Serializable wrapper around the player's array of promotion entries.
 */
using System;

[Serializable]
public struct PlayerPromotionInfo
{
    public PromotionEntry[] promotions;
}
