// Stand-in for Google Play Games' client configuration and its Builder (OAuth scopes, whether a
// server auth code is requested).
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public readonly List<string> scopes;
        public readonly bool requestServerAuthCode;

        PlayGamesClientConfiguration(Builder builder)
        {
            scopes = new List<string>(builder.scopes);
            requestServerAuthCode = builder.requestServerAuthCode;
        }

        public class Builder
        {
            internal readonly List<string> scopes = new List<string>();
            internal bool requestServerAuthCode;

            public Builder AddOauthScope(string scope)
            {
                scopes.Add(scope);
                return this;
            }

            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                // forceRefresh is ignored in this stub, unlike the real builder, which keeps it in
                // the configuration.
                requestServerAuthCode = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }
        }
    }
}
