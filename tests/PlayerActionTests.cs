using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

/// <summary>
/// A player's actions in a host match against a bot, through PlayerController as the game's UI
/// calls it. In a host the bot's controller is the remote one: what another screen would show of
/// a player is what the host's screen shows of the bot.
/// </summary>
public class PlayerActionTests : GameTest
{
    const float FRAME = 1f / 50f;

    MatchSceneController scene;
    MatchStateController state;
    PlayerController player;
    PlayerController bot;

    // The start's host match, stepped until the match clock runs.
    void StartMatch(BotType adventureBot = BotType.None)
    {
        if (adventureBot != BotType.None) {
            LogIn(Player("Player")).adventureBotType = adventureBot;
        }
        scene = MatchScene.LoadHostMatch();
        MatchScene.RunUntil(() => scene.matchStateController.IsMatchRunning(), 10f);
        state = scene.matchStateController;
        player = scene.playerControllers.Single(p => p.isLocalPlayer);
        bot = scene.playerControllers.Single(p => p.botType != BotType.None);
        Run(0.1f);
    }

    // What ReplayManager has recorded of the running match.
    static ReplayMatchData Recorded()
    {
        FieldInfo field = typeof(ReplayManager).GetField("matchReplayData", BindingFlags.Instance | BindingFlags.NonPublic);
        return ((MatchReplayData)field.GetValue(ReplayManager.instance)).replayMatchData;
    }

    static List<CardStateMsg> CardMsgs(CardStateMsg.MsgType type, int shipID)
    {
        return Recorded().cardStateMsgs.Where(m => m.type == type && m.shipID == shipID).ToList();
    }

    DeployData Deploy(PlayerController who, int cardID, int laneID, float deploymentDelay = 0.2f)
    {
        return new DeployData {
            shipID = who.shipController.shipID,
            playerID = who.id,
            origMatchTime = state.matchTime - 0.4f,
            deploymentDelay = deploymentDelay,
            cardID = cardID,
            laneID = laneID,
            pos2D = new Vector2(0.5f, 0f)
        };
    }

    // Steps frame by frame until the ship's card or cancel message for the card is recorded;
    // returns the ship's energy just before that frame.
    float StepUntilProcessed(ShipController ship, int cardID)
    {
        float energyBefore = ship.energyVal;
        MatchScene.RunUntil(() => {
            if (Recorded().cardStateMsgs.Any(m => m.shipID == ship.shipID && m.cardID == cardID
                && (m.type == CardStateMsg.MsgType.DeployCard || m.type == CardStateMsg.MsgType.CancelCardDeploy))) {
                return true;
            }
            energyBefore = ship.energyVal;
            return false;
        }, 5f);
        return energyBefore;
    }

    [Theory]
    [InlineData(false, HandType.IncrementalNoSort, new[] { 0, 4, 2, 3, 5, 6, 7, 1 })]
    [InlineData(true, HandType.IncrementalNoSort, new[] { 0, 2, 3, 4, 5, 6, 7, 1 })]
    [InlineData(false, HandType.Cooldown, new[] { 0, 1, 2, 3, 4, 5, 6, 7 })]
    public void DeployingACardInHandSpendsItsEnergyMovesTheHandOnAndRecordsCardAndUnit(bool shiftForward, HandType handType, int[] handAfter)
    {
        GameConstants.HAND_TYPE = handType;
        StartMatch();
        player.shouldShiftCardsForwardWhenSorting = shiftForward;
        ShipController ship = player.shipController;
        float askedAt = state.matchTime;

        player.ClientDeployCard(Deploy(player, 1, 2));
        Assert.Empty(CardMsgs(CardStateMsg.MsgType.DeployCard, ship.shipID));
        float energyBefore = StepUntilProcessed(ship, 1);

        // Processed on the first fixed step at or past the server's deploy time: asked + 0.1 + delay.
        CardStateMsg card = CardMsgs(CardStateMsg.MsgType.DeployCard, ship.shipID).Single();
        Assert.InRange(card.matchTime, askedAt + 0.3f - FRAME, askedAt + 0.3f + FRAME);
        Assert.Equal(energyBefore - 3f, card.energyVal, 3);  // Archers cost 3
        Assert.InRange(ship.energyVal, card.energyVal, card.energyVal + 0.01f);
        Assert.Equal(handAfter, ship.cardSortOrder);
        Assert.Equal(2, card.laneID);
        Assert.Equal(0.5f, card.x);
        Assert.Equal(0.6f, card.deployDuration, 3);  // origMatchTime + 1 - match time asked

        UnitStateMsg unit = Recorded().unitStateMsgs.Single(m => m.shipID == ship.shipID);
        Assert.Equal(UnitStateMsg.MsgType.DeployUnit, unit.type);
        Assert.Equal(UnitType.Archers, unit.unitType);
        Assert.Equal(player.id, unit.playerID);
        Assert.Equal(2, unit.laneID);
        Assert.Equal(0.6f, unit.deployDuration, 3);
    }

