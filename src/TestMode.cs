/// <summary>
/// Test modes with implicit values; None is zero and the default.
/// </summary>
public enum TestMode {
    None,
    BotTest,
    SinglePlayer,
    ChestTest,
    TestPanel
}
