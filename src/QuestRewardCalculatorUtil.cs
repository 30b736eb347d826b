/*
 * Rolls a quest's reward. CreatePlayerQuestDataWithQuestRewards sets quest points from a
 * multiplier. It then either grants the given gems or picks a payout type by weighted chance from
 * PAYOUT_ODDS and looks up its amount by arena level in GOLD_PAYOUT or CARDS_PAYOUT.
 * CalculateCardPayoutGrant later turns a stored card payout into a specific unit through
 * ChestCalculatorUtil.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestRewardCalculatorUtil
{
    /// <summary>
    /// These tables are indexed by arenaLevel - 1, so they cover arena levels 1 to 10; any other
    /// level makes the lookup throw IndexOutOfRangeException.
    /// </summary>
    private static readonly int[] GOLD_PAYOUT = new int[]
    { 100, 133, 166, 199, 232, 265, 298, 331, 364, 397 };

    private static readonly Dictionary<Rarity, int[]> CARDS_PAYOUT = new Dictionary<Rarity, int[]>
    {
        { Rarity.Common, new int[] { 10, 13, 17, 20, 23, 27, 30, 33, 36, 40} },
        { Rarity.Rare,   new int[] { 3,  4,  5,  6,  7,  8,  8,  9,  10, 11} },
        { Rarity.Epic,   new int[] { 1,  1,  1,  1,  1,  1,  1,  1,  2,  2} },
    };

    /// <summary>
    /// The weights are relative and sum to 6.4, so Gold comes up 5 / 6.4 ≈ 78% of the time, Common
    /// ≈ 16%, Rare ≈ 5% and Epic ≈ 2%.
    /// </summary>
    private static readonly Dictionary<QuestPayoutType, float> PAYOUT_ODDS = new Dictionary<QuestPayoutType, float>
    {
        { QuestPayoutType.CommonCard, 1f },
        { QuestPayoutType.RareCard, 0.3f },
        { QuestPayoutType.EpicCard, 0.1f },
        { QuestPayoutType.Gold, 5f },
    };

    private const int QUEST_POINT_BASELINE = 20;

    private static float _totalOdds = 0;
    protected static float totalOdds
    {
        get
        {
            // The sum is cached after the first read. The weights are positive, so it never comes
            // back as zero and is not recomputed.
            if (_totalOdds == 0)
            {
                foreach (KeyValuePair<QuestPayoutType, float> entry in PAYOUT_ODDS)
                {
                    _totalOdds += entry.Value;
                }
            }
            return _totalOdds;
        }
    }

    public static PlayerQuestData CreatePlayerQuestDataWithQuestRewards(
        int arenaLevel,
        int gemPayout,
        float payoutMultiple,
        float questPointMultiple,
        bool isGraduatingFromTraining)
    {
        PlayerQuestData playerQuestData = new PlayerQuestData();

        // If currently graduating from training set arena level to 1 since its not been setup yet
        if (isGraduatingFromTraining)
        {
            arenaLevel = 1;
        }

        // The error is only logged, and execution continues.
        if (arenaLevel <= 0 && !isGraduatingFromTraining)
        {
            NorsavoLogger.LogError("QuestRewardCalculator.CalculateRewards() player arenaLevel must be > 0. It is: " + arenaLevel);
        }

        // The cast truncates: a multiplier of 1.5 gives 30 points, and 1.33 gives 26.
        playerQuestData.questPoints = (int)(questPointMultiple * QUEST_POINT_BASELINE);

        if (gemPayout > 0)
        {
            playerQuestData.payoutType = QuestPayoutType.Gem;
            playerQuestData.payoutAmount = gemPayout;
        }
        else
        {
            float totalOdds = QuestRewardCalculatorUtil.totalOdds;

            float randomOddsRoll = UnityEngine.Random.Range(0, totalOdds);

            foreach (KeyValuePair<QuestPayoutType, float> entry in PAYOUT_ODDS)
            {
                // Each entry claims the top slice of the remaining range and then shrinks that
                // range, so every slice is as wide as its weight whatever order the dictionary
                // yields entries in. For example, if Common came first, a roll of 5.6 lands in
                // [5.4, 6.4] and wins; otherwise the range drops to 5.4 and the next entry is
                // tested.
                if (randomOddsRoll >= totalOdds - entry.Value)
                {
                    playerQuestData.payoutType = entry.Key;
                    int payout = 0;
                    switch (entry.Key) {
                        case QuestPayoutType.Gold:
                            payout = GOLD_PAYOUT[arenaLevel - 1];
                            break;
                        case QuestPayoutType.CommonCard:
                            payout = CARDS_PAYOUT[Rarity.Common][arenaLevel - 1];
                            break;
                        case QuestPayoutType.RareCard:
                            payout = CARDS_PAYOUT[Rarity.Rare][arenaLevel - 1];
                            break;
                        case QuestPayoutType.EpicCard:
                            payout = CARDS_PAYOUT[Rarity.Epic][arenaLevel - 1];
                            break;
                        default:
                            NorsavoLogger.Log("No payout available for " + entry.Key);
                            break;
                    }
                    // For example, arena 3, Gold and a multiplier of 1.5 give 166 * 1.5 = 249.
                    playerQuestData.payoutAmount = (int)(payoutMultiple * payout);
                    break;
                }

                totalOdds -= entry.Value;
            }
        }

        return playerQuestData;
    }

    /// <summary>
    /// Only card payouts map to a rarity; any other payout type logs an error and yields
    /// UnitType.None. The unit is chosen by ChestCalculatorUtil using the player's current arena
    /// level.
    /// </summary>
    public static UnitType CalculateCardPayoutGrant(PlayerData playerData, int questIndex)
    {
        Rarity rarity;
        switch (playerData.questInfo.currentQuests[questIndex].payoutType)
        {
            case QuestPayoutType.CommonCard:
                rarity = Rarity.Common;
                break;
            case QuestPayoutType.RareCard:
                rarity = Rarity.Rare;
                break;
            case QuestPayoutType.EpicCard:
                rarity = Rarity.Epic;
                break;
            default:
                NorsavoLogger.LogError("QuestRewardCalculator.CalculateCardPayoutType() has invalid questPayoutType: " + playerData.questInfo.currentQuests[questIndex].payoutType + " for questIndex: " + questIndex);
                return UnitType.None;
        }
        return ChestCalculatorUtil.GetUnitToGrant(playerData, playerData.arenaLevel, rarity);
    }
}
