/*
 * Serializable chest state: arrays for crown, free and victory chests, alongside int index fields
 * such as the training and next-chest positions.
 */
using System;

[Serializable]
public struct ChestDataCollection
{
    public int trainingChestIdx;
    public int crownChestGemDropIdx;
    public ChestData[] crownChests;
    public int freeChestGemDropIdx;
    public ChestData[] freeChests;
    public int nextSMCChestIdx;
    public int nextEpicChestIdx;
    public int nextLegendaryChestIdx;
    public int victoryChestCycleIdx;
    public ChestData[] victoryChests;
}
