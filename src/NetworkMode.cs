/// <summary>
/// Byte-backed transport choice; UDP is zero and thus the default.
/// </summary>
public enum NetworkMode : byte
{
    UDP,
    WebSockets
}
