/// <summary>
/// Match kinds with explicit values 0–3; Normal is the zero default.
/// </summary>
public enum FindMatchResponseMatchType
{
    Normal = 0,
    TrainingBot = 1,
    Bot = 2,
    Adventure = 3
}
