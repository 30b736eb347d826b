/*
 * Networked player object for a match, built on Unity's UNet high-level API: it carries the
 * player's serialized PlayerData and id to clients through sync lists, ties the player to a ship
 * and, for bots, to a BotController, and relays user actions from client to server. Client
 * wrappers such as ClientDeployCard, CompleteTurn and ClientShowPlayerMsg go through the CallCmd*
 * senders. Each sender either runs the command body directly when this instance is also the
 * server, or writes a command message that the server decodes in the matching InvokeCmd* method.
 * Card deploys are not applied at once: SvrDeployCard stamps each request with a future
 * deployMatchTime and queues it, FixedUpdate drains due entries, and ProcessDeployData checks
 * energy and the hand before asking the match state controller to deploy the card and its unit.
 * The serialize overrides, the dirty bits in the Network* setters and the ids registered in the
 * static constructor must stay in step for the wire format to match.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System.Runtime.InteropServices;

/// <summary>
/// Sends this behaviour's state on channel 1, the same channel GetNetworkChannel returns, and
/// limits sync-var updates to one every 0.1 seconds.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.1f)]
public class PlayerController : NetworkBehaviour {

    /// <summary>
    /// PlayerData serialized to bytes and stored one byte per int so it can travel as a
    /// SyncListInt. OnStartClient casts each entry back to a byte and reads the PlayerData from the
    /// result, so the bytes must be in place before that callback runs on a client.
    /// </summary>
    public SyncListInt playerDataByteArray = new SyncListInt();
    /// <summary>
    /// Holds at most one element, the player id, written only through the id setter; as a
    /// SyncListInt its contents reach clients with the rest of the synced state.
    /// </summary>
    SyncListInt idList = new SyncListInt();

    /// <summary>
    /// Set false in Awake; when true, SvrProcessNetworkPing stretches the server lead time by a
    /// factor of 1.3. Writes go through NetworkisReconnect so dirty bit 1 is raised.
    /// </summary>
    [SyncVar]
    public bool isReconnect;

    /// <summary>
    /// Starts true in Awake. When false on a client, OnStartClient skips reading playerData and
    /// StartClient returns before any ship is set up, so the player stays inert there.
    /// </summary>
    [SyncVar]
    public bool isValid;

    /// <summary>
    /// Looked up when Start calls StartServer or StartClient, and cleared in OnDestroy. Commands,
    /// FixedUpdate and ProcessDeployData all dereference it, so they rely on Start having run
    /// first.
    /// </summary>
    MatchSceneController matchSceneController;
    /// <summary>
    /// Only set by Initialize for players whose botType is not None; OnDestroy destroys its
    /// GameObject.
    /// </summary>
    public BotController botController;
    /// <summary>
    /// Latest measurement built by SvrProcessNetworkPing, replaced on each call; null until the
    /// first ping arrives.
    /// </summary>
    public PingData lastServerPing;
    /// <summary>
    /// Chooses between the two card reordering schemes in ProcessDeployData when the hand is not a
    /// cooldown hand.
    /// </summary>
    public bool shouldShiftCardsForwardWhenSorting;
    PlayerData _playerData;

    // deployQueue is only used on server - it is a queue that stores card deploy requests that have been sent from client but not processed yet.
    // Card deploy requests are queued on SvrDeployCard, and processed on all clients when CurrentMatchTime > DeployData.deployMatchTime.
    // This is necessary to sync multiple clients that have a slightly different Time due to network latency while deploying card.
    List<DeployData> deployQueue;
    /// <summary>
    /// Raised by SvrDeployCard with the card id and lane id as soon as a request is queued. This
    /// happens before ProcessDeployData checks whether the deploy is allowed, so listeners also see
    /// requests that are later cancelled.
    /// </summary>
    public event System.Action<int, int> OnDeployCardRequestReceived;

    /// <summary>
    /// Hash ids assigned in the static constructor; each tags a sync list, command or RPC on the
    /// wire and selects the matching Invoke* handler on the receiving side.
    /// </summary>
    static int kListplayerDataByteArray;
    static int kListidList;
    static int kCmdCmdResyncPlayer;
    static int kCmdCmdCompleteTurn;
    static int kCmdCmdUnPauseGame;
    static int kCmdCmdCaptureUserAction;
    static int kCmdCmdRecordTouchCardStatus;
    static int kCmdCmdDeployCard;
    static int kCmdCmdShowPlayerMsg;
    static int kRpcRpcShowPlayerMsg;
    static int kCmdCmdShowPlayerEmote;
    static int kRpcRpcShowPlayerEmote;

    /// <summary>
    /// Assigned by Initialize and cleared in OnDestroy; ProcessDeployData, the touch and action
    /// commands and the message and emote RPCs all act on this ship.
    /// </summary>
    public ShipController shipController {
        get;
        protected set;
    }

    // playerData on local machine will be null at start. It is set from NetworkDataProvider.Initialize() or from OnStartClient(). 
    public PlayerData playerData {
        // The getter is private, so outside code only sees PlayerData through uuid, botType and
        // idString, which return defaults while it is null.
        private get {
            return _playerData;
        }
        set {
            _playerData = value;
        }
    }

    public string uuid {
        get {
            return playerData != null ? playerData.uuid : null;
        }
    }

    /// <summary>
    /// Reports BotType.None while playerData is unset, so callers of this property treat a player
    /// whose data has not arrived as not a bot.
    /// </summary>
    public BotType botType {
        get {
            return playerData != null ? playerData.botType : BotType.None;
        }
    }

    public float lastClientRTT {
        get;
        protected set;
    }

    /// <summary>
    /// Reads -1 while idList is empty. The setter clears before adding, so the list never holds
    /// more than one id: setting 3 leaves idList as [3].
    /// </summary>
    public int id {
        get {
            return (idList.Count == 0) ? -1 : idList[0];
        }
        set {
            idList.Clear();
            idList.Add(value);
        }
    }

    /// <summary>
    /// Label for log messages. Until playerData is known only the id is shown, as "(5)", and shipID
    /// prints as null before a ship is attached.
    /// </summary>
    public string idString {
        get {
            if (playerData == null) {
                return "(" + id + ")";
            }
            return "Player(displayName:" + playerData.displayName + " uuid:" + playerData.uuid + " playerID:" + id + " botType:" + playerData.botType + " shipID:" + ((shipController != null) ? shipController.shipID.ToString() : "null") + ")";
        }
    }

    /// <summary>
    /// The sync vars are set through the Network* setters so their dirty bits agree with the
    /// values. Both sync lists are bound to this behaviour with hash ids from the static
    /// constructor, which the language runs before the first instance is created.
    /// </summary>
    void Awake()
    {
        deployQueue = new List<DeployData>();
        NetworkisReconnect = false;
        shipController = null;
        NetworkisValid = true;
        lastServerPing = null;

        playerDataByteArray.InitializeBehaviour(this, kListplayerDataByteArray);
        idList.InitializeBehaviour(this, kListidList);
    }

    /// <summary>
    /// Registers the bot display-name handler only for bot players. playerData must already be set
    /// on the server here, since its botType is read without a null check. NetworkServer handlers
    /// are keyed by message type for the whole server, and OnDestroy removes this one by that same
    /// type.
    /// </summary>
    public override void OnStartServer()
    {
        base.OnStartServer();
        if (playerData.botType != BotType.None) {
            NetworkServer.RegisterHandler((short) NetworkMessageType.SetBotDisplayName, SetBotDisplayNameMsgHandler);
        }
    }

    /// <summary>
    /// Unpacks the string sent by SetDisplayNameAndSendItToServer on a client and applies it
    /// through SetBotDisplayNameServer.
    /// </summary>
    private void SetBotDisplayNameMsgHandler(NetworkMessage netMsg)
    {
        var msg = netMsg.ReadMessage<NetworkSystem.StringMessage>();
        SetBotDisplayNameServer(msg.value);
    }

    /// <summary>
    /// Rebuilds PlayerData on each client from the synced byte list; for an invalid player
    /// playerData stays null.
    /// </summary>
    public override void OnStartClient()
    {
        base.OnStartClient();
        if (!isValid) {
            return;
        }
        // Each int holds one byte; the cast keeps its low 8 bits, so an entry of 200 comes back as
        // byte 200.
        byte[] playerDataBuffer = new byte[playerDataByteArray.Count];
        for(int i = 0; i < playerDataBuffer.Length; i++) {
            playerDataBuffer[i] = (byte)playerDataByteArray[i];
        }
        NetworkReader networkReader = new NetworkReader(playerDataBuffer);
        playerData = networkReader.ReadMessage<PlayerData>();

        // Runs only when the client manager singleton exists, a matchmaking opponent name is
        // known, this player is a bot and the debug flag for showing real bot names is off.
        if (PlayFabClientManager.Instance != null
            && !string.IsNullOrEmpty(MetaGameClient.Instance.opponentDisplayName)
            && playerData.botType != BotType.None
            && !GameConstants.DEBUG_SHOW_REAL_BOT_NAME
            ) {
            // if the matchmaking server finds a fake opponent, it doesn't send its name because it uses the name of the local player. This is to hide the fact that its a bot.
            SetDisplayNameAndSendItToServer(MetaGameClient.Instance.opponentDisplayName);
        }
    }

    /// <summary>
    /// The local copy is updated first, so this client shows the new name even when no meta-game
    /// connection exists and nothing is sent.
    /// </summary>
    void SetDisplayNameAndSendItToServer(string name)
    {
        playerData.displayName = name;
        var connection = ClientNetworkConnectionManager.Instance.GetMetaGameConnection();
        if (connection != null) {
            connection.Send((short) NetworkMessageType.SetBotDisplayName, new NetworkSystem.StringMessage(playerData.displayName));
        }
    }

    /// <summary>
    /// Ignored for players that are not bots. The ship's playerData is set as well, so both places
    /// show the name whether or not they refer to the same object.
    /// </summary>
    void SetBotDisplayNameServer(string name)
    {
        if (playerData.botType != BotType.None) {
            playerData.displayName = name;

            if (shipController != null) {
                shipController.playerData.displayName = name;
            }
        }
    }

    /// <summary>
    /// Runs only on the client that owns this player.
    /// </summary>
    public override void OnStartLocalPlayer()
    {
        base.OnStartLocalPlayer ();

        // Disconnections can happen on matches that have started long ago. Only set reconnect PlayerPrefs during the beginning of a match.
        if (PlayFabClientManager.Instance != null && FindObjectOfType<MatchStateController> ().matchTime < 10f) {
            var metaGameClient = MetaGameClient.Instance;
            // Stores the current match's matchmaking host, port, match id, ticket and opponent
            // details in PlayerPrefs through ReconnectionDataUtility.
            ReconnectionDataUtility.SetReconnectDataInPlayerPrefs(
                metaGameClient.matchMakingHost,
                metaGameClient.matchMakingPort,
                metaGameClient.matchID,
                metaGameClient.matchMakingTicket,
                metaGameClient.opponentDisplayName,
                metaGameClient.opponentLevel,
                metaGameClient.opponentRank,
                metaGameClient.matchType
            );
        }
    }

    /// <summary>
    /// On a host both isServer and isClient are true, so only the server path runs there and
    /// StartClient is skipped for this object.
    /// </summary>
    void Start() {
        if (isServer) {
            StartServer();
        } else if (isClient) {
            StartClient();
        }
    }

    /// <summary>
    /// Public, so the inner isServer check guards callers other than Start.
    /// </summary>
    public void StartServer()
    {
        matchSceneController = FindObjectOfType<MatchSceneController>();
        NorsavoLogger.Log("PlayerController.StartServer()  id? " + id + " @operatingStopWatch: " + matchSceneController.matchStateController.operatingStopWatch.ElapsedMilliseconds);
        if (isServer) {
            // InitializeServerPlayer reports whether a ship was created for this player; ready
            // messages go out only then, so a player that gets no ship never reports ready from
            // here.
            var didCreateShip = matchSceneController.InitializeServerPlayer(this);
            if (didCreateShip) {
                matchSceneController.matchStateController.SendPlayerControllerReadyMsg(id, PlayerControllerReadyMessage.MsgType.Server);
                // In a Host build the server also sends the Local and Remote ready messages for
                // this id, because on a host Start never reaches StartClient and its delayed ready
                // coroutine.
                if (GameConstants.BUILD_MODE == BuildMode.Host) {
                    matchSceneController.matchStateController.SendPlayerControllerReadyMsg(id, PlayerControllerReadyMessage.MsgType.Local);
                    matchSceneController.matchStateController.SendPlayerControllerReadyMsg(id, PlayerControllerReadyMessage.MsgType.Remote);

                } else if (botController != null && botController.botType != BotType.None) {
                    // Against a bot, the Remote ready message is sent for id 0 and the Local one
                    // for id 1; these values do not depend on this player's id.
                    matchSceneController.matchStateController.SendPlayerControllerReadyMsg(0, PlayerControllerReadyMessage.MsgType.Remote);
                    matchSceneController.matchStateController.SendPlayerControllerReadyMsg(1, PlayerControllerReadyMessage.MsgType.Local);
                }
            }
        }
    }

    /// <summary>
    /// Invalid players return before anything is looked up, leaving matchSceneController null for
    /// them.
    /// </summary>
    public void StartClient()
    {
        if (!isValid) {
            return;
        }

        matchSceneController = FindObjectOfType<MatchSceneController>();
        NorsavoLogger.Log("PlayerController.StartClient()  id:" + id + " islocalPlayer:" + isLocalPlayer + " isClient:" + isClient + " isReconnect:" + isReconnect + " isValid: " + isValid + " clientTime:" + Time.time + " @operatingStopWatch:" + matchSceneController.matchStateController.operatingStopWatch.ElapsedMilliseconds);
        // Readiness is signalled only when InitializeClientPlayer created the ship, and then only
        // after the wait in SendPlayerControllerReadyMsgWithDelay.
        var didCreateShip = matchSceneController.InitializeClientPlayer(this);
        if (didCreateShip) {
            StartCoroutine(SendPlayerControllerReadyMsgWithDelay());
        }
    }

    /// <summary>
    /// Waits until the match state controller has started operating, then 0.1 more seconds, before
    /// sending the ready message; the type is Local for the owning client's player and Remote for
    /// the others.
    /// </summary>
    IEnumerator SendPlayerControllerReadyMsgWithDelay()
    {
        yield return new WaitUntil(() => matchSceneController.matchStateController.isStartedOperating);
        yield return new WaitForSeconds(0.1f);

        // Tell the server we are ready to send data about this player (notablly status for handling turn completes, and other status - this is only called for remote players)
        var msgType = this.isLocalPlayer ? PlayerControllerReadyMessage.MsgType.Local : PlayerControllerReadyMessage.MsgType.Remote;
        matchSceneController.matchStateController.SendPlayerControllerReadyMsg(id, msgType);
    }

    /// <summary>
    /// Binds this player to its ship and, for a bot, instantiates the bot prefab for its botType
    /// and initializes its BotController with this player. Returns the PlayerData this controller
    /// holds. playerData must be set first, as its botType is read without a null check.
    /// </summary>
    public PlayerData Initialize(ShipController _shipController)
    {
        shipController = _shipController;
        if (this.playerData.botType != BotType.None) {
            var botObj = GameObject.Instantiate(AssetManagerController.assetManager.GetBotPrefab(playerData.botType)) as GameObject;
            botController = botObj.GetComponent<BotController>();
            botController.Initialize(this, playerData);
        }
        return playerData;
    }

    /// <summary>
    /// Server-only drain of deployQueue, run on each physics step.
    /// </summary>
    void FixedUpdate()
    {
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so with a 0.02 s step
        // the tolerance is 0.01 s: a request stamped for 42.90 is processed once matchTime reaches
        // 42.89, without waiting one more step.
        var deployEpsilonTolerance = Time.deltaTime * 0.5f;

        if (isServer && deployQueue.Count > 0) {
            // Walks backwards so RemoveAt does not shift entries not yet visited; when several
            // requests fall due in one step, later-queued ones are processed first.
            for (var i = deployQueue.Count - 1; i >= 0; --i) {
                if (deployQueue[i].deployMatchTime <= matchSceneController.matchStateController.matchTime + deployEpsilonTolerance) {
                    var deployData = deployQueue[i];
                    // The entry is removed before processing, so a request is handled once even
                    // when ProcessDeployData returns early on a failed check.
                    deployQueue.RemoveAt(i);

                    ProcessDeployData(deployData);
                }
            }
        }
    }

    /// <summary>
    /// Detaches this player from its ship and the scene controller, destroys the bot object and
    /// drops the queued deploys; pending requests are discarded, not processed.
    /// </summary>
    void OnDestroy()
    {
        NorsavoLogger.Log("PlayerController.OnDestroy() id? " + id + " isServer? " + isServer + " isClient? " + isClient + " isLocalPlayer? " + isLocalPlayer);
        // Undoes the registration in OnStartServer, under the same message type.
        if (isServer && playerData.botType != BotType.None) {
            NetworkServer.UnregisterHandler((short)NetworkMessageType.SetBotDisplayName);
        }
        if (shipController != null) {
            shipController.RemovePlayer(this);
        }
        if (matchSceneController != null) {
            matchSceneController.RemovePlayer(this);
        }
        if (botController != null) {
            Destroy(botController.gameObject);
            botController = null;
        }
        deployQueue.Clear();
        deployQueue = null;
        shipController = null;
        matchSceneController = null;
    }

    /// <summary>
    /// Turns one client ping report into PingData. clockDelta estimates client clock minus server
    /// clock: a client that sent at 10.0 with 0.2 s latency, received by the server at 12.2, gives
    /// 10.0 - (12.2 - 0.2) = -2.0. operatingClockDelta does the same with the operating stopwatch
    /// times.
    /// </summary>
    public void SvrProcessNetworkPing(float clientLatency, float clientMsgSentTime, float serverMsgReceivedTime, float clientMsgSentOperatingTime, float serverMsgReceivedOperatingTime, float avgMetaGameNetworkLatency, bool isLowEndDevice)
    {
        var pingData = new PingData();
        pingData.clientLatency = clientLatency;
        pingData.avgMetaGameLatency = avgMetaGameNetworkLatency;
        pingData.isLowEndDevice = isLowEndDevice;
        pingData.clockDelta = clientMsgSentTime - (serverMsgReceivedTime - clientLatency);
        pingData.operatingClockDelta = clientMsgSentOperatingTime - (serverMsgReceivedOperatingTime - clientLatency);
        this.lastServerPing = pingData;

        var clientLeadTime = Mathf.Min(clientLatency, avgMetaGameNetworkLatency);    // Might not be ideal under all circumstances ...
        // Lead time is 3 times the smaller latency below 0.5 s and 2.5 times from 0.5 s on,
        // floored at 0.7 s, or 0.95 s on low-end devices. A latency of 0.3 s gives 0.9 s; a
        // latency of 0.1 s gives 0.3 s, which is raised to the 0.7 s floor.
        var clientLeadTimeFactor = (clientLeadTime < 0.5f) ? 3f * clientLeadTime : 2.5f * clientLeadTime;
        // maintain a buffer time for low end devices, because they might take longer to progress deploying the card.
        var minDelayForLowEndDevice = isLowEndDevice ? 0.95f : 0.7f;

        // A reconnecting player gets 30% more lead time, so 0.9 s becomes 1.17 s.
        if (isReconnect) {
            pingData.serverLeadTime = Mathf.Max(minDelayForLowEndDevice, clientLeadTimeFactor) * 1.3f;
        } else {
            pingData.serverLeadTime = Mathf.Max(minDelayForLowEndDevice, clientLeadTimeFactor);
        }
        NorsavoLogger.Log("SvrReceivedNetworkMeasure playerID: " + id + " networkLatency: " + clientLatency + " clientMsgSentTime: " + clientMsgSentTime + " serverMsgReceivedTime: " + serverMsgReceivedTime + " pingData.clockDelta: " + pingData.clockDelta
            + " pingData.operatingClockDelta: " + pingData.operatingClockDelta + " pingData.serverLeadTime: " + pingData.serverLeadTime + " isReconnect: " + isReconnect);
    }

    /// <summary>
    /// Forwards the client's extra delay factor to ResyncPlayer on the match state controller,
    /// passing this player.
    /// </summary>
    [Command]
    public void CmdResyncPlayer(float addedDelayFactor)
    {
        matchSceneController.matchStateController.ResyncPlayer(this, addedDelayFactor);
    }

    /// <summary>
    /// Like the other [Client] wrappers in this class, it only logs a warning when no client is
    /// active. Otherwise it sends the command through CallCmdCompleteTurn, which runs the command
    /// in place on a host.
    /// </summary>
    [Client]
    public void CompleteTurn()
    {
        if (!NetworkClient.active) {
            Debug.LogWarning("[Client] function 'System.Void PlayerController::CompleteTurn()' called on server");
            return;
        }
        CallCmdCompleteTurn();
    }

    /// <summary>
    /// The turn is completed for this player's synced id, not for an id supplied in the message.
    /// </summary>
    [Command]
    public void CmdCompleteTurn()
    {
        matchSceneController.matchStateController.PlayerCompletedTurn(id);
    }

    [Client]
    public void UnPauseGame()
    {
        if (!NetworkClient.active) {
            Debug.LogWarning("[Client] function 'System.Void PlayerController::UnPauseGame()' called on server");
            return;
        }
        CallCmdUnPauseGame();
    }

    /// <summary>
    /// The unpause applies to the whole match, not only to this player.
    /// </summary>
    [Command]
    public void CmdUnPauseGame()
    {
        matchSceneController.matchStateController.UnPauseGame();
    }
        
    /// <summary>
    /// Sends the action to the server and, outside Host builds, also records it right away on this
    /// client's match state controller, so it is captured on both sides.
    /// </summary>
    [Client]
    public void CaptureUserAction(UserActionType actionType)
    {
        if (!NetworkClient.active) {
            Debug.LogWarning("[Client] function 'System.Void PlayerController::CaptureUserAction(UserActionType)' called on server");
            return;
        }
        CallCmdCaptureUserAction(actionType);
        if (GameConstants.BUILD_MODE != BuildMode.Host) {
            // on host recording happens in the command function, where proper rtt etc .. offsets are also given.
            matchSceneController.matchStateController.CaptureUserAction(shipController, actionType);
        }
    }

    /// <summary>
    /// Recorded against this player's own ship on the server.
    /// </summary>
    [Command]
    void CmdCaptureUserAction(UserActionType actionType)
    {
        matchSceneController.matchStateController.CaptureUserAction(shipController, actionType);
    }
        
    [Client]
    public void RecordCardTouchStatus(int cardID, bool isBegin)
    {
        if (!NetworkClient.active) {
            Debug.LogWarning("[Client] function 'System.Void PlayerController::RecordCardTouchStatus(System.Int32,System.Boolean)' called on server");
            return;
        }
        CallCmdRecordTouchCardStatus(cardID, isBegin);
    }

    [Command]
    void CmdRecordTouchCardStatus(int cardID, bool isBegin)
    {
        var matchStateController = matchSceneController.matchStateController;
        // The touch is timestamped with the server's current matchTime, not a client time.
        matchStateController.TouchCard(cardID, shipController, matchStateController.matchTime, isBegin);
    }
        
    /// <summary>
    /// Nothing is applied on this client; the request goes to the server through CallCmdDeployCard.
    /// </summary>
    [Client]
    public void ClientDeployCard(DeployData deployData)
    {
        if (!NetworkClient.active) {
            Debug.LogWarning("[Client] function 'System.Void PlayerController::ClientDeployCard(DeployData)' called on server");
            return;
        }
        CallCmdDeployCard(deployData);
    }

    // Card deployment is sent from the client. It should NOT be handled on client, because it should only be processed when it is sent from other clients to server and server can then send them to all clients to handle, so they are in sync.
    [Command]
    public void CmdDeployCard(DeployData deployData)
    {
        // Only the server's own deploys may skip the energy cost, never a client's.
        deployData.ignoreEnergyCost = false;
        // Everything from here on is shared with server-side callers that call SvrDeployCard
        // directly.
        SvrDeployCard(deployData);
    }

    /// <summary>
    /// Stamps a deploy request with when it should happen and how long it lasts, then queues it for
    /// FixedUpdate.
    /// </summary>
    [Server]
    public void SvrDeployCard(DeployData deployData)
    {
        if (!NetworkServer.active) {
            Debug.LogWarning("[Server] function 'System.Void PlayerController::SvrDeployCard(DeployData)' called on client");
            return;
        }
        // deployMatchTime lands 0.1 s plus the request's deploymentDelay after the current server
        // matchTime: at matchTime 42.0 with a delay of 0.8, the request is due at 42.9.
        var serverTime = matchSceneController.matchStateController.matchTime;
        // To avoid being late, deploy always a bit in the future (adapting for network latency)
        /* Time line:
        |                   |                    |                            |                
        deployMatchTime=    origMatchTime       Pause                        origMatchTime             
         = serverTime =   = deployData.        ==================            + 1f         
         clientTime    +   deploymentDelay     MatchDuration minus
                      (rtt + own response       remaining time left 
                       time + skin delay)        since pause triggered

        There are two timelines in the game:
        1) matchTime: The actual timer which the match shows and sort of track playerActivity with, 
            which is however not running on a continually manner, because it pauses while a player is
            in between turns. This timeline is actually the client timeline , but for the purpose of the bot
            we need to know when the last time this timer was running. (we will convert it to botTimeLine by
            substracting the time that was spent pausing). These times are tracked by:
                deployData.origMatchTime, playerActivity.matchTimeLastTurnStart, playerActivity.lastActivityMatchTime

        2) matchStopWatchTime: This is the actual server timeline, which never pauses and is used to 
        keep players in sync and for the actual gameplay. This timeline is also used to make sure
        all deployments take place even if due to network latency clients don't receive the deploy message
        early enough. It tracked by:
                deployData.deploymentDelay, deployData.deployMatchTime
        */
        deployData.deployMatchTime = serverTime + 0.1f + deployData.deploymentDelay;
        // The part still left of the one second after the card's original match time, never below
        // zero. origMatchTime 41.5 at matchTime 42.0 leaves 0.5; origMatchTime 40.0 gives max(0,
        // -1) = 0.
        deployData.deployDuration = Mathf.Max(0f, deployData.origMatchTime + 1f - matchSceneController.matchStateController.matchTime);
        NorsavoLogger.Log("SvrDeployCard: " + deployData.cardID + " @" + matchSceneController.matchStateController.matchTime + " @Time: " + Time.time + " @FixedTime: " + Time.fixedTime + " @matchStopWatch: " + matchSceneController.matchStateController.matchStopWatchTime + " @operatingStopWatch: " + matchSceneController.matchStateController.operatingStopWatch.ElapsedMilliseconds + " deployMatchTime: " + deployData.deployMatchTime + "  origMatchTime:" + deployData.origMatchTime + " deployDuration: " + deployData.deployDuration + " @SystemTime: " + System.DateTime.Now.ToString("O"));
        // The request is queued even when the player lacks energy; that check only happens when
        // the request is processed.
        deployQueue.Add(deployData);

        if (OnDeployCardRequestReceived != null) {
            OnDeployCardRequestReceived(deployData.cardID, deployData.laneID);
        }
    }

    /// <summary>
    /// Applies a due deploy on the server: mirrors the position if needed, enforces energy and hand
    /// membership unless a bot may break the rules, works out the new hand order and energy, then
    /// asks the match state controller to deploy the card and spawn its unit.
    /// </summary>
    [Server]
    void ProcessDeployData(DeployData deployData)
    {
        if (!NetworkServer.active) {
            Debug.LogWarning("[Server] function 'System.Void PlayerController::ProcessDeployData(DeployData)' called on client");
            return;
        }

        NorsavoLogger.Log("ProcessDeployData: " + deployData.cardID + " DeployMatchTime: " + deployData.deployMatchTime + " @" + matchSceneController.matchStateController.matchTime + " @Time: " + Time.time + " @FixedTime: " + Time.fixedTime + " @matchStopWatch: " + matchSceneController.matchStateController.matchStopWatchTime + " @operatingStopWatch: " + matchSceneController.matchStateController.operatingStopWatch.ElapsedMilliseconds + " @SystemTime: " + System.DateTime.Now.ToString("O"));

        float deployX;
        // A request whose shipID is not this controller's ship is mirrored across x = 0, so a
        // pos2D.x of 2.5 becomes -2.5.
        if (deployData.shipID != shipController.shipID) {
            deployX = -deployData.pos2D.x;
        } else {
            deployX = deployData.pos2D.x;
        }
        int[] newCardSortOrder = null;
        // Looked up before the checks; the card's unit data, card data and unit level are used
        // further down.
        var card = shipController.FindCardOfID(deployData.cardID);
        // ignoreEnergyCost reduces the cost to zero; CmdDeployCard clears that flag for every
        // request that arrives as a command.
        var energyCost = deployData.ignoreEnergyCost ? 0f : card.unitData.energyCost;
        bool shouldCheckEnergyCostFailures = true;
        // If the bot data loaded for the ship's bot type allows rule violations, neither the
        // energy check nor the in-hand check can cancel the deploy.
        if (shipController.playerData.botType != BotType.None && BotDataUtil.LoadBotData(shipController.playerData.botType, 1).canViolateDeploymentRules) {
            shouldCheckEnergyCostFailures = false;
        }
        // Failing either check cancels the deploy with the ship's current energy and stops here,
        // so nothing is deducted.
        if ((energyCost > shipController.energyVal || !shipController.IsCardInPlayerHand(deployData.cardID)) && shouldCheckEnergyCostFailures) {
            // this could happen when the player continously deploys a card even though the mana has run out.
            NorsavoLogger.Log("PlayerController.ProcessDeployData() doesn't have enough mana to deploy cardID: " + deployData.cardID + " for playerID: " + deployData.playerID);
            matchSceneController.matchStateController.CancelCardDeploy(deployData.cardID, shipController, shipController.energyVal);
            return;
        }
        // With energy 7 and a cost of 3 the result is 4; the value is passed on to DeployCard, not
        // written to the ship here.
        var newEnergyVal = shipController.energyVal - energyCost;

        int newDiscardedCardID;
        // A cooldown hand has no reordering, so newCardSortOrder stays null.
        if (GameConstants.HAND_TYPE == HandType.Cooldown) {
            newDiscardedCardID = 0;
        } else {
            // Works on a copy of the ship's order; the new order is handed to DeployCard instead
            // of being written back here.
            var sortOrder = new List<int>();
            for (var i = 0; i < shipController.cardSortOrder.Count; ++i)
            {
                sortOrder.Add(shipController.cardSortOrder[i]);
            }
            // Since we're using sort order for playing sound effects, we order them in reverse so it sounds normal.
            if (!shouldShiftCardsForwardWhenSorting)
            {
                // The deployed card's slot is refilled with the card at index CARDS_PER_HAND +
                // NEXT_CARDS_SHOWN - 1, cards from that index on move one place forward, and the
                // deployed card goes last. If that sum were 5, deploying B from [A,B,C,D,E,F,G]
                // gives [A,E,C,D,F,G,B].
                for (var i = 0; i < (sortOrder.Count - 1); ++i)
                {
                    if (sortOrder[i] == deployData.cardID)
                    {
                        sortOrder[i] = sortOrder[GameConstants.CARDS_PER_HAND + GameConstants.NEXT_CARDS_SHOWN - 1];
                    }
                    else if (i >= (GameConstants.CARDS_PER_HAND + GameConstants.NEXT_CARDS_SHOWN - 1))
                    {
                        sortOrder[i] = sortOrder[i + 1];
                    }
                }
                sortOrder[sortOrder.Count - 1] = deployData.cardID;
            }
            else
            {
                // Cascade cards to preview area - more consistent with "tap to redeploy" behaviour
                var moveNextCards = false;
                // Every card after the deployed one shifts one slot forward and the deployed card
                // goes last: deploying B from [A,B,C,D,E] gives [A,C,D,E,B].
                for (var i = 0; i < (sortOrder.Count - 1); ++i)
                {
                    if (sortOrder[i] == deployData.cardID) { moveNextCards = true; }
                    if (moveNextCards)
                    {
                        sortOrder[i] = sortOrder[i + 1];
                    }
                }
                sortOrder[sortOrder.Count - 1] = deployData.cardID;
            }
            newCardSortOrder = sortOrder.ToArray();
            // No card is discarded in either hand type.
            newDiscardedCardID = 0;
        }

        // DeployCard receives the updated hand order and energy. DeployUnit then spawns the card's
        // unit at the mirrored x in the same lane with the same deployDuration, so card and unit
        // share one timing.
        matchSceneController.matchStateController.DeployCard(deployData.cardID, shipController, newCardSortOrder, newDiscardedCardID, newEnergyVal, deployData.laneID, deployX, deployData.deployDuration);
        matchSceneController.matchStateController.DeployUnit(card.cardData.unitType, card.unitLevel, 1f, shipController, deployX, deployData.laneID, false, null, 0f, deployData.deployDuration);
    }

    [Client]
    public void ClientShowPlayerMsg(string msg)
    {
        if (!NetworkClient.active) {
            Debug.LogWarning("[Client] function 'System.Void PlayerController::ClientShowPlayerMsg(System.String)' called on server");
            return;
        }
        // The sender sees its bubble at once; RpcShowPlayerMsg skips the local player so the
        // bubble is not shown twice on that client.
        shipController.ShowSpeechBubble(msg);
        CallCmdShowPlayerMsg(msg);
    }

    [Command]
    protected void CmdShowPlayerMsg(string msg)
    {
        SvrShowPlayerMsg(msg);
    }

    /// <summary>
    /// Public, so server code can broadcast a message for this player without a client command.
    /// </summary>
    [Server]
    public void SvrShowPlayerMsg(string msg)
    {
        if (!NetworkServer.active) {
            Debug.LogWarning("[Server] function 'System.Void PlayerController::SvrShowPlayerMsg(System.String)' called on client");
            return;
        }
        CallRpcShowPlayerMsg(msg);
    }

    [ClientRpc]
    protected void RpcShowPlayerMsg(string msg)
    {
        if (!isLocalPlayer) {
            shipController.ShowSpeechBubble(msg);
        }
    }

    // The following emote methods are nearly identical to the
    // payer msg method - but they only take one param, an emote number.
    [Client]
    public void ClientShowPlayerEmote(EmoteType emote)
    {
        if (!NetworkClient.active) {
            Debug.LogWarning("[Client] function 'System.Void PlayerController::ClientShowPlayerEmote(EmoteType)' called on server");
            return;
        }
        // Shows the emote on this client first, as ClientShowPlayerMsg does with bubbles.
        matchSceneController.emoteController.ShowEmote(emote, shipController.shipID);
        CallCmdShowPlayerEmote(emote);
    }

    [Command]
    protected void CmdShowPlayerEmote(EmoteType emote)
    {
        SvrShowPlayerEmote(emote);
    }

    [Server]
    public void SvrShowPlayerEmote(EmoteType emote)
    {
        if (!NetworkServer.active) {
            Debug.LogWarning("[Server] function 'System.Void PlayerController::SvrShowPlayerEmote(EmoteType)' called on client");
            return;
        }
        CallRpcShowPlayerEmote(emote);
    }

    [ClientRpc]
    protected void RpcShowPlayerEmote(EmoteType emote)
    {
        // The owning client already showed the emote in ClientShowPlayerEmote.
        if (!isLocalPlayer) {
            matchSceneController.emoteController.ShowEmote(emote, shipController.shipID);
        }
    }

    #region System generated

    void UNetVersion()
    {
    }

    /// <summary>
    /// The setter raises dirty bit 1, which OnSerialize tests to decide whether to send
    /// isReconnect.
    /// </summary>
    public bool NetworkisReconnect {
        get {
            return this.isReconnect;
        }
        [param: In]
        set {
            base.SetSyncVar<bool> (value, ref this.isReconnect, 1u);
        }
    }

    /// <summary>
    /// The setter raises dirty bit 2, which OnSerialize tests to decide whether to send isValid.
    /// </summary>
    public bool NetworkisValid {
        get {
            return this.isValid;
        }
        [param: In]
        set {
            base.SetSyncVar<bool> (value, ref this.isValid, 2u);
        }
    }

    /// <summary>
    /// Client-side receiver for incremental changes to playerDataByteArray, routed here by
    /// kListplayerDataByteArray; with no active client it logs an error and ignores the message.
    /// </summary>
    protected static void InvokeSyncListplayerDataByteArray (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("SyncList playerDataByteArray called on server.");
            return;
        }
        ((PlayerController)obj).playerDataByteArray.HandleMsg (reader);
    }

    protected static void InvokeSyncListidList (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("SyncList idList called on server.");
            return;
        }
        ((PlayerController)obj).idList.HandleMsg (reader);
    }

    /// <summary>
    /// Server-side receiver for CmdResyncPlayer, reading the float that CallCmdResyncPlayer wrote.
    /// Each InvokeCmd* method below follows the same pattern, reading its arguments in the order
    /// the matching CallCmd* method writes them.
    /// </summary>
    protected static void InvokeCmdCmdResyncPlayer (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("Command CmdResyncPlayer called on client.");
            return;
        }
        ((PlayerController)obj).CmdResyncPlayer (reader.ReadSingle ());
    }

    protected static void InvokeCmdCmdCompleteTurn (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("Command CmdCompleteTurn called on client.");
            return;
        }
        ((PlayerController)obj).CmdCompleteTurn ();
    }

    protected static void InvokeCmdCmdUnPauseGame (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("Command CmdUnPauseGame called on client.");
            return;
        }
        ((PlayerController)obj).CmdUnPauseGame ();
    }

    protected static void InvokeCmdCmdCaptureUserAction (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("Command CmdCaptureUserAction called on client.");
            return;
        }
        ((PlayerController)obj).CmdCaptureUserAction ((UserActionType)reader.ReadInt32 ());
    }

    /// <summary>
    /// cardID arrives as a packed uint; the cast back to int keeps all 32 bits, so negative ids
    /// survive the round trip.
    /// </summary>
    protected static void InvokeCmdCmdRecordTouchCardStatus (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("Command CmdRecordTouchCardStatus called on client.");
            return;
        }
        ((PlayerController)obj).CmdRecordTouchCardStatus ((int)reader.ReadPackedUInt32 (), reader.ReadBoolean ());
    }

    /// <summary>
    /// DeployData is read with the counterpart of _WriteDeployData_None used in CallCmdDeployCard.
    /// </summary>
    protected static void InvokeCmdCmdDeployCard (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("Command CmdDeployCard called on client.");
            return;
        }
        ((PlayerController)obj).CmdDeployCard (Unity.GeneratedNetworkCode._ReadDeployData_None (reader));
    }

    protected static void InvokeCmdCmdShowPlayerMsg (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("Command CmdShowPlayerMsg called on client.");
            return;
        }
        ((PlayerController)obj).CmdShowPlayerMsg (reader.ReadString ());
    }

    protected static void InvokeCmdCmdShowPlayerEmote (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("Command CmdShowPlayerEmote called on client.");
            return;
        }
        ((PlayerController)obj).CmdShowPlayerEmote ((EmoteType)reader.ReadInt32 ());
    }

    /// <summary>
    /// Pattern shared by all CallCmd* senders: refuse when no client is active, run the command
    /// body directly when this instance is also the server, and otherwise serialize the call and
    /// send it.
    /// </summary>
    public void CallCmdResyncPlayer (float addedDelayFactor)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("Command function CmdResyncPlayer called on server.");
            return;
        }
        if (base.isServer) {
            this.CmdResyncPlayer (addedDelayFactor);
            return;
        }
        // Message layout: a zero short that reserves the length slot, the Command message type,
        // the command's hash id, this object's netId, then the arguments in order.
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Command);
        networkWriter.WritePackedUInt32 ((uint)kCmdCmdResyncPlayer);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        networkWriter.Write (addedDelayFactor);
        base.SendCommandInternal (networkWriter, 0, "CmdResyncPlayer");
    }

    public void CallCmdCompleteTurn ()
    {
        if (!NetworkClient.active) {
            Debug.LogError ("Command function CmdCompleteTurn called on server.");
            return;
        }
        if (base.isServer) {
            this.CmdCompleteTurn ();
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Command);
        networkWriter.WritePackedUInt32 ((uint)kCmdCmdCompleteTurn);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        base.SendCommandInternal (networkWriter, 0, "CmdCompleteTurn");
    }

    public void CallCmdUnPauseGame ()
    {
        if (!NetworkClient.active) {
            Debug.LogError ("Command function CmdUnPauseGame called on server.");
            return;
        }
        if (base.isServer) {
            this.CmdUnPauseGame ();
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Command);
        networkWriter.WritePackedUInt32 ((uint)kCmdCmdUnPauseGame);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        base.SendCommandInternal (networkWriter, 0, "CmdUnPauseGame");
    }

    public void CallCmdCaptureUserAction (UserActionType actionType)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("Command function CmdCaptureUserAction called on server.");
            return;
        }
        if (base.isServer) {
            this.CmdCaptureUserAction (actionType);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Command);
        networkWriter.WritePackedUInt32 ((uint)kCmdCmdCaptureUserAction);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        networkWriter.Write ((int)actionType);
        base.SendCommandInternal (networkWriter, 0, "CmdCaptureUserAction");
    }

    public void CallCmdRecordTouchCardStatus (int cardID, bool isBegin)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("Command function CmdRecordTouchCardStatus called on server.");
            return;
        }
        if (base.isServer) {
            this.CmdRecordTouchCardStatus (cardID, isBegin);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Command);
        networkWriter.WritePackedUInt32 ((uint)kCmdCmdRecordTouchCardStatus);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        networkWriter.WritePackedUInt32 ((uint)cardID);
        networkWriter.Write (isBegin);
        base.SendCommandInternal (networkWriter, 0, "CmdRecordTouchCardStatus");
    }

    /// <summary>
    /// On a host this calls CmdDeployCard directly, so the ignoreEnergyCost reset applies there as
    /// well.
    /// </summary>
    public void CallCmdDeployCard (DeployData deployData)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("Command function CmdDeployCard called on server.");
            return;
        }
        if (base.isServer) {
            this.CmdDeployCard (deployData);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Command);
        networkWriter.WritePackedUInt32 ((uint)kCmdCmdDeployCard);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        Unity.GeneratedNetworkCode._WriteDeployData_None (networkWriter, deployData);
        base.SendCommandInternal (networkWriter, 0, "CmdDeployCard");
    }

    public void CallCmdShowPlayerMsg (string msg)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("Command function CmdShowPlayerMsg called on server.");
            return;
        }
        if (base.isServer) {
            this.CmdShowPlayerMsg (msg);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Command);
        networkWriter.WritePackedUInt32 ((uint)kCmdCmdShowPlayerMsg);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        networkWriter.Write (msg);
        base.SendCommandInternal (networkWriter, 0, "CmdShowPlayerMsg");
    }

    public void CallCmdShowPlayerEmote (EmoteType emote)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("Command function CmdShowPlayerEmote called on server.");
            return;
        }
        if (base.isServer) {
            this.CmdShowPlayerEmote (emote);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Command);
        networkWriter.WritePackedUInt32 ((uint)kCmdCmdShowPlayerEmote);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        networkWriter.Write ((int)emote);
        base.SendCommandInternal (networkWriter, 0, "CmdShowPlayerEmote");
    }

    /// <summary>
    /// Client-side receivers for the two RPCs; each reads the single argument its CallRpc* sender
    /// wrote.
    /// </summary>
    protected static void InvokeRpcRpcShowPlayerMsg (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("RPC RpcShowPlayerMsg called on server.");
            return;
        }
        ((PlayerController)obj).RpcShowPlayerMsg (reader.ReadString ());
    }

    protected static void InvokeRpcRpcShowPlayerEmote (NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active) {
            Debug.LogError ("RPC RpcShowPlayerEmote called on server.");
            return;
        }
        ((PlayerController)obj).RpcShowPlayerEmote ((EmoteType)reader.ReadInt32 ());
    }

    /// <summary>
    /// Server-side sender: writes an Rpc message with the same header layout as the commands and
    /// hands it to SendRPCInternal for delivery to clients.
    /// </summary>
    public void CallRpcShowPlayerMsg (string msg)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("RPC Function RpcShowPlayerMsg called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Rpc);
        networkWriter.WritePackedUInt32 ((uint)kRpcRpcShowPlayerMsg);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        networkWriter.Write (msg);
        SendRPCInternal (networkWriter, 0, "RpcShowPlayerMsg");
    }

    public void CallRpcShowPlayerEmote (EmoteType emote)
    {
        if (!NetworkServer.active) {
            Debug.LogError ("RPC Function RpcShowPlayerEmote called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter ();
        networkWriter.Write ((short)0);
        networkWriter.Write ((short)MsgType.Rpc);
        networkWriter.WritePackedUInt32 ((uint)kRpcRpcShowPlayerEmote);
        networkWriter.Write (GetComponent<NetworkIdentity> ().netId);
        networkWriter.Write ((int)emote);
        SendRPCInternal (networkWriter, 0, "RpcShowPlayerEmote");
    }

    /// <summary>
    /// Matches the channel in the NetworkSettings attribute on the class.
    /// </summary>
    public override int GetNetworkChannel ()
    {
        return 1;
    }

    /// <summary>
    /// Runs once before the first PlayerController exists, so the hash ids are set before Awake
    /// passes the list ids to InitializeBehaviour. Each id is paired with its Invoke* handler, with
    /// commands, RPCs and sync lists in separate tables; an id that differs between client and
    /// server leaves that message unroutable.
    /// </summary>
    static PlayerController ()
    {
        kCmdCmdResyncPlayer = -2060765652;
        NetworkBehaviour.RegisterCommandDelegate (typeof(PlayerController), kCmdCmdResyncPlayer, new NetworkBehaviour.CmdDelegate (InvokeCmdCmdResyncPlayer));
        kCmdCmdCompleteTurn = -912200781;
        NetworkBehaviour.RegisterCommandDelegate (typeof(PlayerController), kCmdCmdCompleteTurn, new NetworkBehaviour.CmdDelegate (InvokeCmdCmdCompleteTurn));
        kCmdCmdUnPauseGame = 529931890;
        NetworkBehaviour.RegisterCommandDelegate (typeof(PlayerController), kCmdCmdUnPauseGame, new NetworkBehaviour.CmdDelegate (InvokeCmdCmdUnPauseGame));
        kCmdCmdCaptureUserAction = -1519010422;
        NetworkBehaviour.RegisterCommandDelegate (typeof(PlayerController), kCmdCmdCaptureUserAction, new NetworkBehaviour.CmdDelegate (InvokeCmdCmdCaptureUserAction));
        kCmdCmdRecordTouchCardStatus = -887557773;
        NetworkBehaviour.RegisterCommandDelegate (typeof(PlayerController), kCmdCmdRecordTouchCardStatus, new NetworkBehaviour.CmdDelegate (InvokeCmdCmdRecordTouchCardStatus));
        kCmdCmdDeployCard = 337744436;
        NetworkBehaviour.RegisterCommandDelegate (typeof(PlayerController), kCmdCmdDeployCard, new NetworkBehaviour.CmdDelegate (InvokeCmdCmdDeployCard));
        kCmdCmdShowPlayerMsg = -901697626;
        NetworkBehaviour.RegisterCommandDelegate (typeof(PlayerController), kCmdCmdShowPlayerMsg, new NetworkBehaviour.CmdDelegate (InvokeCmdCmdShowPlayerMsg));
        kCmdCmdShowPlayerEmote = 1044419677;
        NetworkBehaviour.RegisterCommandDelegate (typeof(PlayerController), kCmdCmdShowPlayerEmote, new NetworkBehaviour.CmdDelegate (InvokeCmdCmdShowPlayerEmote));
        kRpcRpcShowPlayerMsg = 1684699024;
        NetworkBehaviour.RegisterRpcDelegate (typeof(PlayerController), kRpcRpcShowPlayerMsg, new NetworkBehaviour.CmdDelegate (InvokeRpcRpcShowPlayerMsg));
        kRpcRpcShowPlayerEmote = -214464057;
        NetworkBehaviour.RegisterRpcDelegate (typeof(PlayerController), kRpcRpcShowPlayerEmote, new NetworkBehaviour.CmdDelegate (InvokeRpcRpcShowPlayerEmote));
        kListplayerDataByteArray = -598402329;
        NetworkBehaviour.RegisterSyncListDelegate (typeof(PlayerController), kListplayerDataByteArray, new NetworkBehaviour.CmdDelegate (InvokeSyncListplayerDataByteArray));
        kListidList = -435281896;
        NetworkBehaviour.RegisterSyncListDelegate (typeof(PlayerController), kListidList, new NetworkBehaviour.CmdDelegate (InvokeSyncListidList));
        // Registers the class name with NetworkCRC under channel 1.
        NetworkCRC.RegisterBehaviour ("PlayerController", 1);
    }

    /// <summary>
    /// A full write sends all four values with no mask. A delta write sends the dirty mask once,
    /// ahead of the first changed value, then the changed values in bit order 1, 2, 4, 8; if only
    /// isValid changed, the payload is the mask 2 followed by one bool.
    /// </summary>
    public override bool OnSerialize (NetworkWriter writer, bool forceAll)
    {
        if (forceAll) {
            writer.Write (this.isReconnect);
            writer.Write (this.isValid);
            SyncListInt.WriteInstance(writer, playerDataByteArray);
            SyncListInt.WriteInstance(writer, idList);
            return true;
        }
        bool wroteDirtyBits = false;
        if ((base.syncVarDirtyBits & 1u) != 0u) {
            if (!wroteDirtyBits) {
                writer.WritePackedUInt32 (base.syncVarDirtyBits);
                wroteDirtyBits = true;
            }
            writer.Write (this.isReconnect);
        }
        if ((base.syncVarDirtyBits & 2u) != 0u) {
            if (!wroteDirtyBits) {
                writer.WritePackedUInt32 (base.syncVarDirtyBits);
                wroteDirtyBits = true;
            }
            writer.Write (this.isValid);
        }
        if ((base.syncVarDirtyBits & 4u) != 0u) {
            if (!wroteDirtyBits) {
                writer.WritePackedUInt32 (base.syncVarDirtyBits);
                wroteDirtyBits = true;
            }
            SyncListInt.WriteInstance(writer, playerDataByteArray);
        }
        if ((base.syncVarDirtyBits & 8u) != 0u) {
            if (!wroteDirtyBits) {
                writer.WritePackedUInt32 (base.syncVarDirtyBits);
                wroteDirtyBits = true;
            }
            SyncListInt.WriteInstance(writer, idList);
        }
        // With nothing dirty the mask 0 is still written, so the reader always finds a mask, and
        // false tells the caller nothing changed.
        if (!wroteDirtyBits) {
            writer.WritePackedUInt32 (base.syncVarDirtyBits);
        }
        return wroteDirtyBits;
    }

    /// <summary>
    /// Reads exactly what OnSerialize wrote, in the same order; initial state carries no mask.
    /// </summary>
    public override void OnDeserialize (NetworkReader reader, bool initialState)
    {
        if (initialState) {
            this.isReconnect = reader.ReadBoolean ();
            this.isValid = reader.ReadBoolean ();
            SyncListInt.ReadReference(reader, playerDataByteArray);
            SyncListInt.ReadReference(reader, idList);
            return;
        }
        // Delta updates start with the mask, and each set bit selects the next value to read, in
        // bit order.
        int dirtyBits = (int)reader.ReadPackedUInt32 ();
        if ((dirtyBits & 1) != 0) {
            this.isReconnect = reader.ReadBoolean ();
        }
        if ((dirtyBits & 2) != 0) {
            this.isValid = reader.ReadBoolean ();
        }
        if ((dirtyBits & 4) != 0) {
            SyncListInt.ReadReference(reader, playerDataByteArray);
        }
        if ((dirtyBits & 8) != 0) {
            SyncListInt.ReadReference(reader, idList);
        }
    }

    #endregion
}
