/*
 * Two data read modes; ReadCacheOrNetwork is zero and so the default.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
