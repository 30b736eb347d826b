/// <summary>
/// The last network measurement of a player, as the server keeps it.
/// </summary>
public class PingData
{
    public float clientLatency;
    public float avgMetaGameLatency;
    public bool isLowEndDevice;
    public float clockDelta;
    public float operatingClockDelta;
    public float serverLeadTime;
}
