/*
 * Saves the connection and opponent details of a match in progress to PlayerPrefs under fixed
 * keys, so they remain after the app restarts. Finishing a game only resets the in-game flag and
 * the start time.
 */
using UnityEngine;
using System;

public static class ReconnectionDataUtility
{
    public const int GAME_TIMEOUT = 242;

    public static bool CheckIfShouldReconnectAndRetreieveReconnectionData(PlayerData playerData)
    {
        return false;
    }

    public static void SetReconnectDataInPlayerPrefs(string ip, int port, string serverId, string ticket, string opponentDisplayName, int opponentLevel, int opponentRank, FindMatchResponseMatchType matchType)
    {
        PlayerPrefs.SetInt("ingame", 1);
        PlayerPrefs.SetString("address", ip);
        PlayerPrefs.SetInt("port", port);
        // DateTime.Now is local time, and ToString() formats it in the current culture's default
        // format, so reading it back must use the same culture.
        PlayerPrefs.SetString("start-time", DateTime.Now.ToString());
        PlayerPrefs.SetString("server", serverId);
        PlayerPrefs.SetString("ticket", ticket);
        PlayerPrefs.SetString("displayname", opponentDisplayName);
        PlayerPrefs.SetInt("level", opponentLevel);
        PlayerPrefs.SetInt("rank", opponentRank);
        PlayerPrefs.SetInt("match-type", (int)matchType);
    }

    public static void ClearReconnectDataToFinishGame()
    {
        // Address, port, ticket and opponent details are left stored; they are only replaced by
        // the next call to SetReconnectDataInPlayerPrefs.
        PlayerPrefs.SetInt("ingame", 0);
        PlayerPrefs.SetString("start-time", string.Empty);
    }
}
