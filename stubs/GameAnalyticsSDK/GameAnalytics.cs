// Stand-in for the GameAnalytics SDK's design events. Each event is remembered in designEvents
// (its id and value, null when none was given); cleared on Engine.Resetting.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static readonly List<KeyValuePair<string, float?>> designEvents = new List<KeyValuePair<string, float?>>();

        static GameAnalytics()
        {
            Engine.Resetting += () => designEvents.Clear();
        }

        public static void NewDesignEvent(string eventName)
        {
            designEvents.Add(new KeyValuePair<string, float?>(eventName, null));
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            designEvents.Add(new KeyValuePair<string, float?>(eventName, eventValue));
        }
    }
}
