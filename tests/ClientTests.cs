/*
 * Each test loads the match scene as a client and plays the server's part by hand. Spawn
 * serializes a throwaway server-side controller and replays its bytes through the client's spawn
 * path. MatchRuns feeds a full state sync to the client connection's handler. The tests then read
 * the client's reaction from the seated ships, the name labels, PlayerPrefs and the messages
 * recorded on the client and meta-game connections. Spawn and MatchRuns go through
 * GameNetworkManager.instance, so each test calls them after LoadMatch, and any login comes before
 * it.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// BuildMode.Client: connecting, seating the server's players on this client, the rejoin details
/// it keeps, a bot opponent's name and an opponent leaving. The server's side arrives through the
/// networking stand-in's entry points (ClientScene.SpawnFromServer, the client connection's
/// handlers).
/// </summary>
public class ClientTests : GameTest
{
    /// <summary>
    /// The match maker's address and port, set by LogInWithFoundMatch. Connect expects them only
    /// when a match was found, otherwise localhost and port 7777.
    /// </summary>
    const string MatchHost = "match.example.test";
    const int MatchPort = 7790;

    /// <summary>
    /// xUnit builds a new instance of the class for each test, so a botType set on bob never
    /// reaches another test.
    /// </summary>
    readonly PlayerData alice = Player("Alice");
    readonly PlayerData bob = Player("Bob");

    /// <summary>
    /// The rows are logged out, logged in without a found match, and logged in with one. Only the
    /// last replaces localhost:7777 with the match maker's address.
    /// </summary>
    [Theory]
    [InlineData(false, false, "localhost", 7777)]
    [InlineData(true, false, "localhost", 7777)]
    [InlineData(true, true, MatchHost, MatchPort)]
    public void Connect_ShutsDownLeftoverClientKeepsScreenAwakeAndConnectsToTheMatchAddress(bool loggedIn, bool foundMatch, string address, int port)
    {
        // Made before LoadMatch, so the test can check that connecting takes it off
        // NetworkClient.allClients.
        NetworkClient leftover = new NetworkClient();
        if (loggedIn)
        {
            // LogInWithFoundMatch always sets hasFoundMatch to true, so the row's value overrides
            // it here.
            LogInWithFoundMatch(alice).hasFoundMatch = foundMatch;
        }

        LoadMatch(BuildMode.Client);

        Assert.DoesNotContain(leftover, NetworkClient.allClients);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        NetworkConnection connection = GameNetworkManager.instance.client.connection;
        Assert.Equal(address, connection.address);
        Assert.Equal(port, GameNetworkManager.instance.networkPort);
        // The client asks the server for its player, the logged-in one when there is one.
        var addPlayer = (GameNetworkManager.AddPlayerMessage)connection.sentMessages.Single(m => m.Key == MsgType.AddPlayer).Value;
        Assert.Equal(loggedIn, addPlayer.playerData == alice);
    }

    [Fact]
    public void Seating_LocalOnShip0OpponentOnShip1_NamesShown_ReadyMessagesSentToServer()
    {
        MatchSceneController scene = LoadMatch(BuildMode.Client);

        // Network ids are not seats. The opponent spawns first with id 0, yet the local player
        // gets ship 0, and playerControllers keeps spawn order.
        PlayerController opponent = Spawn(bob, 0, false);
        PlayerController local = Spawn(alice, 1, true);
        Run(0.3f);

        Assert.Same(local, scene.shipControllers[0].playerController);
        Assert.Same(opponent, scene.shipControllers[1].playerController);
        Assert.Equal(new[] { opponent, local }, scene.playerControllers);
        Assert.Equal("Alice", Label(scene, "PlayerName0").text);
        Assert.Equal("Bob", Label(scene, "PlayerName1").text);
        var ready = ReadyMessages();
        Assert.Contains((1, PlayerControllerReadyMessage.MsgType.Local), ready);
        Assert.Contains((0, PlayerControllerReadyMessage.MsgType.Remote), ready);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Seating_SeatedUuidArrivingAgain_RefusedUnlessReconnect(bool isReconnect)
    {
        MatchSceneController scene = LoadMatch(BuildMode.Client);
        PlayerController first = Spawn(alice, 0, true);
        Run(0.3f);

        // Same player data, so the same uuid, under id 2. Without the reconnect flag it is refused
        // and the first controller stays; with the flag it replaces the first and reports ready.
        PlayerController second = Spawn(alice, 2, true, isReconnect);
        Run(0.3f);

        PlayerController seated = isReconnect ? second : first;
        Assert.Same(seated, scene.shipControllers[0].playerController);
        Assert.Equal(new[] { seated }, scene.playerControllers);
        Assert.Equal(isReconnect, ReadyMessages().Contains((2, PlayerControllerReadyMessage.MsgType.Local)));
    }

    [Fact]
    public void Seating_WithPlayFab_ByPlayFabId_NonLocalControllerWithOurIdRefused()
    {
        // Sets the PlayFab id to alice's uuid, so seats are matched by that id rather than by
        // which controller is local.
        LogInWithFoundMatch(alice);
        MatchSceneController scene = LoadMatch(BuildMode.Client);

        // A local controller that is not ours (another account) sits on the opponent's seat.
        PlayerController opponent = Spawn(bob, 0, true);
        // This controller is non-local but carries our id, so it is refused: ship 0 stays empty
        // and no Remote ready goes out for id 1. Bob is local but has another id, and he sits on
        // ship 1.
        PlayerController stale = Spawn(alice, 1, false);
        Run(0.3f);

        Assert.Same(opponent, scene.shipControllers[1].playerController);
        Assert.Null(scene.shipControllers[0].playerData);
        Assert.DoesNotContain((1, PlayerControllerReadyMessage.MsgType.Remote), ReadyMessages());

        PlayerController local = Spawn(alice, 2, true);
        Run(0.3f);

        Assert.Same(local, scene.shipControllers[0].playerController);
        Assert.Equal("Alice", Label(scene, "PlayerName0").text);
        Assert.Contains((2, PlayerControllerReadyMessage.MsgType.Local), ReadyMessages());
    }

    [Theory]
    [InlineData(BotType.None, false)]
    [InlineData(BotType.CounterDDBot, true)]
    public void Seating_InBotTest_OnlyABotTakesTheRemoteSeat(BotType botType, bool seated)
    {
        // In BotTest mode, a remote controller is seated and reported ready only when its player
        // data is a bot.
        GameConstants.TEST_MODE = TestMode.BotTest;
        MatchSceneController scene = LoadMatch(BuildMode.Client);
        // Set after LoadMatch but before Spawn, which writes the player data when it runs, so the
        // bot type goes out with it.
        bob.botType = botType;

        PlayerController remote = Spawn(bob, 1, false);
        Run(0.3f);

        Assert.Equal(seated, scene.shipControllers[1].playerController == remote);
        Assert.Equal(seated, ReadyMessages().Contains((1, PlayerControllerReadyMessage.MsgType.Remote)));
    }

    [Fact]
    public void ReconnectData_SavedByTheLocalPlayersStartEarlyInTheMatch_FinishClearsFlagAndStartTime()
    {
        LogInWithFoundMatch(alice);
        MatchSceneController scene = LoadMatch(BuildMode.Client);

        // No Run before the asserts: everything is already saved by the time Spawn returns.
        Spawn(alice, 0, true);

        Assert.Equal(1, PlayerPrefs.GetInt("ingame"));
        Assert.Equal(MatchHost, PlayerPrefs.GetString("address"));
        Assert.Equal(MatchPort, PlayerPrefs.GetInt("port"));
        Assert.Equal("match-1", PlayerPrefs.GetString("server"));
        Assert.Equal("ticket-1", PlayerPrefs.GetString("ticket"));
        Assert.Equal("Rival", PlayerPrefs.GetString("displayname"));
        Assert.Equal(7, PlayerPrefs.GetInt("level"));
        Assert.Equal(1200, PlayerPrefs.GetInt("rank"));
        Assert.Equal((int)FindMatchResponseMatchType.Bot, PlayerPrefs.GetInt("match-type"));
        Assert.NotEmpty(PlayerPrefs.GetString("start-time"));

        // Clears the in-game flag and the start time, while the saved address is kept.
        ReconnectionDataUtility.ClearReconnectDataToFinishGame();

        Assert.Equal(0, PlayerPrefs.GetInt("ingame"));
        Assert.Empty(PlayerPrefs.GetString("start-time"));
        Assert.Equal(MatchHost, PlayerPrefs.GetString("address"));

        // Later in the match a new local controller (a reconnect) saves nothing.
        Spawn(bob, 1, false);
        Run(0.3f);
        // MatchRuns sets the match time to 12 s. The in-game flag, cleared above, staying at 0 is
        // what shows the reconnect saved nothing.
        MatchRuns(12f);
        Spawn(alice, 2, true, true);

        Assert.Equal(0, PlayerPrefs.GetInt("ingame"));
    }

    [Theory]
    [InlineData(BotType.CounterDDBot, "Rival")]
    [InlineData(BotType.None, "Bob")]
    public void BotName_ABotOpponentTakesTheMatchMakersName_AndSendsItOnTheMetaGameConnection(BotType botType, string shownName)
    {
        LogInWithFoundMatch(alice);
        NetworkConnection metaGame = new NetworkConnection();
        // Registers the meta-game connection, so the test can read the SetBotDisplayName messages
        // sent on it.
        new GameObject("ClientNetworkConnectionManager").AddComponent<ClientNetworkConnectionManager>().metaGameConnection = metaGame;
        MatchSceneController scene = LoadMatch(BuildMode.Client);
        bob.botType = botType;

        Spawn(bob, 1, false);
        Run(0.3f);

        // A bot opponent takes opponentDisplayName ("Rival" from LogInWithFoundMatch), while a
        // human keeps its own name.
        Assert.Equal(shownName, scene.shipControllers[1].playerData.displayName);
        Assert.Equal(shownName, Label(scene, "PlayerName1").text);
        var sent = metaGame.sentMessages.Where(m => m.Key == (short)NetworkMessageType.SetBotDisplayName)
            .Select(m => ((NetworkSystem.StringMessage)m.Value).value);
        // Exactly one message carrying "Rival" for a bot, and none for a human.
        Assert.Equal(botType == BotType.None ? new string[0] : new[] { "Rival" }, sent);
    }

    [Fact]
    public void BotName_ServerHandlerRenamesTheBotsPlayerDataAndShip()
    {
        // The host match seats a bot on ship 1. The test checks this before the rename, so it
        // cannot pass on a human seat.
        MatchSceneController scene = MatchScene.LoadHostMatch();
        Run(0.5f);
        ShipController botShip = scene.shipControllers[1];
        Assert.NotEqual(BotType.None, botShip.playerData.botType);

        // The client's message arrives on the server.
        GameNetworkManager.instance.client.connection.Send((short)NetworkMessageType.SetBotDisplayName, new NetworkSystem.StringMessage("Rival"));

        Assert.Equal("Rival", botShip.playerData.displayName);
        Assert.NotEqual("Rival", scene.shipControllers[0].playerData.displayName);
    }

    /// <summary>
    /// Only the remote opponent leaving while the match runs shows the message. The local
    /// controller leaving, or the opponent leaving before MatchRuns, leaves it hidden and empty.
    /// </summary>
    [Theory]
    [InlineData(true, true, true)]
    [InlineData(true, false, false)]
    [InlineData(false, true, false)]
    public void Leaving_RemoteOpponentsControllerGoes_DroppedAndOpponentDisconnectedShownWhileMatchRuns(bool remoteLeaves, bool matchRunning, bool shown)
    {
        MatchSceneController scene = LoadMatch(BuildMode.Client);
        PlayerController local = Spawn(alice, 0, true);
        PlayerController opponent = Spawn(bob, 1, false);
        Run(0.3f);
        if (matchRunning)
        {
            MatchRuns(5f);
        }

        PlayerController leaving = remoteLeaves ? opponent : local;
        // Destroy only queues the object until the end of the frame, so Run(0.1f) is what removes
        // it before the asserts.
        Object.Destroy(leaving.gameObject);
        Run(0.1f);

        Assert.DoesNotContain(leaving, scene.playerControllers);
        Assert.Single(scene.playerControllers);
        TextMeshProUGUI message = Label(scene, "Message");
        Assert.Equal(shown, message.gameObject.activeSelf);
        Assert.Equal(shown ? "Opponent has disconnected" : "", message.text ?? "");
    }

    // A logged-in player whose match maker found a match against "Rival".
    static MetaGameClient LogInWithFoundMatch(PlayerData player)
    {
        // Sets the PlayFab id to the player's uuid, which the seating test relies on to match
        // controllers by id.
        new GameObject("PlayFabClientManager").AddComponent<PlayFabClientManager>().playFabId = player.uuid;
        MetaGameClient meta = LogIn(player);
        meta.hasFoundMatch = true;
        meta.matchMakingHost = MatchHost;
        meta.matchMakingPort = MatchPort;
        meta.matchID = "match-1";
        meta.matchMakingTicket = "ticket-1";
        meta.opponentDisplayName = "Rival";
        meta.opponentLevel = 7;
        meta.opponentRank = 1200;
        meta.matchType = FindMatchResponseMatchType.Bot;
        return meta;
    }

    // The player's object as the server spawns it for this client, with the initial state that a
    // server-side controller holding the player's id and data serializes.
    static PlayerController Spawn(PlayerData player, int id, bool isLocalPlayer, bool isReconnect = false)
    {
        GameObject prefab = GameNetworkManager.instance.playerPrefab;
        // A throwaway server-side copy of the prefab, filled with the id, the reconnect flag and
        // the player data bytes a server would hold.
        PlayerController server = Object.Instantiate(prefab).GetComponent<PlayerController>();
        server.id = id;
        server.NetworkisReconnect = isReconnect;
        NetworkWriter data = new NetworkWriter();
        // The player data is written with a NetworkWriter and then copied byte by byte into
        // playerDataByteArray.
        data.Write(player);
        foreach (byte b in data.AsArray())
        {
            server.playerDataByteArray.Add(b);
        }
        NetworkWriter state = new NetworkWriter();
        // true asks for the initial, full state that a newly spawned object receives.
        server.OnSerialize(state, true);
        // Removes the copy now rather than at the frame's end, so it is gone before the client
        // copy spawns.
        Object.DestroyImmediate(server.gameObject);
        return ClientScene.SpawnFromServer(prefab, state.AsArray(), isLocalPlayer).GetComponent<PlayerController>();
    }

    // The server's full state sync arrives: the match runs at that match time.
    static void MatchRuns(float matchTime)
    {
        // A full state sync in regulation at the given match time, with both scores at zero.
        MatchStateMsg msg = new MatchStateMsg { type = MatchStateMsg.MsgType.FullStateSync, status = MatchStatus.Regulation, matchTime = matchTime, scores = new int[2], matchEnergyPerSecond = 1f / 2.8f };
        NetworkWriter writer = new NetworkWriter();
        msg.Serialize(writer);
        // Handed to the client connection's handler as if it had arrived from the server.
        GameNetworkManager.instance.client.connection.InvokeHandler((short)NetworkMessageType.MatchState, new NetworkReader(writer.AsArray()), 0);
    }

    // The ready messages this client sent to the server: (playerID, side).
    static (int, PlayerControllerReadyMessage.MsgType)[] ReadyMessages()
    {
        return GameNetworkManager.instance.client.connection.sentMessages
            .Where(m => m.Key == (short)NetworkMessageType.PlayerControllerReady)
            .Select(m => (PlayerControllerReadyMessage)m.Value)
            .Select(m => (m.playerID, m.msgType))
            .ToArray();
    }
}
