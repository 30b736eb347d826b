using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine, in an empty working directory of its own, with the game's
/// build settings as the program ships them.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string startDirectory;
    protected readonly string workDirectory;

    static GameTest()
    {
        startDirectory = Directory.GetCurrentDirectory();
    }

    protected GameTest()
    {
        Engine.Reset();
        // The PlayFab settings are the process's own: each test reads the command line again.
        PlayFabServerSettings.Instance = null;
        GameConstants.BUILD_MODE = BuildMode.Host;
        GameConstants.TEST_MODE = TestMode.None;
        GameConstants.HAND_TYPE = HandType.IncrementalNoSort;
        workDirectory = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(workDirectory);
        Directory.SetCurrentDirectory(workDirectory);
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.SetCurrentDirectory(startDirectory);
        Directory.Delete(workDirectory, true);
    }

    /// <summary>Steps the engine's frame loop for the given seconds of game time.</summary>
    protected static void Run(float seconds, float frame = 1f / 50f)
    {
        for (float t = 0; t < seconds; t += frame) {
            Engine.Step(frame);
        }
    }

    /// <summary>The match scene in that build mode, built as the start builds it, a few frames on.</summary>
    protected static MatchSceneController LoadMatch(BuildMode buildMode)
    {
        GameConstants.BUILD_MODE = buildMode;
        SceneManager.LoadScene("MatchScene");
        MatchSceneController scene = MatchScene.Build();
        Run(0.1f);
        return scene;
    }

    /// <summary>A new player of that name; past its training matches (no training bot against it) when asked.</summary>
    protected static PlayerData Player(string name, bool pastTraining = false)
    {
        PlayerData player = PlayerDataUtil.CreateStartingPlayerData();
        player.displayName = name;
        if (pastTraining)
        {
            player.trainingMatchesWon = BotDataUtil.TRAINING_BOTS.Length;
        }
        return player;
    }

    /// <summary>A logged-in meta-game client holding the player; it outlives the scene load.</summary>
    protected static MetaGameClient LogIn(PlayerData player)
    {
        MetaGameClient client = new GameObject("MetaGameClient").AddComponent<MetaGameClient>();
        client.playerData = player;
        return client;
    }

    /// <summary>The label of that name under root, inactive ones included.</summary>
    protected static TextMeshProUGUI Label(Component root, string name)
    {
        return root.GetComponentsInChildren<TextMeshProUGUI>(true).Single(label => label.name == name);
    }

    /// <summary>A scene object: its serialized fields set before Awake, as after a scene load.</summary>
    protected static T SceneObject<T>(Action<T> fields = null) where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        fields?.Invoke(component);
        go.SetActive(true);
        return component;
    }
}
