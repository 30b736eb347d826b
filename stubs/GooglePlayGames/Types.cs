// Stand-in for Google Play Games types (names only):
// TokenClient, BasicApi.PlayerStats and Native.PInvoke.PlatformConfiguration.
namespace GooglePlayGames
{
    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}
