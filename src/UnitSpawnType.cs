/// <summary>
/// Unit spawn kinds; DeathRattle, not Deployment, is the zero default.
/// </summary>
public enum UnitSpawnType
{
    DeathRattle,
    Deployment,
    ChildUnit,
    ProjectileUnit,
    SpawnerUnit,
    TravelingProjectileUnit
}
