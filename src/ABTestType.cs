/// <summary>
/// Assigns fixed integer codes 0–9 to A/B test variants, with None as the zero default.
/// </summary>
public enum ABTestType
{
    None = 0,
    AB3TutorialTest1 = 1,
    AB3TutorialTest2 = 2,
    AB3TutorialTest3 = 3,
    AB1TutorialTest1 = 4,
    AB1TutorialTest2 = 5,
    ABDoorExplosionTest1 = 6,
    ABEarlyBotsTest1 = 7,

    ABAdventureButtonPlacementTest1 = 8,
    ABAdventureButtonPlacementTest2 = 9,
}
