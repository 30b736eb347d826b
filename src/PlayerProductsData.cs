using System;

/// <summary>
/// The player's stored daily shop: the card and chest offers, and what was bought from them.
/// </summary>
[Serializable]
public struct PlayerProductsData
{
    public StoreCardData[] cards;
    public StoreChestData[] chests;
    public bool hasBoughChest;
    public UnitType[] boughtCards;
    public string[] boughtArenaPacks;
}
