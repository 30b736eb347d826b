/// <summary>
/// Build modes with explicit values 0–3; Server is the zero default.
/// </summary>
public enum BuildMode
{
    Server = 0,
    Client = 1,
    Host = 2,
    GOD_MODE = 3,
}
