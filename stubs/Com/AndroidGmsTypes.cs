// Stand-in for the Android Google Play services (Games API) types (names only): Common.Api Status,
// PendingResult<R>, GoogleApiClient, and Games.Stats Stats_LoadPlayerStatsResultObject and PlayerStats.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }

    public class PlayerStats
    {
    }
}
