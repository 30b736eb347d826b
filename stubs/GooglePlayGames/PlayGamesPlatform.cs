// Stand-in for Google Play Games' platform: InitializeInstance(config), Activate (becomes the
// engine's active social platform, Social.Active), and sign-in through its local user. Sign-in
// succeeds and, when the configuration asked for one, gives a fresh server auth code each time
// (GetServerAuthCode), unless a test sets refusesSignIn. Cleared on Engine.Resetting.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool refusesSignIn;

        static PlayGamesPlatform()
        {
            Engine.Resetting += () =>
            {
                refusesSignIn = false;
                Instance = null;
            };
        }

        public static PlayGamesPlatform Instance { get; private set; }

        public PlayGamesClientConfiguration configuration { get; private set; }
        public ILocalUser localUser { get; private set; }
        string serverAuthCode;

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
            localUser = new PlayGamesLocalUser(this);
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform(configuration);
        }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        // The code of the last successful sign-in; null before one or when none was requested.
        public string GetServerAuthCode()
        {
            return serverAuthCode;
        }

        class PlayGamesLocalUser : ILocalUser
        {
            readonly PlayGamesPlatform platform;

            public PlayGamesLocalUser(PlayGamesPlatform platform)
            {
                this.platform = platform;
            }

            public void Authenticate(Action<bool> callback)
            {
                if (refusesSignIn)
                {
                    callback(false);
                    return;
                }
                if (platform.configuration.requestServerAuthCode)
                {
                    platform.serverAuthCode = "4/" + Guid.NewGuid().ToString("N");
                }
                callback(true);
            }
        }
    }
}
