// Stand-in for the studio's custom matchmaker service, which a dedicated server tells that it is
// free again after a match (GameNetworkManager.ResetMatchOnCustomMatchMaker). It takes the notice
// and remembers it in notices (server address, port); cleared on Engine.Resetting.
using System.Collections.Generic;
using UnityEngine;

public static class CustomMatchMaker
{
    public static readonly List<KeyValuePair<string, int>> notices = new List<KeyValuePair<string, int>>();

    static CustomMatchMaker()
    {
        Engine.Resetting += () => notices.Clear();
    }

    public static void ResetMatch(string serverAddress, int serverPort)
    {
        notices.Add(new KeyValuePair<string, int>(serverAddress, serverPort));
    }
}
