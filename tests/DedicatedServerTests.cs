/*
 * Tests a dedicated game server from start to reset. LoadMatch or MatchScene starts the server
 * scene, and NetworkServer.ConnectRemoteClient stands in for remote clients that send an
 * AddPlayerMessage. Run advances the engine so the server can seat players, start and end matches,
 * and reset. Each test checks the scene's shipControllers, the MatchStateController status, the
 * messages recorded on each NetworkConnection, CustomMatchMaker.notices and files under
 * workDirectory. Where a test needs a PlayFab run, it sets PlayFabServerSettings.Instance before
 * anything loads. The helpers at the end build the common openings: one client against a bot, two
 * clients, or a match run to its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

/// <summary>
/// The dedicated server (BuildMode.Server): remote clients are seated or refused, a reconnecting
/// client gets its ship back, a PlayFab server starts on its settings' address, and after a match
/// the server resets itself for the next players.
/// </summary>
public class DedicatedServerTests : GameTest
{
    #region Seating

    /// <summary>
    /// The rows show how trainingMatchesWon and the requested adventure bot choose ship 1. With 0
    /// training wins and no bot asked for, the CardPlacementTrainer is seated. At 99 wins the
    /// requested CounterDDBot is seated. At 99 wins with no bot, ship 1 stays empty until another
    /// client joins.
    /// </summary>
    [Theory]
    [InlineData(0, BotType.None, BotType.CardPlacementTrainer)]   // still in training
    [InlineData(99, BotType.CounterDDBot, BotType.CounterDDBot)]  // the match maker's adventure bot
    [InlineData(99, BotType.None, BotType.None)]                  // waits for a second client
    public void FirstClientTakesShip0AndABotComesWhenItsDataCallsForIt(int trainingMatchesWon, BotType adventureBot, BotType expectedBot)
    {
        MatchSceneController scene = LoadMatch(BuildMode.Server);
        PlayerData player = Player("P0", true);
        player.trainingMatchesWon = trainingMatchesWon;

        // Half a second of frames lets the server handle the AddPlayerMessage and spawn the
        // players before the ships are inspected.
        NetworkConnection conn = Join(player, adventureBot);
        Run(0.5f);

        ShipController[] ships = scene.shipControllers;
        Assert.Equal(player.uuid, ships[0].playerData.uuid);
        Assert.Equal(conn, ships[0].playerController.connectionToClient);
        // With no bot, ship 1 has null playerData and no match can start, so the test ends here.
        if (expectedBot == BotType.None)
        {
            Assert.Null(ships[1].playerData);
            return;
        }
        Assert.Equal(expectedBot, ships[1].playerData.botType);

        // The bot's side is ready on the server; the match starts when the client is.
        Assert.Equal(MatchStatus.Ready, scene.matchStateController.status);
        // SendClientReady plays the client's ready message; only after it does the status move
        // from Ready to Regulation.
        MatchScene.SendClientReady(conn, ships);
        Assert.Equal(MatchStatus.Regulation, scene.matchStateController.status);
    }

    /// <summary>
    /// Seats follow join order: the first client gets ship 0 and the second gets ship 1.
    /// </summary>
    [Fact]
    public void SecondClientTakesShip1AndTheMatchStartsOnceBothAreReady()
    {
        MatchSceneController scene = LoadMatch(BuildMode.Server);
        NetworkConnection first = Join(Player("P0", true));
        NetworkConnection second = Join(Player("P1", true));
        Run(0.5f);

        ShipController[] ships = scene.shipControllers;
        Assert.Equal("P0", ships[0].playerData.displayName);
        Assert.Equal("P1", ships[1].playerData.displayName);
        Assert.Equal(second, ships[1].playerController.connectionToClient);

        // One ready client is not enough: the status stays Ready until the second client also
        // reports.
        MatchScene.SendClientReady(first, ships);
        Assert.Equal(MatchStatus.Ready, scene.matchStateController.status);
        MatchScene.SendClientReady(second, ships);
        Assert.Equal(MatchStatus.Regulation, scene.matchStateController.status);
        // Each connection must have been sent a MatchStateMsg carrying Regulation, so the change
        // reaches both clients and not only the server's state.
        foreach (NetworkConnection conn in new[] { first, second })
        {
            Assert.Contains(conn.sentMessages, m => m.Value is MatchStateMsg msg && msg.status == MatchStatus.Regulation);
        }
    }

    [Fact]
    public void ClientsTheMatchCannotTakeAreToldTheCodeThenDisconnected()
    {
        MatchSceneController scene = LoadMatch(BuildMode.Server);
        StartTwoPlayerMatch(scene);

        // A third client while the match runs: no ship is free.
        NetworkConnection third = Join(Player("P2", true));
        // After 0.05 s the third client is still connected but already holds error code 55; by
        // 0.25 s it has been dropped, so the code always arrives before the disconnect.
        Run(0.05f);
        Assert.True(third.isConnected);
        Assert.Equal(55, ErrorCodeSentTo(third));
        Run(0.2f);
        Assert.False(third.isConnected);

        // After the match the server is no longer Ready (not a PlayFab run: it stays so).
        RunPastMatchEnd();
        Assert.Equal(MatchStatus.Initializing, scene.matchStateController.status);
        // A client arriving after the match, while the status is Initializing, gets code 54
        // instead, is disconnected within 0.3 s and is given no ship.
        NetworkConnection late = Join(Player("P3", true));
        Run(0.3f);
        Assert.Equal(54, ErrorCodeSentTo(late));
        Assert.False(late.isConnected);
        Assert.DoesNotContain(scene.shipControllers, ship => ship.playerData.displayName == "P3");
    }

    /// <summary>
    /// When isInternalPlayer is set, the server overrides the player's level with opponentLevel (7
    /// here). That covers playerLevel, the unitLevel of every available card, and every card named
    /// in cardSortOrder as found through FindCardOfID.
    /// </summary>
    [Fact]
    public void InternalPlayerIsLevelledToTheSessionsOpponentLevel()
    {
        MatchSceneController scene = LoadMatch(BuildMode.Server);
        PlayerData player = Player("Tester", true);
        StartMatchAgainstBot(scene, new GameNetworkManager.AddPlayerMessage {
            playerData = player, adventureBotType = BotType.CounterDDBot, isInternalPlayer = true, opponentLevel = 7
        });

        ShipController ship = scene.shipControllers[0];
        Assert.Equal(7, ship.playerData.playerLevel);
        Assert.All(ship.playerData.availableCards.data, card => Assert.Equal(7, card.unitLevel));
        Assert.All(ship.cardSortOrder, id => Assert.Equal(7, ship.FindCardOfID(id).unitLevel));
    }

    #endregion

    #region Reconnect

    [Fact]
    public void ReconnectingClientGetsItsShipBackAndTheOpponentsData()
    {
        MatchSceneController scene = LoadMatch(BuildMode.Server);
        PlayerData player = Player("P0", true);
        NetworkConnection[] conns = StartTwoPlayerMatch(scene, player);
        ShipController[] ships = scene.shipControllers;

        // Mid-match disconnect: half a second later ship 0 has no playerController, while the
        // match itself keeps running (Regulation is checked at the end).
        conns[0].Disconnect();
        Run(0.5f);
        Assert.Null(ships[0].playerController);

        // The client comes back with the same player (bare PlayerData, as it is stored).
        NetworkConnection back = NetworkServer.ConnectRemoteClient(player);
        Run(0.5f);

        // Ship 0 is reattached to the new connection rather than given to a new seat, and
        // isReconnect marks the controller.
        PlayerController controller = ships[0].playerController;
        Assert.Equal(back, controller.connectionToClient);
        Assert.True(controller.isReconnect);
        // Single requires exactly one OpponentPlayerData message. It carries P1's data and ship
        // 1's playerID, which the returning client needs to rebuild its opponent.
        OpponentPlayerDataMsg opponent = back.sentMessages
            .Where(m => m.Key == (short)NetworkMessageType.OpponentPlayerData)
            .Select(m => (OpponentPlayerDataMsg)m.Value).Single();
        Assert.Equal("P1", opponent.playerData.displayName);
        Assert.Equal(ships[1].playerID, opponent.playerID);
        Assert.Equal(MatchStatus.Regulation, scene.matchStateController.status);
    }

    #endregion

    #region Start of a server

    /// <summary>
    /// With PlayFab arguments, the address and port come from -server_host_domain and
    /// -server_host_port, and the monitoring agent's arguments are written to
    /// monitoring/monitor.args. Without them, the manager keeps localhost:7777 and no file is
    /// written.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PlayFabServerListensOnItsSettingsAndStartsTheMonitoringAgent(bool isPlayFabRun)
    {
        PlayFabServerSettings.Instance = new PlayFabServerSettings(isPlayFabRun
            ? new[] { "-title_id", "T1", "-server_host_domain", "match7.example.net", "-server_host_port", "7801" }
            : new string[0]);
        MatchScene.LoadServer();
        Run(0.1f);

        GameNetworkManager manager = GameNetworkManager.instance;
        Assert.True(NetworkServer.active);
        string argsFile = Path.Combine(workDirectory, "monitoring", "monitor.args");
        if (isPlayFabRun)
        {
            Assert.Equal("match7.example.net", manager.networkAddress);
            Assert.Equal(7801, manager.networkPort);
            // The args file may appear only after LoadServer returns, so WaitForLine polls for it;
            // its trimmed text must equal the starter's args.
            Assert.Equal(UnityEngine.Object.FindObjectOfType<MonitoringAgentStarter>().args, WaitForLine(argsFile));
        }
        else
        {
            Assert.Equal("localhost", manager.networkAddress);
            Assert.Equal(7777, manager.networkPort);
            // The 200 ms pause gives a late write time to land, so the absence check cannot pass
            // merely because it ran too early.
            Thread.Sleep(200);
            Assert.False(File.Exists(argsFile));
        }
    }

    [Fact]
    public void TheServerStartPlaysOneClientsMatchAgainstTheBotThenResets()
    {
        PlayFabServerSettings.Instance = new PlayFabServerSettings(new[] {
            "-title_id", "T1", "-server_host_domain", "localhost", "-server_host_port", "7777", "-output_files_directory", "out"
        });

        // PlayServerMatch runs one whole server match. A new player faces the training bot, and
        // the result is finalized into the -output_files_directory folder ("out" under
        // workDirectory).
        MatchStateController state = MatchScene.PlayServerMatch();

        // The new player was seated against the training bot and the match finalized: its replay is in
        // the output files directory.
        string replay = Assert.Single(Directory.GetFiles(Path.Combine(workDirectory, "out")));
        Assert.EndsWith("-Player-CardPlacementTrainer.json", replay);
        Assert.Equal(UnityEngine.Object.FindObjectOfType<MonitoringAgentStarter>().args,
            WaitForLine(Path.Combine(workDirectory, "monitoring", "monitor.args")));
        // After the reset, exactly one notice goes to the match maker, carrying the settings' host
        // and port, and the status is back to Ready.
        Assert.Equal(new KeyValuePair<string, int>("localhost", 7777), Assert.Single(CustomMatchMaker.notices));
        Assert.Equal(MatchStatus.Ready, state.status);
    }

    #endregion

    #region Reset after a match

    /// <summary>
    /// A reset stops at Initializing unless the build is a dedicated server in a PlayFab run. That
    /// holds for Client and Host even with PlayFab arguments, and for Server without them. In each
    /// row ship 0 is kept, nothing is announced and the application does not quit.
    /// </summary>
    [Theory]
    [InlineData(BuildMode.Client, true)]
    [InlineData(BuildMode.Host, true)]
    [InlineData(BuildMode.Server, false)]
    public void ResetStopsAtInitializingOffADedicatedPlayFabServer(BuildMode mode, bool isPlayFabRun)
    {
        PlayFabServerSettings.Instance = new PlayFabServerSettings(isPlayFabRun ? new[] { "-title_id", "T1" } : new string[0]);
        MatchSceneController scene = LoadMatch(mode);
        Run(0.4f);
        ShipController ship = scene.shipControllers[0];

        scene.StartCoroutine(scene.InitiateResetServer());
        // Twenty seconds of engine time is more than the 18.8 s a client is given to leave, so a
        // reset that would go further has time to do so.
        Run(20f, 0.1f);

        Assert.Equal(MatchStatus.Initializing, scene.matchStateController.status);
        Assert.Same(ship, scene.shipControllers[0]);
        Assert.Empty(CustomMatchMaker.notices);
        Assert.False(Application.hasQuit);
    }

    [Fact]
    public void ServerUpMoreThanADayQuitsInsteadOfResetting()
    {
        PlayFabServerSettings.Instance = new PlayFabServerSettings(new[] { "-title_id", "T1" });
        // The clock is pushed past MAX_UP_TIME before the scene loads, so the server already
        // counts as too long up when its match ends.
        AdvanceClockPast(ServerHealthMonitor.MAX_UP_TIME);
        MatchSceneController scene = LoadMatch(BuildMode.Server);
        NetworkConnection conn = StartMatchAgainstBot(scene);

        RunPastMatchEnd();

        // Instead of resetting, the server quits. The status stops at Initializing, both player
        // controllers (client and bot) remain, the client is still connected and nothing is
        // announced.
        Assert.True(Application.hasQuit);
        Assert.Equal(MatchStatus.Initializing, scene.matchStateController.status);
        Assert.Equal(2, scene.playerControllers.Count);
        Assert.True(conn.isConnected);
        Assert.Empty(CustomMatchMaker.notices);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AfterAMatchThePlayFabServerResetsForTheNextPlayers(bool clientLeavesAtOnce)
    {
        PlayFabServerSettings.Instance = new PlayFabServerSettings(new[] { "-title_id", "T1", "-server_host_domain", "match7.example.net", "-server_host_port", "7801" });
        MatchSceneController scene = LoadMatch(BuildMode.Server);
        NetworkConnection conn = StartMatchAgainstBot(scene);
        ShipController[] oldShips = scene.shipControllers;
        MatchStateController state = scene.matchStateController;

        // The end of the match is reached by polling in 0.1 s steps until the status reaches
        // Initializing.
        while (state.status != MatchStatus.Initializing)
        {
            Run(0.1f);
        }
        Run(0.1f);
        // One more step later, every bot controller has been removed while the client's controller
        // remains.
        Assert.DoesNotContain(scene.playerControllers, p => p.botType != BotType.None);

        if (clientLeavesAtOnce)
        {
            conn.Disconnect();
            Run(0.5f);
        }
        else
        {
            // The client gets 18.8 s to leave, then it is disconnected.
            Run(18.5f, 0.1f);
            // At 18.5 s the client is still connected and nothing has been announced; by 19.0 s it
            // is gone, which brackets the 18.8 s leave window.
            Assert.True(conn.isConnected);
            Assert.Equal(MatchStatus.Initializing, state.status);
            Assert.Empty(CustomMatchMaker.notices);
            Run(0.5f, 0.1f);
            Assert.False(conn.isConnected);
        }

        // Whether the client left by itself or was dropped, the reset ends the same way: one
        // notice with the settings' host and port, status Ready, no player controllers and empty
        // ships.
        Assert.Equal(new KeyValuePair<string, int>("match7.example.net", 7801), Assert.Single(CustomMatchMaker.notices));
        Assert.Equal(MatchStatus.Ready, state.status);
        Assert.Empty(scene.playerControllers);
        Assert.All(scene.shipControllers, ship => Assert.Null(ship.playerData));
        // The ship objects are replaced rather than cleared, so no old ship is still in the scene.
        Assert.DoesNotContain(scene.shipControllers, ship => oldShips.Contains(ship));

        // The next client takes ship 0 again and plays its match.
        PlayerData next = Player("Next", true);
        StartMatchAgainstBot(scene, new GameNetworkManager.AddPlayerMessage { playerData = next, adventureBotType = BotType.CounterDDBot });
        Assert.Equal(next.uuid, scene.shipControllers[0].playerData.uuid);
    }

    /// <summary>
    /// ResetServer starts the network server only when none is active. A running server keeps its
    /// existing connection, while a server stopped beforehand comes back without it.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ResetServerStartsTheServerOnlyWhenNoRoleRuns(bool serverRunning)
    {
        MatchSceneController scene = LoadMatch(BuildMode.Server);
        NetworkConnection conn = Join(Player("P0", true));
        if (!serverRunning)
        {
            GameNetworkManager.instance.StopServer();
        }

        scene.ResetServer();

        Assert.True(NetworkServer.active);
        Assert.Equal(serverRunning, NetworkServer.connections.Contains(conn));
    }

    #endregion

    #region Helpers

    // A remote client connects and asks for its player with its player data and match data.
    static NetworkConnection Join(PlayerData player, BotType adventureBot = BotType.None)
    {
        return NetworkServer.ConnectRemoteClient(new GameNetworkManager.AddPlayerMessage { playerData = player, adventureBotType = adventureBot });
    }

    static NetworkConnection[] StartTwoPlayerMatch(MatchSceneController scene, PlayerData first = null)
    {
        // The caller may pass the first player so it keeps a reference to the same PlayerData, as
        // the reconnect test does; both clients then report ready.
        NetworkConnection[] conns = { Join(first ?? Player("P0", true)), Join(Player("P1", true)) };
        Run(0.5f);
        MatchScene.SendClientReady(conns[0], scene.shipControllers);
        MatchScene.SendClientReady(conns[1], scene.shipControllers);
        Assert.Equal(MatchStatus.Regulation, scene.matchStateController.status);
        return conns;
    }

    static NetworkConnection StartMatchAgainstBot(MatchSceneController scene, GameNetworkManager.AddPlayerMessage request = null)
    {
        // By default P0 is matched against the CounterDDBot; only the one client has to report
        // ready, because the bot's side is ready on the server.
        NetworkConnection conn = NetworkServer.ConnectRemoteClient(request ?? new GameNetworkManager.AddPlayerMessage {
            playerData = Player("P0", true), adventureBotType = BotType.CounterDDBot
        });
        Run(0.5f);
        MatchScene.SendClientReady(conn, scene.shipControllers);
        Assert.Equal(MatchStatus.Regulation, scene.matchStateController.status);
        return conn;
    }

    // Nobody deploys: the scores stay tied, so the match ends when overtime is up.
    static void RunPastMatchEnd()
    {
        // One second past regulation plus overtime makes sure the end has been passed, not just
        // reached.
        Run(MatchStateController.REGULATION_TIME + MatchStateController.OVERTIME_TIME + 1f, 0.1f);
    }

    static int ErrorCodeSentTo(NetworkConnection conn)
    {
        // Single also checks that exactly one FailClient message was sent: none, or more than one,
        // fails the test.
        return ((NetworkSystem.ErrorMessage)conn.sentMessages.Single(m => m.Key == (short)NetworkMessageType.FailClient).Value).errorCode;
    }

    // One frame as long as the given seconds, with a fixed step as long, on an empty engine.
    static void AdvanceClockPast(float seconds)
    {
        // Adding 1 s makes the jump go past the limit rather than land on it. Afterwards 0.02 s,
        // Unity's default fixed step, is restored for later frames.
        Time.fixedDeltaTime = seconds + 1f;
        Engine.Step(seconds + 1f);
        Time.fixedDeltaTime = 0.02f;
    }

    static string WaitForLine(string file)
    {
        // It polls up to 100 times at 50 ms, about five seconds in all. The extra 50 ms after the
        // file appears lets the writer finish, and Trim drops the trailing line break.
        for (int i = 0; i < 100 && !File.Exists(file); i++)
        {
            Thread.Sleep(50);
        }
        Thread.Sleep(50);
        return File.ReadAllText(file).Trim();
    }

    #endregion
}
