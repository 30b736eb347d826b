/*
 * Runs a host match on the engine stepper, saves its replay and checks the saved file against the
 * state messages the host's client actually received. Other tests load that replay in the replay
 * scene, or through Program.Main with "replay", and check that playback follows the recorded match
 * clock and ends on the recorded scores. Every helper reads the static
 * MatchSceneController.instance or NetworkManager.singleton, so a test must load a scene before it
 * calls Ship or DeployFirstCard. A test must also call Engine.Reset before it loads a second
 * scene. A replay is found as the single file in workDirectory, or in the output directory when
 * one is configured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

/// <summary>
/// Issue 8: a host match records its state messages and saves the replay; the ReplayScene plays a
/// saved replay back; the start does both.
/// </summary>
public class ReplayTests : GameTest
{
    /// <summary>
    /// Indexes the loaded scene's shipControllers directly, so it works only after a match or
    /// replay scene has loaded; the tests use seats 0 and 1.
    /// </summary>
    static ShipController Ship(int shipID)
    {
        return MatchSceneController.instance.shipControllers[shipID];
    }

    // The types of the state messages the host's client got from the server.
    class ClientMessages
    {
        /// <summary>
        /// Lists keep arrival order so they can be compared in sequence with the matching lists in
        /// the saved replay.
        /// </summary>
        public readonly List<MatchStateMsg.MsgType> match = new List<MatchStateMsg.MsgType>();
        public readonly List<CardStateMsg.MsgType> card = new List<CardStateMsg.MsgType>();
        public readonly List<UnitStateMsg.MsgType> unit = new List<UnitStateMsg.MsgType>();
    }

    // A host match as the start builds it, stepped until it runs; with messages given, what the
    // host's client gets is listed there from the moment the host starts.
    static MatchStateController StartHostMatch(ClientMessages messages = null)
    {
        MatchScene.LoadHostMatch();
        // Steps in 1/50 s frames until the host's client exists, because the handlers below need
        // that client to register on.
        while (NetworkManager.singleton.client == null)
        {
            Engine.Step(1f / 50f);
        }
        if (messages != null)
        {
            NetworkClient client = NetworkManager.singleton.client;
            // The handlers are registered before Run so the first FullStateSync is caught; each
            // one reads the message but keeps only its type.
            client.RegisterHandler((short)NetworkMessageType.MatchState, m => messages.match.Add(m.ReadMessage<MatchStateMsg>().type));
            client.RegisterHandler((short)NetworkMessageType.CardState, m => messages.card.Add(m.ReadMessage<CardStateMsg>().type));
            client.RegisterHandler((short)NetworkMessageType.UnitState, m => messages.unit.Add(m.ReadMessage<UnitStateMsg>().type));
        }
        // Two seconds is given for the match to reach Regulation; the assert fails the test if it
        // has not.
        Run(2f);
        MatchStateController state = MatchSceneController.instance.matchStateController;
        Assert.Equal(MatchStatus.Regulation, state.status);
        return state;
    }

    // The host's player deploys the first card of its hand in lane 1; the bot answers there.
    static void DeployFirstCard(MatchStateController state)
    {
        ShipController ship = Ship(0);
        // origMatchTime is the current match clock and cardID the first card of the hand order;
        // the following Run(1f) leaves time for the bot's answer.
        ship.playerController.ClientDeployCard(new DeployData { shipID = 0, playerID = ship.playerID, origMatchTime = state.matchTime, cardID = ship.cardSortOrder[0], laneID = 1 });
        Run(1f);
    }

    // Plays the recorded match on to its end in frames of a tenth of a second.
    static void FinishMatch()
    {
        MatchScene.RunUntilFinalized(1200f, 0.1f);
    }

    /// <summary>
    /// Assert.Single fails when no replay or more than one was written, so each test expects
    /// exactly one save.
    /// </summary>
    string SingleReplayFile(string directory)
    {
        string[] files = Directory.GetFiles(directory);
        Assert.Single(files);
        return files[0];
    }

    [Fact]
    public void HostMatchRecordsEveryStateMessageAndSavesTheReplayNamedByItsMatchId()
    {
        ClientMessages sent = new ClientMessages();
        MatchStateController state = StartHostMatch(sent);
        PlayerController player = Ship(0).playerController;
        // Touching a card, pausing through CompleteTurn, unpausing and a user action each add the
        // messages the asserts below look for.
        player.RecordCardTouchStatus(Ship(0).cardSortOrder[0], true);
        DeployFirstCard(state);
        player.CompleteTurn();
        Run(1f);
        player.UnPauseGame();
        player.CaptureUserAction(UserActionType.CloseTrainingPopUp);
        FinishMatch();

        string file = SingleReplayFile(workDirectory);
        MatchReplayData replay = ReplayDataManager.LoadData(file);
        Assert.Contains(":", replay.matchID);
        // The file name is the match id with every ':' replaced by '-', plus ".json"; for example
        // an id "a:b" would be saved as "a-b.json".
        Assert.Equal(Path.Combine(workDirectory, replay.matchID.Replace(":", "-") + ".json"), file);

        // The replay holds the same message types in the same order as the client received, for
        // all three kinds.
        Assert.Equal(sent.match, replay.replayMatchData.matchStateMsgs.Select(m => m.type));
        Assert.Equal(sent.card, replay.replayMatchData.cardStateMsgs.Select(m => m.type));
        Assert.Equal(sent.unit, replay.replayMatchData.unitStateMsgs.Select(m => m.type));
        Assert.Equal(MatchStateMsg.MsgType.FullStateSync, sent.match.First());
        Assert.Equal(MatchStateMsg.MsgType.Finalized, sent.match.Last());
        Assert.Contains(MatchStateMsg.MsgType.Pause, sent.match);
        Assert.Contains(MatchStateMsg.MsgType.UnPause, sent.match);
        // With deploys filtered out, only the touch and then the user action remain, in that
        // order.
        Assert.Equal(new[] { CardStateMsg.MsgType.TouchCard, CardStateMsg.MsgType.UserAction }, sent.card.Where(t => t != CardStateMsg.MsgType.DeployCard).ToArray());
        // One deploy comes from each seat: the player's card and the bot's answer.
        Assert.Equal(new[] { 0, 1 }, replay.replayMatchData.cardStateMsgs.Where(m => m.type == CardStateMsg.MsgType.DeployCard).Select(m => m.shipID).OrderBy(i => i));
        Assert.Equal(new[] { 0, 1 }, replay.replayMatchData.unitStateMsgs.Select(m => m.shipID).OrderBy(i => i));

        for (int i = 0; i < 2; i++)
        {
            ReplayPlayerData recorded = replay.replayPlayerDatas[i];
            Assert.Equal((Ship(i).playerData.uuid, Ship(i).playerData.displayName, state.scores[i]), (recorded.uuid, recorded.displayName, recorded.score));
            // The recorded cards are sorted by id, while cardSortOrder is the hand order.
            Assert.Equal(Ship(i).cardSortOrder.OrderBy(id => id), recorded.cardDatas.Select(c => c.id));
        }
        // The match in this test ends 1 to 1, and those are the scores saved above.
        Assert.Equal((1, 1), (state.scores[0], state.scores[1]));
    }

    [Fact]
    public void ASecondRecordingThrowsAnUnsavedStopKeepsNoFileAndTheOutputDirectoryTakesTheReplay()
    {
        string outputDirectory = Directory.CreateDirectory(Path.Combine(workDirectory, "out")).FullName;
        // Pointing the server settings at the "out" directory routes the save there instead of
        // workDirectory.
        PlayFabServerSettings.Instance = new PlayFabServerSettings(new[] { "-output_files_directory", outputDirectory });
        MatchStateController state = StartHostMatch();
        PlayerData[] players = { Ship(0).playerData, Ship(1).playerData };

        // The host match has already started a recording, so a second start throws.
        Assert.Throws<InvalidOperationException>(() => ReplayManager.instance.StartRecording(players));

        // A stop with true as its second argument writes no file in either directory, as the two
        // asserts show.
        ReplayManager.instance.StopRecordingAndSave(new[] { 0, 0 }, true);
        Assert.Empty(Directory.GetFiles(workDirectory));
        Assert.Empty(Directory.GetFiles(outputDirectory));

        // Cleared: a new recording starts and holds only what follows.
        ReplayManager.instance.StartRecording(players);
        DeployFirstCard(state);
        FinishMatch();

        Assert.Empty(Directory.GetFiles(workDirectory));
        MatchReplayData replay = ReplayDataManager.LoadData(SingleReplayFile(outputDirectory));
        // The first match message is Scored rather than the FullStateSync that opens a full
        // recording, because only messages sent after the restart are kept.
        Assert.Equal(MatchStateMsg.MsgType.Scored, replay.replayMatchData.matchStateMsgs[0].type);
        // Two unit messages are left: the player's deploy and the bot's answer.
        Assert.Equal(2, replay.replayMatchData.unitStateMsgs.Count);
    }

    [Fact]
    public void ReplaySceneSeatsBothShipsAndPlaysTheRecordingBackOnTheMatchClock()
    {
        DeployFirstCard(StartHostMatch());
        // A pause stops the match clock: its resume is recorded at the same match time.
        Ship(0).playerController.CompleteTurn();
        Run(1f);
        Ship(0).playerController.UnPauseGame();
        FinishMatch();
        MatchReplayData replay = ReplayDataManager.LoadData(SingleReplayFile(workDirectory));
        // The recorded match scene is torn down before the replay scene loads.
        Engine.Reset();

        MatchScene.LoadReplay();
        // One frame is enough for the replay scene to seat both recorded players.
        Engine.Step(1f / 50f);

        MatchStateController state = MatchSceneController.instance.matchStateController;
        Assert.True(state.isPlayback);
        // Playback runs with neither a server nor a client active.
        Assert.False(NetworkServer.active || NetworkClient.active);
        for (int i = 0; i < 2; i++)
        {
            ReplayPlayerData recorded = replay.replayPlayerDatas[i];
            Assert.Equal((recorded.uuid, recorded.displayName), (Ship(i).playerData.uuid, Ship(i).playerData.displayName));
            Assert.Equal(recorded.cardDatas.Select(c => c.id), Ship(i).cardSortOrder);
        }

        // The player's deploy changes its hand when the match clock reaches it, not before.
        CardStateMsg deploy = replay.replayMatchData.cardStateMsgs.First(m => m.type == CardStateMsg.MsgType.DeployCard && m.shipID == 0);
        List<int> hand = Ship(0).cardSortOrder.ToList();
        // Stops one frame short of the deploy time. For example, with the deploy at 3.00 and the
        // clock at 2.97, the loop steps to 2.99 and then stops because 3.01 is not below 3.00; two
        // more frames then pass the deploy.
        while (state.matchTime + 1f / 50f < deploy.matchTime)
        {
            Engine.Step(1f / 50f);
            Assert.Equal(hand, Ship(0).cardSortOrder);
        }
        Run(2f / 50f);
        Assert.Equal(deploy.cardSortOrder, Ship(0).cardSortOrder);
        Assert.Equal(MatchStatus.Regulation, state.status);

        MatchScene.RunUntilFinalized();
        MatchStateMsg end = replay.replayMatchData.matchStateMsgs.Last();
        Assert.Equal(MatchStateMsg.MsgType.Finalized, end.type);
        // The playback clock may overrun the recorded Finalized time by up to two frames.
        Assert.InRange(state.matchTime, end.matchTime, end.matchTime + 2f / 50f);
        Assert.Equal(replay.replayPlayerDatas.Select(p => p.score), state.scores);
    }

    [Fact]
    public void ReplaySceneWithoutAFileLogsAndPlaysNothing()
    {
        // Console output is redirected so the log line can be checked; finally restores it even
        // when Main or Run throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            // With "replay" and no saved file, Main returns 1.
            Assert.Equal(1, Program.Main(new[] { "replay" }));
            Run(5f);
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains("Can't Play back, no file found.", log.ToString());
        MatchStateController state = MatchSceneController.instance.matchStateController;
        Assert.False(state.isPlayback);
        Assert.False(state.IsMatchRunning());
        // No recorded player data is seated on either ship.
        Assert.Null(Ship(0).playerData);
        Assert.Null(Ship(1).playerData);
        Assert.False(NetworkServer.active || NetworkClient.active);
    }

    [Fact]
    public void TheStartPlaysBackTheReplayThatAPlainRunSaved()
    {
        // With no arguments, Main plays a whole match, returns 0 and leaves a replay in
        // workDirectory.
        Assert.Equal(0, Program.Main(new string[0]));
        MatchReplayData replay = ReplayDataManager.LoadData(SingleReplayFile(workDirectory));
        Engine.Reset();

        Assert.Equal(0, Program.Main(new[] { "replay" }));
        // The controller is found by type here because the scene was loaded through Program.Main.
        MatchStateController state = UnityEngine.Object.FindObjectOfType<MatchStateController>();
        Assert.True(state.isPlayback);
        Assert.Equal(MatchStatus.Finalized, state.status);
        // The replay's player0ID is the uuid seated on ship 0.
        Assert.Equal(Ship(0).playerData.uuid, replay.player0ID);
        Assert.InRange(state.matchTime, replay.replayMatchData.matchStateMsgs.Last().matchTime, replay.replayMatchData.matchStateMsgs.Last().matchTime + 2f / 50f);
    }
}
