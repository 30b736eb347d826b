using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The match's state, kept by the server: the seats' readiness, the match clock, regulation,
/// overtime, the scores and the end. Each change is applied here, recorded for the replay and sent
/// to the clients as a MatchStateMsg, CardStateMsg or UnitStateMsg; a client applies the messages
/// it gets (through MatchStateCommunicationManager) and a replay applies the recorded ones on the
/// match clock. The server's ship ids are not the clients' (each client sits on ship 0), so a
/// client finds a message's ship by playerID; the server and a replay by shipID.
/// </summary>
public class MatchStateController : NetworkBehaviour {
    public const float REGULATION_TIME = 180f;
    public const float OVERTIME_TIME = 60f;
    // A ship scores for each unit it deploys; the higher score wins.
    const int POINTS_PER_DEPLOYED_UNIT = 1;
    // Random numbers drawn for a unit when it is deployed, so every side plays it out the same.
    const int RANDOM_INTS_PER_UNIT = 8;
    // Energy grows this much faster in overtime.
    const float OVERTIME_ENERGY_FACTOR = 2f;

    public string matchTip = "Answer a unit in the lane it comes down, and keep energy for the next card.";

    public MatchStatus status { get; set; }
    public bool isPlayback { get; private set; }
    public bool isStartedOperating { get; private set; }
    public System.Diagnostics.Stopwatch operatingStopWatch { get; private set; } = new System.Diagnostics.Stopwatch();

    // The match clock: runs while the match runs and is not paused.
    public float matchTime { get; private set; }
    // Runs from the start of the match on, paused or not.
    public float matchStopWatchTime { get; private set; }
    public bool isPaused { get; private set; }
    // Indexed by the server's shipID.
    public int[] scores { get; private set; } = new int[2];

    public MetaGameClient metagameClient {
        get {
            return MetaGameClient.Instance;
        }
    }

    ShipController[] ships {
        get {
            return MatchSceneController.instance.shipControllers;
        }
    }

    int playerIDCounter;
    int lastUnitID;
    bool isWaitingForPlayersReady;
    readonly HashSet<(int, PlayerControllerReadyMessage.MsgType)> readyFlags = new HashSet<(int, PlayerControllerReadyMessage.MsgType)>();

    // Replay: the recorded messages in order of their match time, each with how it is applied.
    List<KeyValuePair<float, Action>> playbackMsgs;
    int playbackIndex;

    public override void OnStartServer() {
        base.OnStartServer();
        NetworkServer.RegisterHandler((short)NetworkMessageType.PlayerControllerReady, OnPlayerControllerReadyMsg);
        StartOperating();
        status = MatchStatus.Ready;
    }

    public override void OnStartClient() {
        base.OnStartClient();
        StartOperating();
    }

    public void StartOperating() {
        isStartedOperating = true;
        operatingStopWatch.Start();
    }

    public void GoToPlaybackMode() {
        isPlayback = true;
    }

    public bool IsMatchRunning() {
        return status == MatchStatus.Regulation || status == MatchStatus.Overtime;
    }

    public bool DoesMatchStateAllowReconnect() {
        return IsMatchRunning();
    }

    /// <summary>
    /// Player ids count up from 0 in each match.
    /// </summary>
    public int nextPlayerID(string playerType) {
        int playerID = playerIDCounter++;
        NorsavoLogger.Log("MatchStateController.nextPlayerID() " + playerType + ": " + playerID);
        return playerID;
    }

    void Update() {
        if (status >= MatchStatus.Regulation) {
            matchStopWatchTime += Time.deltaTime;
        }
        if (IsMatchRunning() && !isPaused) {
            matchTime += Time.deltaTime;
        }

        if (isPlayback) {
            PlayRecordedMessages();
        } else if (isServer && IsMatchRunning()) {
            CheckRegulationAndOvertime();
        }
    }

    #region Seats and start

    /// <summary>
    /// A client tells the server; on the server (or a host) it is taken at once.
    /// </summary>
    public void SendPlayerControllerReadyMsg(int playerID, PlayerControllerReadyMessage.MsgType msgType) {
        if (isServer) {
            SetPlayerControllerReady(playerID, msgType);
            return;
        }
        PlayerControllerReadyMessage msg = new PlayerControllerReadyMessage();
        msg.playerID = playerID;
        msg.msgType = msgType;
        connectionToServer.Send((short)NetworkMessageType.PlayerControllerReady, msg);
    }

