/*
 * Exercises the start of a host match: MatchScene.LoadHostMatch builds the scene, each test steps
 * the engine with Run or MatchScene.RunUntil, then reads ships, player controllers, labels and
 * sprites back by object name. What a test sets before the load, such as a logged-in player,
 * TEST_MODE or BUILD_MODE, decides the opponent, background and network setup, and GameTest's
 * constructor restores Host with no test mode for the next test. The longest test plays a tied
 * match to its end and finds the replay file in the test's own directory.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start (issue 4): a host match against a bot, built as examples/MatchHost builds it, and the
/// branches of that start.
/// </summary>
public class HostMatchTests : GameTest
{
    [Fact]
    public void HostMatchAgainstTrainingBotRunsToTheEndAndSavesTheReplay()
    {
        // No meta-game client is logged in here, so the start has to supply its own player, which
        // the labels below expect as "Player" at level 1, facing a bot.
        MatchSceneController scene = MatchScene.LoadHostMatch();
        MatchStateController state = scene.matchStateController;

        // Awake: three lanes and two ships; the network waits one frame.
        Assert.Equal(new[] { 0, 1, 2 }, scene.laneControllers.Select(lane => lane.laneID));
        Assert.Equal(new[] { 0, 1 }, scene.shipControllers.Select(ship => ship.shipID));
        // Right after the build the server is not yet active; a single 50 Hz step is expected to
        // start both the server and the host's own client.
        Assert.False(NetworkServer.active);
        Engine.Step(1f / 50f);
        Assert.True(NetworkServer.active && NetworkClient.active);

        MatchScene.RunUntil(() => state.status == MatchStatus.Regulation, 5f);
        PlayerData player = scene.shipControllers[0].playerData;
        PlayerData bot = scene.shipControllers[1].playerData;
        Assert.True(scene.shipControllers[0].playerController.isLocalPlayer);
        Assert.True(player.isPlayingBot());
        Assert.Equal(BotDataUtil.GetOpponentBotType(player), bot.botType);
        Assert.Equal(bot.botType, UnityEngine.Object.FindObjectOfType<BotController>().botType);
        Assert.Equal(new[] { "Player", "Lv 1", bot.displayName, "Lv " + bot.playerLevel },
            new[] { "PlayerName0", "PlayerLevel0", "PlayerName1", "PlayerLevel1" }.Select(name => Label(scene, name).text));

        // The start: VS pop-up with the opponent's name, music; the pop-up hides once synced.
        VsPopUpController vsPopUp = UnityEngine.Object.FindObjectOfType<VsPopUpController>();
        Assert.Equal(bot.displayName, Label(vsPopUp, "oppNameLabel").text);
        AudioSource music = UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(source => source.name == "Music");
        Assert.True(music.isPlaying);
        Assert.Equal("MatchSceneMusic", music.clip.name);
        Run(2f);
        // A destroyed Unity object compares equal to null only through Unity's overloaded ==,
        // which is why this checks vsPopUp == null instead of Assert.Null on the reference.
        Assert.True(vsPopUp == null);
        Assert.True(scene.canUpdateCardStates);

        // One second of 0.02 s steps can run 50 or 51 frames depending on float rounding in Run's
        // loop, so the clock may gain one extra frame; the range allows 0.05 either way.
        float clock = state.matchTime;
        Run(1f);
        Assert.InRange(state.matchTime - clock, 0.95f, 1.05f);

        // Tied at the end of regulation: overtime with the speed-up icon.
        Assert.False(scene.IsShowingSpeedUpIcon());
        MatchScene.RunUntil(() => state.status == MatchStatus.Overtime, MatchStateController.REGULATION_TIME);
        Assert.True(scene.IsShowingSpeedUpIcon());

        // Still tied when overtime is up: a draw, the end pop-up and the replay file.
        MatchScene.RunUntilFinalized();
        // The end must come no earlier than regulation plus overtime, and the fixed upper bound
        // keeps it from running on well past that.
        Assert.InRange(state.matchTime, MatchStateController.REGULATION_TIME + MatchStateController.OVERTIME_TIME, 241f);
        MatchEndPopUpController endPopUp = UnityEngine.Object.FindObjectOfType<MatchEndPopUpController>();
        Assert.True(endPopUp.gameObject.activeSelf);
        Assert.Equal(new[] { "DRAW", "Player", bot.displayName, "0", "0" },
            new[] { "Title", "Name0", "Name1", "Points0", "Points1" }.Select(name => Label(endPopUp, name).text));
        // Assert.Single needs exactly one JSON file; GameTest creates this directory empty for
        // each test, so the file was written by this match.
        string replay = Assert.Single(Directory.GetFiles(workDirectory, "*.json"));
        Assert.EndsWith("-Player-" + bot.displayName + ".json", replay);
    }

    [Fact]
    public void HigherScoreAtTheEndOfRegulationWinsWithoutOvertime()
    {
        // Out of training, the host plays against a second player that never deploys.
        LogIn(Player("Player", true));
        MatchSceneController scene = MatchScene.LoadHostMatch();
        MatchScene.RunUntil(() => scene.matchStateController.status == MatchStatus.Regulation, 5f);
        Run(3f);

        ShipController ship = scene.shipControllers[0];
        ship.playerController.ClientDeployCard(new DeployData {
            shipID = 0, playerID = ship.playerID, cardID = ship.cardSortOrder[0], laneID = 1,
            origMatchTime = scene.matchStateController.matchTime
        });
        Run(3f);
        Assert.Equal(new[] { 1, 0 }, scene.matchStateController.scores);

        MatchScene.RunUntilFinalized();
        // Ending no earlier than REGULATION_TIME and below the fixed bound, with no speed-up icon,
        // shows the lead decided the match without overtime.
        Assert.InRange(scene.matchStateController.matchTime, MatchStateController.REGULATION_TIME, 181f);
        Assert.False(scene.IsShowingSpeedUpIcon());
        MatchEndPopUpController endPopUp = UnityEngine.Object.FindObjectOfType<MatchEndPopUpController>();
        Assert.Equal(new[] { "VICTORY", "1", "0" },
            new[] { "Title", "Points0", "Points1" }.Select(name => Label(endPopUp, name).text));
        Assert.Equal(MatchWinner.Me, MetaGameClient.Instance.matchResult.winner);
    }

    public enum Opponent { TestMode, Adventure, OutOfTraining }

    /// <summary>
    /// Who takes ship 1: the test bot in TEST_MODE SinglePlayer, the match maker's adventure bot,
    /// or, for a player out of training, the host's second player (Add2ndPlayer). The match starts.
    /// </summary>
    [Theory]
    [InlineData(Opponent.TestMode, BotType.CounterDDBot, "CounterDDBot")]
    [InlineData(Opponent.Adventure, BotType.MasterOfShadow3, "MasterOfShadow3")]
    [InlineData(Opponent.OutOfTraining, BotType.None, "Player 2")]
    public void ShipOneIsTakenByTheOpponentTheStartChooses(Opponent opponent, BotType botType, string name)
    {
        if (opponent == Opponent.TestMode) {
            GameConstants.TEST_MODE = TestMode.SinglePlayer;
        } else if (opponent == Opponent.Adventure) {
            LogIn(Player("Player")).adventureBotType = BotType.MasterOfShadow3;
        } else {
            LogIn(Player("Player", true));
        }
        MatchSceneController scene = MatchScene.LoadHostMatch();
        MatchScene.RunUntil(() => scene.matchStateController.status == MatchStatus.Regulation, 5f);

        PlayerController opp = scene.shipControllers[1].playerController;
        Assert.Equal(botType, opp.botType);
        Assert.Equal(name, scene.shipControllers[1].playerData.displayName);
        Assert.Equal(name, Label(scene, "PlayerName1").text);
        Assert.False(opp.isLocalPlayer);
        // A bot controller exists exactly when ship 1 has a bot type, so the second player of the
        // out-of-training case has none, and no third controller is added.
        Assert.Equal(botType != BotType.None, opp.botController != null);
        Assert.Equal(2, scene.playerControllers.Count);
    }

    [Fact]
    public void ASecondMatchSceneControllerDestroysItselfAndLeavesTheLiveOne()
    {
        MatchSceneController scene = MatchScene.LoadHostMatch();
        Run(0.5f);

        // Unity runs Awake as soon as the component is added to an active object, so by the next
        // line the duplicate has acted; the live controller must still be the instance, with its
        // two ships.
        new GameObject("Duplicate").AddComponent<MatchSceneController>();

        Assert.Same(scene, MatchSceneController.instance);
        Assert.Equal(2, scene.shipControllers.Length);
    }

    [Fact]
    public void GodModeDisablesInputAndStartsNoNetwork()
    {
        GameConstants.BUILD_MODE = BuildMode.GOD_MODE;
        SceneManager.LoadScene("MatchScene");
        MatchSceneController scene = MatchScene.Build();
        Run(1f);

        Assert.False(scene.GetComponent<InputManager>().enabled);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<AdventureManager>());
        Assert.False(NetworkServer.active || NetworkClient.active);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<PlayerController>());
        Assert.Equal(2, scene.shipControllers.Length);
    }

    /// <summary>
    /// Start picks the background: the arena level's for a PVP player, the first when the level is
    /// past the list or there is no meta-game client, the adventure's for an adventure bot.
    /// </summary>
    [Theory]
    [InlineData(false, 2, BotType.None, "Background0")]
    [InlineData(true, 2, BotType.None, "Background2")]
    [InlineData(true, 3, BotType.None, "Background0")]
    [InlineData(true, 0, BotType.OvercomeMasterOfRange2, "Background1")]
    public void StartPicksTheBackground(bool loggedIn, int arenaLevel, BotType adventureBot, string background)
    {
        // Only a logged-in case gets a meta-game client. For example arena level 2 shows
        // Background2, level 3 is past the list and falls back to Background0, and an adventure
        // bot at arena level 0 shows Background1.
        if (loggedIn) {
            PlayerData player = Player("Player");
            player.arenaLevel = arenaLevel;
            LogIn(player).adventureBotType = adventureBot;
        }
        MatchSceneController scene = MatchScene.LoadHostMatch();
        Engine.Step(1f / 50f);

        // This calls the class's own string overload below, which finds the object by name, not
        // GameTest's generic SceneObject.
        GameObject group = SceneObject("Background");
        SpriteRenderer shown = Assert.Single(group.GetComponentsInChildren<SpriteRenderer>());
        Assert.Equal(background + "(Clone)", shown.name);
    }

    [Theory]
    [InlineData(0, 2, 2)]
    [InlineData(1, 0, 3)]
    public void ShowDoorOverlayShowsThatShipsLaneOverlay(int shipID, int laneID, int overlay)
    {
        MatchSceneController scene = MatchScene.LoadHostMatch();
        GameObject doors = SceneObject("DoorOverlays");

        // Shown lists only active overlays, so showing leaves exactly the expected one and hiding
        // leaves none; for ship 0 in lane 2 that is DoorOverlay2, for ship 1 in lane 0
        // DoorOverlay3.
        scene.ShowDoorOverlay(shipID, laneID, true);
        Assert.Equal(new[] { "DoorOverlay" + overlay }, Shown(doors));
        scene.ShowDoorOverlay(shipID, laneID, false);
        Assert.Empty(Shown(doors));
    }

    [Fact]
    public void ShowSpeedUpIconTogglesOneIcon()
    {
        MatchSceneController scene = MatchScene.LoadHostMatch();

        scene.ShowSpeedUpIcon(false);
        Assert.False(scene.IsShowingSpeedUpIcon());
        // Showing twice in a row must not add a second icon; the last assert counts SpeedUpIcon
        // clones among active renderers after a hide and a show.
        scene.ShowSpeedUpIcon(true);
        scene.ShowSpeedUpIcon(true);
        Assert.True(scene.IsShowingSpeedUpIcon());
        scene.ShowSpeedUpIcon(false);
        Assert.False(scene.IsShowingSpeedUpIcon());
        scene.ShowSpeedUpIcon(true);
        Assert.True(scene.IsShowingSpeedUpIcon());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>(), r => r.name == "SpeedUpIcon(Clone)");
    }

    static GameObject SceneObject(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Single(t => t.name == name).gameObject;
    }

    static string[] Shown(GameObject parent)
    {
        return parent.GetComponentsInChildren<SpriteRenderer>(true).Where(r => r.gameObject.activeSelf).Select(r => r.name).ToArray();
    }
}
