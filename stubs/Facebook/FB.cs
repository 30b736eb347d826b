// Stand-in for the Facebook SDK's app events (FB.LogAppEvent and the AppEventName constants).
// Each event is remembered in FB.appEvents (its name and value to sum); cleared on Engine.Resetting.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string InitiatedCheckout = "fb_mobile_initiated_checkout";
    }

    public static class FB
    {
        public static readonly List<KeyValuePair<string, float?>> appEvents = new List<KeyValuePair<string, float?>>();

        static FB()
        {
            Engine.Resetting += () => appEvents.Clear();
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null)
        {
            appEvents.Add(new KeyValuePair<string, float?>(logEvent, valueToSum));
        }
    }
}
