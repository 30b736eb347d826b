/*
 * Maps each quest type to the title and description text shown for it, held in one static table
 * built when the class is first used. GetQuestNameAndDescription reads an entry, and HasValue
 * tells whether a type has one. Some entries contain composite-format placeholders such as {0} and
 * {1}, which are returned unfilled, so the caller must supply the values, for example with
 * string.Format. Display names are not unique: two types share "Master of Shadows".
 */
using System.Collections.Generic;
using UnityEngine;

public static class QuestNameAndDescriptionsUtility {
    /// <summary>
    /// A plain holder for one quest's text. Both fields default to the empty string, which is
    /// exactly what QuestType.None maps to.
    /// </summary>
    public class QuestNameAndDescription {
        /// <summary>
        /// Shown as the quest title. For placeholder entries it is a format string, not final text.
        /// </summary>
        public string displayName = string.Empty;
        public string description = string.Empty;
    }

    /// <summary>
    /// Each lookup returns the stored instance itself, not a copy, so changing its fields changes
    /// the text every later caller sees. No code in this class writes to the dictionary after
    /// construction. PlayUnitYXTimes uses two placeholders, while Win3MatchesWithUnitY and
    /// Play10MatchesWithUnitY use only {0}; string.Format throws FormatException when given fewer
    /// arguments than the highest index needs. Because the collection initializer calls Add, a
    /// repeated key would throw while the table is built, surfacing as a
    /// TypeInitializationException on first use of the class.
    /// </summary>
    private static Dictionary<QuestType, QuestNameAndDescription> questNames = new Dictionary<QuestType, QuestNameAndDescription> {
        { QuestType.None, new QuestNameAndDescription() },
        { QuestType.Play10MatchesWithAssassin, new QuestNameAndDescription { displayName = "Cloak N' Dagger", description = "Play 10 battles with Assassin." } },
        { QuestType.Play10MatchesWithPeasantMob, new QuestNameAndDescription { displayName = "Mob Mentality", description = "Play 10 battles with Peasant Mob." } },
        { QuestType.Play10MatchesWithBrute, new QuestNameAndDescription { displayName = "Brute Force", description = "Play 10 battles with Brute." } },
        { QuestType.Play10MatchesWithVortex, new QuestNameAndDescription { displayName = "Twisted Schemes", description = "Play 10 battles with Vortex." } },
        { QuestType.Open10Chests, new QuestNameAndDescription { displayName = "Spoils of Battle", description = "Open 10 chests." } },
        { QuestType.Open5Chests, new QuestNameAndDescription { displayName = "Looter's Delight", description = "Open 5 chests." } },
        { QuestType.Open20Chests, new QuestNameAndDescription { displayName = "Plunder Trove", description = "Open 20 chests." } },
        { QuestType.Collect100Cards, new QuestNameAndDescription { displayName = "Expand the Ranks", description = "Collect 100 cards." } },
        { QuestType.Upgrade15Cards, new QuestNameAndDescription { displayName = "Better, Faster, Stronger", description = "Upgrade 15 cards." } },
        { QuestType.Win10MatchesGemReward, new QuestNameAndDescription { displayName = "Master of Arms", description = "Win 10 battles." } },
        { QuestType.Win10MatchesNormalReward, new QuestNameAndDescription { displayName = "Conquerer", description = "Win 10 battles." } },
        { QuestType.Win3Matches, new QuestNameAndDescription { displayName = "The Raider", description = "Win 3 battles." } },
        { QuestType.Play10Matches, new QuestNameAndDescription { displayName = "Battle Experience", description = "Play 10 battles." } },

        { QuestType.PlayTroops100x, new QuestNameAndDescription { displayName = "Send in the Troops", description = "Play troop cards 100 times."} },
        { QuestType.PlaySpell40x, new QuestNameAndDescription { displayName = "What sorcery is this?!", description = "Play spell cards 40 times"} },
        { QuestType.PlaySpell15x, new QuestNameAndDescription { displayName = "Spellbound", description = "Play spell cards 15 times"} },
        { QuestType.PlayCommon30x, new QuestNameAndDescription { displayName = "The Commoners", description = "Play common cards 30 times"} },
        { QuestType.PlayCommon90x, new QuestNameAndDescription { displayName = "Rank and File", description = "Play common cards 90 times"} },
        { QuestType.PlayRare70x, new QuestNameAndDescription { displayName = "A step above", description = "Play rare cards 70 times"} },
        { QuestType.PlayEpic50x, new QuestNameAndDescription { displayName = "The Specialist", description = "Play epic cards 50 times"} },
        { QuestType.PlayLegendary20x, new QuestNameAndDescription { displayName = "Exalted Ones", description = "Play legendary cards 20 times"} },
        { QuestType.PlayBuildingCards25x, new QuestNameAndDescription { displayName = "Master Builder", description = "Play building cards 25 times"} },

        { QuestType.PlayTraps40x, new QuestNameAndDescription { displayName = "It’s a Trap!", description = "Play traps 40 times."} },
        { QuestType.PlayTroopsFastOrFastest40x, new QuestNameAndDescription { displayName = "Swiftly Now", description = "Play troops that are fast or fastest 40 times."} },
        { QuestType.PlayTroopsSlowOrSlowest25x, new QuestNameAndDescription { displayName = "Slow and Steady", description = "Play troops that are slow or slowest 25 times."} },
        { QuestType.PlayCardsGE6Mana20x, new QuestNameAndDescription { displayName = "Big Spender", description = "Play cards costing at least 6 mana 20 times."} },
        { QuestType.PlayCardsLE2Mana40x, new QuestNameAndDescription { displayName = "Penny Pincher", description = "Play cards that are at most 2 mana 40 times."} },
        { QuestType.PlayHiddenCloaked40x, new QuestNameAndDescription { displayName = "Master of Shadows", description = "Play hidden or cloaked units 40 times."} },
        { QuestType.Kill100Enemies, new QuestNameAndDescription { displayName = "Wrecking Ball", description = "Kill 100 enemies"} },
        { QuestType.Kill200Enemies, new QuestNameAndDescription { displayName = "Destroyer of Dreams,", description = "Kill 200 enemies"} },

        { QuestType.Win2MatchesWithoutGivingUpDoors, new QuestNameAndDescription { displayName = "Defender", description = "Win 2 match without giving up any gate."} },
        { QuestType.Win2MatchesKnockingOut3Doors, new QuestNameAndDescription { displayName = "Big Bad Wolf", description = "Win 2 match by destroying all 3 enemy gates"} },

        { QuestType.PlayUnitYXTimes, new QuestNameAndDescription { displayName = "{0} the {1}", description = "Play {0} {1} times."} },
        { QuestType.Win3MatchesWithUnitY, new QuestNameAndDescription { displayName = "Master of {0}", description = "Win 3 battles with {0}."} },
        { QuestType.Win3MatchesWithBullrogAndGoliath, new QuestNameAndDescription { displayName = "Master of Bullrog and Goliath", description = "Win 3 battles with Bullrog and Goliath"} },
        { QuestType.Win3MatchesWithCutthroatsAndRavager, new QuestNameAndDescription { displayName = "Master of Cuthroats and Ravager", description = "Win 3 battles using Cutthroats and Ravager"} },
        { QuestType.Win3MatchesWithShadowPhoenixAndWind, new QuestNameAndDescription { displayName = "Master of Shadow Phoenix and Wind", description = "Win 3 battles using Shadow Phoenix and Wind"} },
        { QuestType.Win3MatchesWith2Buildings, new QuestNameAndDescription { displayName = "Master of Buildings", description = "Win 3 battles using Decks with at least 2 buildings"} },
        { QuestType.Win3MatchesWithAssassinAndShadowShiftersAndShadowPhoenix, new QuestNameAndDescription { displayName = "Master of Shadows", description = "Win 3 battles with Assassin, Shadow Shifters, and Shadow Phoenix"} },
        { QuestType.Win3MatchesWithIceCannonAndRavager, new QuestNameAndDescription { displayName = "Master of Ice Cannon and Ravager", description = "Win 3 battles using Ice Cannon and Ravager"} },
        { QuestType.Win3MatchesWithIceCannonAndBullRog, new QuestNameAndDescription { displayName = "Master of Ice Cannon and BullRog", description = "Win 3 battles using Ice Cannon and Bullrog"} },
        { QuestType.Win3MatchesWithLandMineAndSpikes, new QuestNameAndDescription { displayName = "Master of Deadly Traps", description = "Win 3 battles using Decks with Landmine and Spikes"} },
        { QuestType.Win3MatchesWithRangeTroops, new QuestNameAndDescription { displayName = "Master of Range Troops", description = "Win 3 battles using Decks with at least 3 range troops"} },
        { QuestType.Win3MatchesWithSwampWitch, new QuestNameAndDescription { displayName = "Master of Swamp Witch", description = "Win 3 battles with Swamp Witch"} },
        { QuestType.Win3MatchesWithVortexAndLava, new QuestNameAndDescription { displayName = "Master of Vortex and Lava", description = "Win 3 battles using Deck with Vortex and Lava"} },
        { QuestType.Win3MatchesWithWindAndGoliath, new QuestNameAndDescription { displayName = "Master of Wind and Goliath", description = "Win 3 battles using Wind and Goliath"} },
        { QuestType.Win3MatchesWithWindAndCutthroats, new QuestNameAndDescription { displayName = "Master of Wind and Cutthroats", description = "Win 3 battles using Wind and Cutthroats"} },

        { QuestType.Play10MatchesWithUnitY, new QuestNameAndDescription { displayName = "Practice makes perfect", description = "Play 10 battles with {0}"} },

        { QuestType.FreezeEnemies40x, new QuestNameAndDescription { displayName = "Ice Ice Baby!", description = "Freeze enemise 40 times. "} },
        { QuestType.StunEnemies40x, new QuestNameAndDescription { displayName = "Shock and Awe", description = "Stun enemies 40 times"} },
    };

    /// <summary>
    /// The indexer throws KeyNotFoundException for a quest type with no entry, so callers that may
    /// meet such types should check HasValue first. QuestType.None returns the empty entry rather
    /// than throwing.
    /// </summary>
    public static QuestNameAndDescription GetQuestNameAndDescription(QuestType questType) {
        return questNames[questType];
    }

    /// <summary>
    /// Reports whether the table has text for a type, so a caller can skip or substitute text
    /// instead of letting the lookup throw.
    /// </summary>
    public static bool HasValue(QuestType type) {
        return questNames.ContainsKey(type);
    }
}
