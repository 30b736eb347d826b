/// <summary>
/// Quest button labels and a 0.5f shift duration as const values, which compile into every caller,
/// so changing one means recompiling them.
/// </summary>
public static class QuestConstants
{   
    public const string QUEST_BTN_TEXT_COLLECT = "Collect Rewards";
    public const string QUEST_BTN_TEXT_PROCESS = "Processing...";
    public const string REPLACE_QUEST_BTN_TEXT_YES = "yes";
    public const string REPLACE_QUEST_BTN_TEXT_PROCESS = "processing...";
    public const float QUEST_BTN_SHIFT_DURATION = 0.5f;

}
