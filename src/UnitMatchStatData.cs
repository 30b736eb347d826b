/// <summary>
/// Holds three integer counters, for deployments, attacks and enemies killed, each starting at
/// zero.
/// </summary>
public class UnitMatchStatData
{
    public int numDeployments = 0;
    public int numAttacks = 0;
    public int numEnemiesKilled = 0;
}