    [Fact]
    public void ADeployWithTooLittleEnergyOrACardNotInHandIsCancelledAndSpendsNothing()
    {
        StartMatch();
        ShipController ship = player.shipController;

        // Card 6 waits in the deck, not in hand.
        int[] hand = ship.cardSortOrder.ToArray();
        player.ClientDeployCard(Deploy(player, 6, 0));
        float energyBefore = StepUntilProcessed(ship, 6);
        Assert.Equal(energyBefore, CardMsgs(CardStateMsg.MsgType.CancelCardDeploy, ship.shipID).Single().energyVal);
        Assert.Equal(hand, ship.cardSortOrder);

        // 5 energy at the start: a second card of cost 3 right after the first is too much, even
        // when the client asked the server to skip the first one's cost.
        DeployData free = Deploy(player, 0, 0);
        free.ignoreEnergyCost = true;
        player.ClientDeployCard(free);
        StepUntilProcessed(ship, 0);
        hand = ship.cardSortOrder.ToArray();
        player.ClientDeployCard(Deploy(player, 2, 0));
        energyBefore = StepUntilProcessed(ship, 2);
        CardStateMsg cancel = CardMsgs(CardStateMsg.MsgType.CancelCardDeploy, ship.shipID).Last();
        Assert.Equal(2, cancel.cardID);
        Assert.Equal(energyBefore, cancel.energyVal);
        Assert.Equal(hand, ship.cardSortOrder);
        Assert.Single(CardMsgs(CardStateMsg.MsgType.DeployCard, ship.shipID));
        Assert.Single(Recorded().unitStateMsgs, m => m.shipID == ship.shipID);
    }

    [Theory]
    [InlineData(BotType.None, true)]                 // the training bot (CardPlacementTrainer)
    [InlineData(BotType.CounterDDBot, false)]        // an adventure bot chosen by the match maker
    public void ABotThatMayViolateDeploymentRulesIsNotHeldToThem(BotType adventureBot, bool mayViolate)
    {
        StartMatch(adventureBot);
        Assert.Equal(mayViolate, BotDataUtil.LoadBotData(bot.botType, 1).canViolateDeploymentRules);
        ShipController ship = bot.shipController;

        // As BotController deploys: straight on the server, a card that is not in hand.
        bot.SvrDeployCard(Deploy(bot, 6, 1));
        StepUntilProcessed(ship, 6);

        Assert.Equal(mayViolate ? 1 : 0, CardMsgs(CardStateMsg.MsgType.DeployCard, ship.shipID).Count);
        Assert.Equal(mayViolate ? 0 : 1, CardMsgs(CardStateMsg.MsgType.CancelCardDeploy, ship.shipID).Count);
        Assert.Equal(mayViolate, ship.cardSortOrder.Last() == 6);
    }

    [Fact]
    public void TheBotAnswersADeployOfItsOpponentInThatLane()
    {
        StartMatch();
        ShipController botShip = bot.shipController;

        player.ClientDeployCard(Deploy(player, 1, 2));
        StepUntilProcessed(botShip, 0);

        // The first card in the bot's hand that it can afford: card 0, Brute, cost 3 of its 5.
        CardStateMsg answer = CardMsgs(CardStateMsg.MsgType.DeployCard, botShip.shipID).Single();
        Assert.Equal(0, answer.cardID);
        Assert.Equal(2, answer.laneID);
        UnitStateMsg unit = Recorded().unitStateMsgs.Single(m => m.shipID == botShip.shipID);
        Assert.Equal(UnitType.Brute, unit.unitType);
        Assert.Equal(2, unit.laneID);
    }

    [Fact]
    public void AMessageShowsOverTheSendersShipOnceAndThroughTheRpcOverItOnTheOtherScreen()
    {
        StartMatch();
        ShipController own = player.shipController;
        ShipController opp = bot.shipController;

        // The sender's screen shows it at once; the Rpc comes back to the local player and is not shown again.
        player.ClientShowPlayerMsg("Good luck!");
        Run(0.1f);
        Assert.Equal("Good luck!", own.lastSpeechBubble);
        Assert.Equal(1, own.speechBubbleCount);
        Assert.Equal(0, opp.speechBubbleCount);

        // What the other side's client sends reaches the server's command (SvrShowPlayerMsg), and
        // the Rpc shows it over that player's ship on the host's screen, where it is remote.
        bot.SvrShowPlayerMsg("Well played");
        Assert.Equal("Well played", opp.lastSpeechBubble);
        Assert.Equal(1, opp.speechBubbleCount);
        Assert.Equal(1, own.speechBubbleCount);
    }

