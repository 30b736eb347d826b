/// <summary>
/// Build-wide settings; static fields so the start and tests can set them before the scene loads.
/// </summary>
public static class GameConstants
{
    public static BuildMode BUILD_MODE = BuildMode.Host;
    public static NetworkMode NETWORK_MODE = NetworkMode.UDP;
    public static TestMode TEST_MODE = TestMode.None;
    public static HandType HAND_TYPE = HandType.IncrementalNoSort;

    public static int CARDS_PER_HAND = 4;
    public static int NEXT_CARDS_SHOWN = 1;

    // One entry per lane, bottom to top.
    public static float[] LANE_Y_OFFSETS = { -2.5f, 0f, 2.5f };

    public static bool DEBUG_AWS_SERVER = false;
    public static bool DEBUG_SHOW_REAL_BOT_NAME = false;
}
