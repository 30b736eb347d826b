using System;

public static class BotDataUtil
{
    /// <summary>
    /// The bots a new player meets in training, in order: the player faces the one at the index of
    /// training matches won.
    /// </summary>
    public static readonly BotType[] TRAINING_BOTS = {
        BotType.CardPlacementTrainer,
        BotType.ElixirTrainer,
        BotType.SpyCatTrainer,
        BotType.StealthCounterTrainer,
        BotType.RandomConstantDeployTrainer,
        BotType.RandomDeployTrainer,
        BotType.RandomDeployDDTrainer,
        BotType.InitialStrategyTrainer,
        BotType.StealthStrategyTrainer,
        BotType.LastStrategyTrainer,
        BotType.SingleLevelTrainer,
    };

    /// <summary>
    /// Trainers play the starting deck, so a player in training meets the cards they hold.
    /// </summary>
    private static readonly UnitType[] TRAINER_DECK = PlayerDataUtil.STARTING_DECK;

    private static readonly UnitType[] BOT_DECK = {
        UnitType.Darts, UnitType.Arrows, UnitType.Cannon, UnitType.GuardDog,
        UnitType.Fireball, UnitType.Freeze, UnitType.GiantSpider, UnitType.Goliath
    };

    /// <summary>
    /// Trainers follow their lesson, not the energy and hand rules; every other bot keeps them.
    /// </summary>
    public static BotData LoadBotData(BotType type, int level)
    {
        bool isTrainer = Array.IndexOf(TRAINING_BOTS, type) >= 0;
        return new BotData {
            botType = type,
            name = type.ToString(),
            level = level,
            canViolateDeploymentRules = isTrainer,
            deck = PlayerDataUtil.CreateDeck(isTrainer ? TRAINER_DECK : BOT_DECK)
        };
    }

    public static BotType GetOpponentBotType(PlayerData playerData)
    {
        return TRAINING_BOTS[playerData.trainingMatchesWon];
    }
}
