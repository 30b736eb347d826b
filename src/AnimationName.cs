/// <summary>
/// Animation names with implicit values; None is zero and the default.
/// </summary>
public enum AnimationName
{
    None,
    Idle,
    Walk,
    Attack,
    Backstab,
    Turn,
    Stun,
    PulledToLane,
    Death,
    JumpLane
}
