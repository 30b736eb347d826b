using System;

public static class TimeUtil
{
    /// <summary>
    /// The current UTC time in Unix seconds.
    /// </summary>
    public static int GetCurrentUTCTime()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