    [Fact]
    public void AnEmoteShowsOverTheSendersShipAndThroughTheRpcOverItOnTheOtherScreen()
    {
        StartMatch();
        TMPro.TextMeshProUGUI[] labels = EmoteLabels();

        player.ClientShowPlayerEmote(EmoteType.ThumbsUp);
        Assert.True(labels[0].gameObject.activeSelf);
        Assert.Equal(EmoteType.ThumbsUp.ToString(), labels[0].text);
        Assert.False(labels[1].gameObject.activeSelf);

        bot.SvrShowPlayerEmote(EmoteType.Shocked);
        Assert.True(labels[1].gameObject.activeSelf);
        Assert.Equal(EmoteType.Shocked.ToString(), labels[1].text);
        Assert.Equal(EmoteType.ThumbsUp.ToString(), labels[0].text);

        // Shown for a moment, then hidden.
        Run(2.5f);
        Assert.False(labels[0].gameObject.activeSelf);
        Assert.False(labels[1].gameObject.activeSelf);
    }

    TMPro.TextMeshProUGUI[] EmoteLabels()
    {
        FieldInfo field = typeof(EmoteController).GetField("emoteLabels", BindingFlags.Instance | BindingFlags.NonPublic);
        return (TMPro.TextMeshProUGUI[])field.GetValue(scene.emoteController);
    }

    [Fact]
    public void CompletingATurnStopsTheMatchClockAndUnPausingStartsItAgain()
    {
        StartMatch();
        ShipController ship = player.shipController;

        player.CompleteTurn();
        float pausedAt = state.matchTime;
        float energy = ship.energyVal;
        Run(1f);
        Assert.True(state.isPaused);
        Assert.Equal(pausedAt, state.matchTime);
        Assert.Equal(energy, ship.energyVal);
        MatchStateMsg pause = Recorded().matchStateMsgs.Single(m => m.type == MatchStateMsg.MsgType.Pause);
        Assert.Equal(player.id, pause.playerID);

        player.UnPauseGame();
        Run(1f);
        Assert.False(state.isPaused);
        Assert.InRange(state.matchTime, pausedAt + 0.9f, pausedAt + 1.1f);
        Assert.True(ship.energyVal > energy);
        Assert.Single(Recorded().matchStateMsgs, m => m.type == MatchStateMsg.MsgType.UnPause);
    }

    [Fact]
    public void UserActionsAndCardTouchesAreRecordedOnceWithTheMatchTime()
    {
        StartMatch();

        player.CaptureUserAction(UserActionType.CloseTrainingPopUp);
        CardStateMsg action = CardMsgs(CardStateMsg.MsgType.UserAction, 0).Single();
        Assert.Equal(UserActionType.CloseTrainingPopUp, action.userActionType);
        Assert.Equal(player.id, action.playerID);

        Run(0.5f);
        player.RecordCardTouchStatus(2, true);
        CardStateMsg touch = CardMsgs(CardStateMsg.MsgType.TouchCard, 0).Single();
        Assert.Equal(2, touch.cardID);
        Assert.True(touch.isBegin);
        Assert.Equal(state.matchTime, touch.matchTime);
    }

    [Fact]
    public void AResyncSendsTheMatchStateToThatPlayersClient()
    {
        StartMatch();
        // What arrives at the host's own client (whose handler skips what its server applied).
        List<MatchStateMsg> arrived = new List<MatchStateMsg>();
        NetworkManager.singleton.client.RegisterHandler((short)NetworkMessageType.MatchState, m => arrived.Add(m.ReadMessage<MatchStateMsg>()));

        player.CallCmdResyncPlayer(1f);

        MatchStateMsg sync = arrived.Single();
        Assert.Equal(MatchStateMsg.MsgType.FullStateSync, sync.type);
        Assert.Equal(MatchStatus.Regulation, sync.status);
        Assert.Equal(state.matchTime, sync.matchTime);
        Assert.Equal(MatchStateController.REGULATION_TIME, sync.regulationDuration);
    }

    [Theory]
    [InlineData(0.1f, 0.3f, false, false, 0.7f)]    // 3 x 0.1 under the 0.7 s floor
    [InlineData(0.45f, 0.4f, false, false, 1.2f)]   // 3 x the smaller latency, under 0.5 s
    [InlineData(0.6f, 0.8f, false, false, 1.5f)]    // 2.5 x from 0.5 s on
    [InlineData(0.2f, 0.3f, true, false, 0.95f)]    // a low-end device's floor
    [InlineData(0.6f, 0.8f, false, true, 1.95f)]    // a reconnecting player: 1.3 x
    public void APingKeepsTheClockDeltasAndTheServerLeadTime(float latency, float avgMetaGameLatency, bool isLowEnd, bool isReconnect, float leadTime)
    {
        StartMatch();
        player.NetworkisReconnect = isReconnect;

        player.SvrProcessNetworkPing(latency, 10f, 12f, 100f, 101f, avgMetaGameLatency, isLowEnd);

        PingData ping = player.lastServerPing;
        Assert.Equal(latency, ping.clientLatency);
        Assert.Equal(avgMetaGameLatency, ping.avgMetaGameLatency);
        Assert.Equal(isLowEnd, ping.isLowEndDevice);
        Assert.Equal(10f - (12f - latency), ping.clockDelta, 4);
        Assert.Equal(100f - (101f - latency), ping.operatingClockDelta, 4);
        Assert.Equal(leadTime, ping.serverLeadTime, 4);
    }
}