    void OnPlayerControllerReadyMsg(NetworkMessage netMsg) {
        PlayerControllerReadyMessage msg = netMsg.ReadMessage<PlayerControllerReadyMessage>();
        SetPlayerControllerReady(msg.playerID, msg.msgType);
    }

    void SetPlayerControllerReady(int playerID, PlayerControllerReadyMessage.MsgType msgType) {
        NorsavoLogger.Log("MatchStateController player " + playerID + " is ready: " + msgType);
        readyFlags.Add((playerID, msgType));
        StartMatchIfPlayersReady();
    }

    /// <summary>
    /// Starts the match once both seats are ready; a player reconnecting into a running match is
    /// sent the match state instead.
    /// </summary>
    public void WaitForPlayerReadyStartMatch() {
        isWaitingForPlayersReady = true;
        StartMatchIfPlayersReady();
    }

    void StartMatchIfPlayersReady() {
        if (!isWaitingForPlayersReady || !ships.All(IsSeatReady)) {
            return;
        }
        isWaitingForPlayersReady = false;

        if (status == MatchStatus.Ready) {
            StartMatch();
        } else {
            MatchStateCommunicationManager.instance.SendMatchStateMsg(NewFullStateSyncMsg());
        }
    }

    /// <summary>
    /// A seat is ready when its player is ready on the server, on its own client and on its
    /// opponent's client. Into a running match the opponent's side is not waited for: a bot's
    /// side tells it once only.
    /// </summary>
    bool IsSeatReady(ShipController ship) {
        return ship.playerData != null
            && readyFlags.Contains((ship.playerID, PlayerControllerReadyMessage.MsgType.Server))
            && readyFlags.Contains((ship.playerID, PlayerControllerReadyMessage.MsgType.Local))
            && (readyFlags.Contains((ship.playerID, PlayerControllerReadyMessage.MsgType.Remote)) || IsMatchRunning());
    }

    void StartMatch() {
        NorsavoLogger.Log("MatchStateController.StartMatch() " + ships[0].playerData.displayName + " vs " + ships[1].playerData.displayName);
        ReplayManager.instance.StartRecording(PlayerDatas());

        MatchStateMsg msg = NewFullStateSyncMsg();
        msg.status = MatchStatus.Regulation;
        Commit(msg);
    }

    /// <summary>
    /// Playground: the host's second player, a starting player spawned like a bot but without one.
    /// </summary>
    public IEnumerator Add2ndPlayer() {
        yield return new WaitForSeconds(.1f);

        PlayerData playerData = PlayerDataUtil.CreateStartingPlayerData();
        playerData.displayName = "Player 2";

        NetworkServer.Spawn(GameNetworkManager.instance.InstantiatePlayer(playerData, "PLAYER2"));
    }

    /// <summary>
    /// Back to Ready for the next players: readiness, clocks, scores and ids start over.
    /// </summary>
    public void ResetMatch() {
        NorsavoLogger.Log("MatchStateController.ResetMatch()");
        status = MatchStatus.Ready;
        matchTime = 0f;
        matchStopWatchTime = 0f;
        isPaused = false;
        scores = new int[2];
        readyFlags.Clear();
        isWaitingForPlayersReady = false;
        playerIDCounter = 0;
        lastUnitID = 0;
        MatchSceneController.instance.ShowSpeedUpIcon(false);
    }

    /// <summary>
    /// Sends the match state to that player's client; its clock is set ahead by the given share of
    /// its round trip, the time the message takes to arrive.
    /// </summary>
    public void ResyncPlayer(PlayerController playerController, float addedDelayFactor) {
        NorsavoLogger.Log("MatchStateController.ResyncPlayer() " + playerController.idString);
        MatchStateMsg msg = NewFullStateSyncMsg();
        if (!isPaused) {
            msg.matchTime += addedDelayFactor * playerController.lastClientRTT;
        }
        MatchStateCommunicationManager.instance.SendMatchStateMsgToClient(playerController.connectionToClient, msg);
    }

    #endregion

    #region Clock, regulation, overtime and the end

    public void PlayerCompletedTurn(int playerID) {
        MatchStateMsg msg = NewMatchStateMsg(MatchStateMsg.MsgType.Pause);
        msg.playerID = playerID;
        msg.isPaused = true;
        Commit(msg);
    }

