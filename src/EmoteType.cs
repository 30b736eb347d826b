/// <summary>
/// Emote choices with implicit values; None is zero and the default.
/// </summary>
public enum EmoteType
{
    None,    
    Happy,
    Sad,
    ThumbsUp,
    Really,
    Shocked,
    Angry
}
