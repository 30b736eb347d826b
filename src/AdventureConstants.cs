/*
 * Holds shared Unity colours, sizes and positions for the adventure screen's buttons. The colour
 * fields are readonly, while each size and position comes as a pair of fields named DEFAULT and
 * CLAIM for the same element.
 */
using UnityEngine;

public static class AdventureConstants 
{
    public static readonly Color ADV_BTN_COLOR_DEFAULT = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Setting each channel to 0.4 with full alpha gives an opaque mid-grey, darker than the white
    /// default.
    /// </summary>
    public static readonly Color ADV_BTN_COLOR_LOCKED = new Color(0.4f, 0.4f, 0.4f, 1f);
    /// <summary>
    /// These Vector2 fields are static but not readonly, so an assignment anywhere changes the
    /// value that every later reader sees.
    /// </summary>
    public static Vector2 REWARD_BTN_SIZE_DEFAULT = new Vector2(976f, 360f);
    public static Vector2 REWARD_BTN_SIZE_CLAIM = new Vector2(1050, 390f);
    public static Vector2 CASTLES_BTN_CARD_ICON_POS_DEFAULT = new Vector2(97f, -13f);
    public static Vector2 CASTLES_BTN_CARD_ICON_POS_CLAIM = new Vector2(73f, 0);
    public static Vector2 CASTLES_BTN_CARD_ICON_SIZE_DEFAULT = new Vector2(38f, 34f);
    public static Vector2 CASTLES_BTN_CARD_ICON_SIZE_CLAIM = new Vector2(56f, 51f);
    public static Vector2 CASTLES_BTN_LABEL_POS_DEFAULT = new Vector2(2f, 24f);
    public static Vector2 CASTLES_BTN_LABEL_POS_CLAIM = new Vector2(-36, 0f);
    public static Vector2 CASTLES_BTN_LABEL_SIZE_DEFAULT = new Vector2(200f, 40f);
    public static Vector2 CASTLES_BTN_LABEL_SIZE_CLAIM = new Vector2(145f, 60f);
    public static Vector2 PERFECT_BTN_CHEST_POS_DEFAULT = new Vector2(82.4f, -.5f);
    public static Vector2 PERFECT_BTN_CHEST_POS_CLAIM = new Vector2(73f, 0);
    public static Vector2 PERFECT_BTN_LABEL_POS_DEFAULT = new Vector2(-28f, 21f);
    public static Vector2 PERFECT_BTN_LABEL_POS_CLAIM = new Vector2(-36, 0f);
    public static Vector2 PERFECT_BTN_LABEL_SIZE_DEFAULT = new Vector2(145f, 40f);
    public static Vector2 PERFECT_BTN_LABEL_SIZE_CLAIM = new Vector2(145f, 60f);
    /// <summary>
    /// The three-argument Color constructor sets alpha to 1, so both skull progress colours are
    /// fully opaque.
    /// </summary>
    public static readonly Color PERFECT_BTN_SKULL_PROGRESS_FILLED = new Color(1f, 1f, 0f);
    public static readonly Color PERFECT_BTN_SKULL_PROGRESS_EMPTY = new Color(0.38f, 0.24f, 0.05f);
}
