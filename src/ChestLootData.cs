/*
 * Sends an opened chest's loot as a network message: Serialize and Deserialize use the
 * GeneratedNetworkCode reader and writer for ChestLootData.
 */
using System;
using UnityEngine.Networking;
using Unity;

/// <summary>
/// What an opened chest gave: gold, gems, quest points and cards.
/// </summary>
[Serializable]
public class ChestLootData : MessageBase
{
    public int numGold;
    public int numGems;
    public int questPoints;
    public CardLootData[] cardLoots;

    public override void Serialize(NetworkWriter writer)
    {
        GeneratedNetworkCode._WriteChestLootData_None(writer, this);
    }

    public override void Deserialize(NetworkReader reader)
    {
        // The reader returns a new object, so each field is copied into this one; a new field left
        // out here keeps its default.
        ChestLootData data = GeneratedNetworkCode._ReadChestLootData_None(reader);
        numGold = data.numGold;
        numGems = data.numGems;
        questPoints = data.questPoints;
        cardLoots = data.cardLoots;
    }
}
