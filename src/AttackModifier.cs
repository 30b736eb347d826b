/// <summary>
/// Attack behaviour modifiers with sequential implicit values and no Flags attribute, so each value
/// names one modifier; the first entry is the zero default.
/// </summary>
public enum AttackModifier
{
    AttackRangeTargetsFriendly,
    AttackRangeDoesntTargetOpponent,
    ForceUp_OR_Down,
    AreaOfEffectDamage,
    MeleeAttackDamagesSelf,
    AttackRangeCanNotDamageShip,
    PullTargetsToMe,
    JumpLaneToAttack,
    BodyTriggersRangeAttack,
    PullGroundTargetToMe,
    DamageReducedPerHitSortedByDistance,
    DamageClosestTarget,
    ForceTargetsToRetarget,
    AttackDamageStacksEveryHit
}