    public void UnPauseGame() {
        MatchStateMsg msg = NewMatchStateMsg(MatchStateMsg.MsgType.UnPause);
        msg.isPaused = false;
        Commit(msg);
    }

    /// <summary>
    /// Regulation ends the match unless the scores are tied; then overtime runs until a score
    /// breaks the tie or its time is up.
    /// </summary>
    void CheckRegulationAndOvertime() {
        if (status == MatchStatus.Regulation && matchTime >= REGULATION_TIME) {
            if (scores[0] == scores[1]) {
                MatchStateMsg msg = NewMatchStateMsg(MatchStateMsg.MsgType.OvertimeStart);
                msg.status = MatchStatus.Overtime;
                msg.matchEnergyPerSecond = ships[0].energyPerSecond * OVERTIME_ENERGY_FACTOR;
                Commit(msg);
            } else {
                EndMatch(MatchStateMsg.MsgType.RegulationEndMatch);
            }
        } else if (status == MatchStatus.Overtime && (matchTime >= REGULATION_TIME + OVERTIME_TIME || scores[0] != scores[1])) {
            EndMatch(MatchStateMsg.MsgType.OvertimeEnded);
        }
    }

    void EndMatch(MatchStateMsg.MsgType endType) {
        MatchStateMsg endMsg = NewMatchStateMsg(endType);
        endMsg.status = MatchStatus.Ended;
        Commit(endMsg);

        MatchStateMsg finalMsg = NewMatchStateMsg(MatchStateMsg.MsgType.Finalized);
        finalMsg.status = MatchStatus.Finalized;
        finalMsg.matchResults = ships.Select(ship => new MatchResultData {
            playerUUID = ship.playerData.uuid,
            winner = WinnerFor(scores[ship.shipID], scores[1 - ship.shipID]),
            points = scores[ship.shipID]
        }).ToArray();
        Commit(finalMsg);

        ReplayManager.instance.StopRecordingAndSave(scores, false);

        if (GameConstants.BUILD_MODE == BuildMode.Server) {
            FindObjectOfType<ServerHealthMonitor>().SetEndMatchTime();
            StartCoroutine(MatchSceneController.instance.InitiateResetServer());
        }
    }

    static MatchWinner WinnerFor(int score, int opponentScore) {
        if (score > opponentScore) {
            return MatchWinner.Me;
        }
        return (score < opponentScore) ? MatchWinner.Opponent : MatchWinner.Draw;
    }

    #endregion

    #region Player actions (server)

    public void CaptureUserAction(ShipController shipController, UserActionType actionType) {
        CardStateMsg msg = NewCardStateMsg(CardStateMsg.MsgType.UserAction, 0, shipController);
        msg.userActionType = actionType;
        Commit(msg);
    }

    public void TouchCard(int cardID, ShipController shipController, float matchTime, bool isBegin) {
        CardStateMsg msg = NewCardStateMsg(CardStateMsg.MsgType.TouchCard, cardID, shipController);
        msg.matchTime = matchTime;
        msg.isBegin = isBegin;
        Commit(msg);
    }

    public void CancelCardDeploy(int cardID, ShipController shipController, float energyVal) {
        CardStateMsg msg = NewCardStateMsg(CardStateMsg.MsgType.CancelCardDeploy, cardID, shipController);
        msg.energyVal = energyVal;
        Commit(msg);
    }

    /// <summary>
    /// The ship's energy becomes newEnergyVal and its hand order newCardSortOrder (null: a hand
    /// type that keeps its order).
    /// </summary>
    public void DeployCard(int cardID, ShipController shipController, int[] newCardSortOrder, int newDiscardedCardID, float newEnergyVal, int laneID, float deployX, float deployDuration) {
        CardStateMsg msg = NewCardStateMsg(CardStateMsg.MsgType.DeployCard, cardID, shipController);
        msg.energyVal = newEnergyVal;
        msg.cardSortOrder = newCardSortOrder ?? new int[0];
        msg.discardedCardID = newDiscardedCardID;
        msg.laneID = laneID;
        msg.x = deployX;
        msg.deployDuration = deployDuration;
        Commit(msg);
    }

