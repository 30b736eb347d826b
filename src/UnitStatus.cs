/// <summary>
/// Unit lifecycle states; NotDeployed is zero, Killed is eight.
/// </summary>
public enum UnitStatus
{
    NotDeployed,
    Deploying,
    DeployTransition,
    Activating,
    Active,
    Moving,
    Attacking,
    Backstabbing,
    Killed
}
