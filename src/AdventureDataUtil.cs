using System;
using System.Linq;

public static class AdventureDataUtil
{
    /// <summary>
    /// background is an index into the match scene's background prefabs.
    /// </summary>
    private static readonly AdventureData[] ADVENTURES = {
        new AdventureData {
            adventureType = AdventureType.MasterOfRangeAdventures,
            background = 1,
            bots = new BotType[] { BotType.OvercomeMasterOfRange1, BotType.OvercomeMasterOfRange2, BotType.OvercomeMasterOfRange3, BotType.OvercomeMasterOfRange4, BotType.OvercomeMasterOfRange5 }
        },
        new AdventureData {
            adventureType = AdventureType.MasterOfShadowAdventures,
            background = 2,
            bots = new BotType[] { BotType.MasterOfShadow1, BotType.MasterOfShadow2, BotType.MasterOfShadow3, BotType.MasterOfShadow4, BotType.MasterOfShadow5 }
        },
        new AdventureData {
            adventureType = AdventureType.WeightyWarlords,
            background = 1,
            bots = new BotType[] { BotType.WeightyWarlords1, BotType.WeightyWarlords2, BotType.WeightyWarlords3, BotType.WeightyWarlords4, BotType.WeightyWarlords5 }
        },
        new AdventureData {
            adventureType = AdventureType.MasterCasters,
            background = 2,
            bots = new BotType[] { BotType.MasterCasters1, BotType.MasterCasters2, BotType.MasterCasters3, BotType.MasterCasters4, BotType.MasterCasters5 }
        },
    };

    /// <summary>
    /// Finds the adventure whose stages hold the bot, and the stage (quest) index of the bot.
    /// </summary>
    public static bool FindAdventureInfoForBot(BotType botType, out AdventureType adventureType, out int questIndex)
    {
        // Adventures are searched in array order, so a bot listed in two adventures is always
        // reported for the first one.
        foreach (AdventureData adventure in ADVENTURES)
        {
            // questIndex is the bot's position in its adventure's bots array: 0 for the first
            // stage, 4 for the fifth.
            questIndex = Array.IndexOf(adventure.bots, botType);
            if (questIndex >= 0)
            {
                adventureType = adventure.adventureType;
                return true;
            }
        }
        // Both outs are still set on failure, as C# requires: None and -1.
        adventureType = AdventureType.None;
        questIndex = -1;
        return false;
    }

    public static AdventureData GetAdventureByType(AdventureType adventureType)
    {
        // First throws InvalidOperationException when no adventure has this type,
        // AdventureType.None included.
        return ADVENTURES.First(x => x.adventureType == adventureType);
    }
}