    /// <summary>
    /// Deploys a unit for the ship and scores it. randomInts null: the unit's random numbers are
    /// drawn here. health 0: the unit starts at its full health.
    /// </summary>
    public void DeployUnit(UnitType unitType, int unitLevel, float unitLvlPct, ShipController shipController, float x, int laneID, bool isFacingBase, int[] randomInts, float health, float deployDuration) {
        UnitStateMsg msg = new UnitStateMsg();
        msg.type = UnitStateMsg.MsgType.DeployUnit;
        msg.playerID = shipController.playerID;
        msg.shipID = shipController.shipID;
        msg.unitID = ++lastUnitID;
        msg.matchTime = matchTime;
        msg.x = x;
        msg.laneID = laneID;
        msg.isFacingBase = isFacingBase;
        msg.health = health;
        msg.unitType = unitType;
        msg.unitLevel = unitLevel;
        msg.unitLvlPct = unitLvlPct;
        msg.randomInts = randomInts ?? Enumerable.Range(0, RANDOM_INTS_PER_UNIT).Select(i => UnityEngine.Random.Range(0, int.MaxValue)).ToArray();
        msg.parentUnitID = -1;
        msg.deployDuration = deployDuration;
        Commit(msg);

        scores[shipController.shipID] += POINTS_PER_DEPLOYED_UNIT;
        MatchStateMsg scoredMsg = NewMatchStateMsg(MatchStateMsg.MsgType.Scored);
        scoredMsg.playerID = shipController.playerID;
        scoredMsg.points = POINTS_PER_DEPLOYED_UNIT;
        Commit(scoredMsg);
    }

    #endregion

    #region Messages

    MatchStateMsg NewMatchStateMsg(MatchStateMsg.MsgType type) {
        MatchStateMsg msg = new MatchStateMsg();
        msg.type = type;
        msg.matchTime = matchTime;
        msg.status = status;
        msg.scores = (int[])scores.Clone();
        msg.isPaused = isPaused;
        return msg;
    }

    MatchStateMsg NewFullStateSyncMsg() {
        MatchStateMsg msg = NewMatchStateMsg(MatchStateMsg.MsgType.FullStateSync);
        msg.regulationDuration = REGULATION_TIME;
        msg.overTimeDuration = OVERTIME_TIME;
        msg.matchEnergyPerSecond = ships[0].energyPerSecond;
        return msg;
    }

    CardStateMsg NewCardStateMsg(CardStateMsg.MsgType type, int cardID, ShipController shipController) {
        CardStateMsg msg = new CardStateMsg();
        msg.type = type;
        msg.playerID = shipController.playerID;
        msg.shipID = shipController.shipID;
        msg.cardID = cardID;
        msg.matchTime = matchTime;
        msg.energyVal = shipController.energyVal;
        return msg;
    }

    void Commit(MatchStateMsg msg) {
        ApplyMatchStateMsg(msg);
        ReplayManager.instance.AddMatchStateMessage(msg);
        MatchStateCommunicationManager.instance.SendMatchStateMsg(msg);
    }

    // A client records its own user actions; only the server sends.
    void Commit(CardStateMsg msg) {
        ApplyCardStateMsg(msg);
        ReplayManager.instance.AddCardStateMessage(msg);
        if (isServer) {
            MatchStateCommunicationManager.instance.SendCardStateMsg(msg);
        }
    }

    void Commit(UnitStateMsg msg) {
        ApplyUnitStateMsg(msg);
        ReplayManager.instance.AddUnitStateMessage(msg);
        MatchStateCommunicationManager.instance.SendUnitStateMsg(msg);
    }

    public void ApplyMatchStateMsg(MatchStateMsg msg) {
        bool isFirstSync = status < MatchStatus.Regulation;
        status = msg.status;
        scores = (int[])msg.scores.Clone();

        switch (msg.type) {
            case MatchStateMsg.MsgType.FullStateSync:
                matchTime = msg.matchTime;
                isPaused = msg.isPaused;
                if (isFirstSync) {
                    MatchSceneController.instance.StartMatch();
                    PlayerData oppData = ships[1].playerData;
                    MatchSceneController.instance.ShowVsPopUp(ships[0].playerData, oppData.displayName, oppData.eloRank, oppData.playerLevel);
                }
                SetEnergyPerSecond(msg.matchEnergyPerSecond);
                MatchSceneController.instance.ShowSpeedUpIcon(status == MatchStatus.Overtime);
                MatchSceneController.instance.FinishedDataSyncinitialization();
                break;
            case MatchStateMsg.MsgType.Pause:
            case MatchStateMsg.MsgType.UnPause:
                matchTime = msg.matchTime;
                isPaused = msg.isPaused;
                NorsavoLogger.Log("Match clock " + (isPaused ? "paused" : "runs again") + " @" + matchTime);
                break;
            case MatchStateMsg.MsgType.OvertimeStart:
                NorsavoLogger.Log("Overtime @" + msg.matchTime + " scores " + scores[0] + " - " + scores[1]);
                SetEnergyPerSecond(msg.matchEnergyPerSecond);
                MatchSceneController.instance.ShowSpeedUpIcon(true);
                break;
            case MatchStateMsg.MsgType.RegulationEndMatch:
            case MatchStateMsg.MsgType.OvertimeEnded:
                NorsavoLogger.Log("Match ended (" + msg.type + ") @" + msg.matchTime + " scores " + scores[0] + " - " + scores[1]);
                break;
            case MatchStateMsg.MsgType.Finalized:
                if (isClient || isPlayback) {
                    ShowResults(msg.matchResults);
                }
                break;
        }
    }

