/// <summary>
/// Sound effect keys grouped by comment into button, chest, card, gold, reward, reward loot and
/// adventure sections; values are implicit, so inserting a key renumbers every key after it. NONE
/// is zero and the default.
/// </summary>
public enum SFXKey
{
    NONE,

    //buttons
    BUTTON_CLICK,
    BUTTON_CANCEL,
    BUTTON_TAB,
    BUTTON_POP,
    BUTTON5,
    BUTTON6,
    BUTTON7,
    BUTTON8,
    BUTTON9,
    BATTLE_BUTTON,

    //chest
    CHEST_POP_IN,
    CARD_REVEAL_COMMON,
    CARD_REVEAL_RARE,
    CARD_REVEAL_EPIC,
    CARD_REVEAL_LEGENDARY,
    CARD_REVEAL_CURRENCY,
    MATCH_FOUND,

    // cards
    CARD_PICK,
    CARD_PLACE,
    CARD_UPGRADE,
    XP_PROGRESS,

    //gold
    GOLD_FLIGHT,

    //rewards
    CHEST_REWARD,
    CARD_UPGRADE_SHORT,
    CARD_COUNT,

    COUNTDOWN,

    //reward loots
    SKULL_FLIGHT,
    SKULL_PUNCH,

    //adventure
    ADV_CASTLE_PUNCH,
    ADV_CROSS_OUT,
    ADV_YELLOW_RECT
}
