/// <summary>
/// Stat kinds with implicit values from DamageArea (0) to SpawnUnit (26); inserting one renumbers
/// all later members, and DamageArea is the default.
/// </summary>
public enum UnitStatType
{
    DamageArea,
    Damage,
    BuildingDamage,
    GuardDamage,
    DoorDamage,
    ObjectDamage,
    FreezeDuration,
    ConfusionDuration,
    StunnedDuration,
    BlindDuration,
    ObscuredDuration,
    InvisibleDuration,
    TrackedDuration,
    DamagePerSecond,
    GuardDamagePerSecond,
    DoorDamagePerSecond,
    AttackSpeed,
    AttackCategories,
    Range,
    Count,
    HitPoints,
    ActivationTime,
    Speed,
    LifeTimeDuration,
    Visibility,
    SpawnRate,
    SpawnUnit
}