    public void ApplyCardStateMsg(CardStateMsg msg) {
        switch (msg.type) {
            case CardStateMsg.MsgType.DeployCard:
                ShipController ship = ShipForMsg(msg.playerID, msg.shipID);
                ship.energyVal = msg.energyVal;
                if (msg.cardSortOrder.Length > 0) {
                    ship.cardSortOrder.Clear();
                    ship.cardSortOrder.AddRange(msg.cardSortOrder);
                }
                break;
            case CardStateMsg.MsgType.CancelCardDeploy:
                ShipForMsg(msg.playerID, msg.shipID).energyVal = msg.energyVal;
                break;
        }
    }

    // Units have no view of their own in the match scene: a deploy is logged.
    public void ApplyUnitStateMsg(UnitStateMsg msg) {
        NorsavoLogger.Log("Unit " + msg.unitID + " " + msg.unitType + " (level " + msg.unitLevel + ") deployed by player " + msg.playerID + " in lane " + msg.laneID + " @" + msg.matchTime);
    }

    ShipController ShipForMsg(int playerID, int shipID) {
        if (isServer || isPlayback) {
            return ships[shipID];
        }
        return ships.First(ship => ship.playerID == playerID);
    }

    void SetEnergyPerSecond(float energyPerSecond) {
        foreach (ShipController ship in ships) {
            ship.energyPerSecond = energyPerSecond;
        }
    }

    PlayerData[] PlayerDatas() {
        return ships.Select(ship => ship.playerData).ToArray();
    }

    /// <summary>
    /// The results in the order of this side's ships, so the first is this side's player.
    /// </summary>
    void ShowResults(MatchResultData[] matchResults) {
        PlayerData[] playerDatas = PlayerDatas();
        MatchResultData[] results = playerDatas.Select(playerData => matchResults.First(result => result.playerUUID == playerData.uuid)).ToArray();
        NorsavoLogger.Log("Match result: " + results[0].winner + " " + results[0].points + " - " + results[1].points);
        if (metagameClient != null) {
            metagameClient.matchResult = results[0];
        }
        MatchSceneController.instance.ShowMatchEndPopUp(results, playerDatas);
    }

    #endregion

    #region Replay

    /// <summary>
    /// Seats both ships from the replay and plays its messages back on the match clock, in order of
    /// their match time, up to the recorded end.
    /// </summary>
    public void InitializeMatchForPlayback(PlayerData[] playerDatas, MatchReplayData data) {
        NorsavoLogger.Log("MatchStateController.InitializeMatchForPlayback() " + data.matchID);
        MatchSceneController.instance.InitializeForPlayback(playerDatas);
        status = MatchStatus.Ready;

        ReplayMatchData match = data.replayMatchData;
        playbackMsgs = match.matchStateMsgs.Select(msg => new KeyValuePair<float, Action>(msg.matchTime, () => ApplyMatchStateMsg(msg)))
            .Concat(match.cardStateMsgs.Select(msg => new KeyValuePair<float, Action>(msg.matchTime, () => ApplyCardStateMsg(msg))))
            .Concat(match.unitStateMsgs.Select(msg => new KeyValuePair<float, Action>(msg.matchTime, () => ApplyUnitStateMsg(msg))))
            .OrderBy(entry => entry.Key)
            .ToList();
        playbackIndex = 0;
    }

    void PlayRecordedMessages() {
        while (playbackIndex < playbackMsgs.Count && playbackMsgs[playbackIndex].Key <= matchTime) {
            playbackMsgs[playbackIndex++].Value();
        }
    }

    #endregion
}
