/*
 * Models a match replay: per-player data plus lists of unit, match and card state messages, with
 * DynamoDB attributes marking the table key and index keys. ReplayDataManager turns a replay into
 * JSON with Unity's JsonUtility and writes it to a file named after the match ID. It can load one
 * file back, or list the JSON files in a directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Amazon.DynamoDBv2.DataModel;

[DynamoDBTable("Replays")]
[Serializable]
public class MatchReplayData
{	
    public float appVersionCode;

    [DynamoDBHashKey]
    public string matchID;

    [DynamoDBProperty]
    public long matchStartTime;

    [DynamoDBProperty]
    [DynamoDBGlobalSecondaryIndexHashKey()]
    public string player0ID;

    [DynamoDBProperty]
    [DynamoDBGlobalSecondaryIndexHashKey()]
    public string player1ID;

    /// <summary>
    /// The constructor creates two null slots; each entry must be assigned before use.
    /// </summary>
    public ReplayPlayerData[] replayPlayerDatas; // 0 is the player, and 1 is the opponent

    [DynamoDBProperty]
    public ReplayMatchData replayMatchData;
    
    /// <summary>
    /// Creating the match data and its lists here lets callers add messages straight away without
    /// null checks.
    /// </summary>
    public MatchReplayData()
    {
        replayMatchData = new ReplayMatchData();
        replayPlayerDatas = new ReplayPlayerData[2];
    }
}

[Serializable]
public class ReplayPlayerData
{
    public string uuid;
    public string displayName;
    public int score;
    public int playerLevel;
    public DeckCardData[] cardDatas;
    public int[] cardUnitLevels;
}

[Serializable]
public class ReplayMatchData
{
    public List<UnitStateMsg> unitStateMsgs;
    public List<MatchStateMsg> matchStateMsgs;
    public List<CardStateMsg> cardStateMsgs;

    public ReplayMatchData()
    {
        unitStateMsgs = new List<UnitStateMsg>();
        matchStateMsgs = new List<MatchStateMsg>();
        cardStateMsgs = new List<CardStateMsg>();
    }
}

public static class ReplayDataManager
{
    public static string[] FindAllMatchFiles(string directory)
    {
        string folder;

        // Replace removes every "\Assets" or "/Assets" in the path, not only the last one. For
        // example, "C:/Proj/Assets" becomes "C:\Proj".
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            folder = directory.Replace("/", @"\").Replace(@"\Assets", string.Empty);
        }
        else
        {
            folder = directory.Replace(@"/Assets", string.Empty);
        }

        // Only files directly in the folder are listed, with no subfolders. Any name containing
        // ".json" matches, including "x.json.bak".
        return Directory.GetFiles(folder).Where(x => x.Contains(".json")).ToArray();
    }

    public static MatchReplayData LoadData(string path)
    {
        string dataAsJson = File.ReadAllText(path);
        return JsonUtility.FromJson<MatchReplayData>(dataAsJson);
    }

    public static void SaveReplayData(MatchReplayData matchReplayData)
    {
        string dataAsJson = JsonUtility.ToJson(matchReplayData);

        // Colons become hyphens because Windows file names cannot contain them, so "m:42" is saved
        // as "m-42.json". With no output directory set, this relative path resolves against the
        // process working directory.
        string path = matchReplayData.matchID.Replace(":", "-") + ".json";
        if(PlayFabServerSettings.Instance != null && !string.IsNullOrEmpty(PlayFabServerSettings.Instance.OutputFilesDirectory))
            path = System.IO.Path.Combine(PlayFabServerSettings.Instance.OutputFilesDirectory, matchReplayData.matchID.Replace(":", "-") + ".json");

        File.WriteAllText(path, dataAsJson);
    }

    public static bool SAVE_TO_JSON = true;
}
