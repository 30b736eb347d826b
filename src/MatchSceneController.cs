/*
 * Sets up and runs one match scene. Awake builds one lane per configured offset and two ships,
 * picks a path by build mode, and starts networking. Player controllers then register through
 * InitializeServerPlayer on the server or InitializeClientPlayer on clients, and each is bound to
 * ship 0 or ship 1. After the first fresh player takes ship 0, the server may spawn a bot
 * opponent. It asks the match state controller to wait for readiness once ship 1 is filled or a
 * player reconnects. InitiateResetServer clears bots and clients and rebuilds the ships for the
 * next match, and OnDestroy tears down what this class created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(InputManager))]
[RequireComponent(typeof(MatchSceneUIController))]
public class MatchSceneController : MonoBehaviour {
    /// <summary>
    /// Scene singleton, set in Awake and cleared in OnDestroy only by the instance that owns it.
    /// </summary>
    public static MatchSceneController instance;

    [SerializeField]
    GameObject ShipPrefab;
    [SerializeField]
    GameObject LanePrefab;
    [SerializeField]
    GameObject speedUpPrefab;
    [SerializeField]
    GameObject vsPopUpPrefab;
    [SerializeField]
    GameObject questManagerPrefab;
    [SerializeField]
    AdventureManager adventureManagerPrefab;
    [SerializeField] MatchEndPopUpController matchEndPopUpController;
    /// <summary>
    /// Indexed as ship offset plus lane ID in ShowDoorOverlay: ship 0 uses entries from 0 and ship
    /// 1 uses entries from 3.
    /// </summary>
    [SerializeField] List<SpriteRenderer> doorOverlays;
    [SerializeField] GameObject backgroundGroup;
    /// <summary>
    /// Entry 0 is the fallback background; other entries are chosen by arena level or by an
    /// adventure's background index in Start.
    /// </summary>
    [SerializeField] List<GameObject> backgroundImagePrefabs;

    /// <summary>
    /// Invoked from the vs pop-up's hide callback, before the pop-up is destroyed and card state
    /// updates are re-enabled.
    /// </summary>
    public Action OnVsPopUpHide;

    public PlayerData[] playerDatas {
        get;
        private set;
    }

    public LaneController[] laneControllers {
        get;
        private set;
    }

    public List<PlayerController> playerControllers {
        get;
        protected set;
    }

    public ShipController[] shipControllers {
        get;
        protected set;
    }

    /// <summary>
    /// Lazily cached scene lookup; Unity's overloaded null check also treats a destroyed object as
    /// null, so the getter searches again after destruction.
    /// </summary>
    private MatchStateController _matchStateController;
    public MatchStateController matchStateController {
        get {
            if (_matchStateController == null) {
                _matchStateController = FindObjectOfType<MatchStateController>();
            }

            return _matchStateController;
        }
    }

    /// <summary>
    /// False while the vs pop-up is showing; set back to true in the pop-up's hide callback.
    /// </summary>
    public bool canUpdateCardStates { get; protected set; }

    private EmoteController _emoteController;
    public EmoteController emoteController {
        get {
            if (_emoteController == null) {
                _emoteController = FindObjectOfType<EmoteController>();
            }

            return _emoteController;
        }
    }

    private GameNetworkManager _gameNetworkManager;
    protected GameNetworkManager gameNetworkManager
    {
        get
        {
            if (_gameNetworkManager == null)
            {
                _gameNetworkManager = FindObjectOfType<GameNetworkManager>();
            }

            return _gameNetworkManager;
        }
    }

    public MatchSceneUIController uiController { get; private set; }

    /// <summary>
    /// Created on first request in ShowSpeedUpIcon and then only toggled active or inactive.
    /// </summary>
    private GameObject speedUpObj = null;
    /// <summary>
    /// Non-null only while a vs pop-up exists; its hide callback and OnDestroy both destroy it and
    /// null it out.
    /// </summary>
    private VsPopUpController vsPopUpController = null;
    private ServerHealthMonitor serverHealthMonitor = null;

    private void Awake() {
        // A duplicate is destroyed right away; its OnDestroy then sees instance != this and
        // returns without touching the live controller's objects.
        if (instance != null) {
            NorsavoLogger.LogError("We have multiple matchscened controllers");
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;

        uiController = GetComponent<MatchSceneUIController>();

        playerControllers = new List<PlayerController>();
        int laneIndex = 0;
        // One lane per offset, so the lane count and lane IDs come from the length of
        // GameConstants.LANE_Y_OFFSETS.
        laneControllers = new LaneController[GameConstants.LANE_Y_OFFSETS.Length];
        foreach (float yOffset in GameConstants.LANE_Y_OFFSETS) {
            GameObject lane = Instantiate(LanePrefab);
            lane.transform.position = new Vector3(0, yOffset, 0);
            // The sorting order equals the lane index, so a lane with a higher index draws over
            // the lanes before it.
            lane.GetComponent<SpriteRenderer>().sortingOrder = laneIndex;
            lane.GetComponent<LaneController>().Initialize(laneIndex);

            laneControllers[laneIndex] = lane.GetComponent<LaneController>();
            laneIndex++;
        }

        // Ships must exist before any player registers, because the initialize methods index
        // shipControllers directly.
        ResetMatchScene();

        // creates QuestManager
        if (GameConstants.BUILD_MODE == BuildMode.GOD_MODE) {
            InputManager controller = GetComponent<InputManager>();
            // Input handling is switched off in this mode before the quest and adventure managers
            // are created.
            controller.enabled = false;
            Instantiate(questManagerPrefab);
            Instantiate(adventureManagerPrefab);
        } else if (GameConstants.BUILD_MODE == BuildMode.Client) {
            NetworkClient.ShutdownAll();
            // Keeps the screen awake during a client match; OnDestroy restores the system setting.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        } else if (GameConstants.BUILD_MODE == BuildMode.Host) {
            Instantiate(questManagerPrefab);
            Instantiate(adventureManagerPrefab);
        }

        // A replay scene never starts networking from here.
        if (SceneManager.GetActiveScene().name != "ReplayScene") {
            StartCoroutine(StartNetworkManagerWithDelay());
        }

        canUpdateCardStates = true;
    }

    private void Start() {
        // Default background; it stays in use when no meta-game client exists or when no rule
        // below picks another.
        GameObject prefab = backgroundImagePrefabs[0];
        if (MetaGameClient.Instance != null) {
            BotType botType = MetaGameClient.Instance.adventureBotType;
            if (botType == BotType.None) {
                // PVP
                PlayerData playerData = MetaGameClient.Instance.playerData;

                // Arena levels past the end of the list fall back to entry 0. With five prefabs,
                // arena level 3 picks entry 3 and arena level 7 keeps entry 0.
                if (playerData.arenaLevel < backgroundImagePrefabs.Count) {
                    prefab = backgroundImagePrefabs[playerData.arenaLevel];
                }

            } else {
                AdventureType adventureType = AdventureType.None;
                int questIndex = 0;

                // Used only when the bot maps to an adventure; the adventure's background field is
                // used as the list index.
                if (AdventureDataUtil.FindAdventureInfoForBot(botType, out adventureType, out questIndex)) {
                    var adventureData = AdventureDataUtil.GetAdventureByType(adventureType);
                    prefab = backgroundImagePrefabs[adventureData.background];
                }
            }
        }

        var newBackgroundGO = Instantiate(prefab);
        newBackgroundGO.transform.SetParent(backgroundGroup.transform);
        // Putting the new background first puts it ahead of any existing children of
        // backgroundGroup in sibling order.
        newBackgroundGO.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// Only ships are rebuilt here; lanes and the player list are left as they are. The first call,
    /// from Awake, skips the destroy loop because shipControllers is still null.
    /// </summary>
    private void ResetMatchScene() {
        // destroy existing ships and players
        if (shipControllers != null) {
            for (int i = 0; i < shipControllers.Length; i++) {
                Destroy(shipControllers[i].gameObject);
            }
        }

        // create new ships and players
        shipControllers = new ShipController[2];
        // Exactly two ships, IDs 0 and 1, matching the 1 - shipID opponent lookup used in
        // InitializeServerPlayer.
        for (int i = 0; i < 2; i++) {
            GameObject ship = Instantiate(ShipPrefab);
            ShipController shipController = ship.GetComponent<ShipController>();
            shipController.shipID = i;

            shipControllers[i] = shipController;
        }
    }

    private IEnumerator StartNetworkManagerWithDelay() {
        // When a playback flag is stored in DataCareer, no network role is started.
        if (DataCareer.instance != null && DataCareer.instance.GetInt("isPlayback", 0) == 1) {
            yield break;
        }

        yield return null; // NOTE: sometime necessary for SendReady() to work on new match - not sure why

        NorsavoLogger.Log("Starting Server/Client - Mode: " + GameConstants.BUILD_MODE);
        GameNetworkManager networkManager = GameNetworkManager.instance;

        // only start as client or host if not already started yet
        if (!NetworkClient.active && !NetworkServer.active) {
            // Settings are applied only before the first start, inside the guard that skips
            // starting when a client or server is already running.
            networkManager.useWebSockets = GameConstants.NETWORK_MODE == NetworkMode.WebSockets;

            // start
            if (GameConstants.BUILD_MODE == BuildMode.Host) {
                networkManager.StartHost();
            } else if (GameConstants.BUILD_MODE == BuildMode.Client) {
                if (GameConstants.DEBUG_AWS_SERVER) {
                    networkManager.networkAddress = "203.0.113.10";
                }
                // use matchmaking server's connection info
                if (PlayFabClientManager.Instance != null && MetaGameClient.Instance.hasFoundMatch) {
                    // This runs after the debug address override, so a found match's host and port
                    // take precedence over it.
                    networkManager.networkAddress = MetaGameClient.Instance.matchMakingHost;
                    networkManager.networkPort = MetaGameClient.Instance.matchMakingPort;
                }

                networkManager.StartClient();
            } else if (GameConstants.BUILD_MODE == BuildMode.Server) {
                // Without this flag the server keeps whatever address and port the network manager
                // already holds.
                if (PlayFabServerSettings.Instance.isPlayFabRun) {
                    networkManager.networkAddress = PlayFabServerSettings.Instance.ServerHostDomain;
                    networkManager.networkPort = PlayFabServerSettings.Instance.ServerHostPort;
                    NorsavoLogger.Log("PlayfabTitleID: " + PlayFabServerSettings.Instance.TitleId);
                }
                networkManager.StartServer();
            }
        }
    }

    /// <summary>
    /// Clears the static instance and destroys everything this controller created. An instance
    /// destroyed as a duplicate in Awake leaves the live one alone.
    /// </summary>
    private void OnDestroy() {
        NorsavoLogger.Log("MatchSceneController.OnDestroy()");
        if (instance != this) {
            return;
        }
        instance = null;

        // Undoes the sleep timeout that Awake sets for client builds.
        if (GameConstants.BUILD_MODE == BuildMode.Client) {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }

        // Each entry is checked before it is destroyed, since ships may already be gone while the
        // scene is unloading.
        for (int ship = shipControllers.Length - 1; ship >= 0; ship--) {
            if (shipControllers[ship] != null && shipControllers[ship].gameObject != null) {
                Destroy(shipControllers[ship].gameObject);
            }
        }
        shipControllers = null;

        for (int player = playerControllers.Count - 1; player >= 0; player--) {
            if (playerControllers[player] != null && playerControllers[player].gameObject != null) {
                Destroy(playerControllers[player].gameObject);
            }
        }
        // The list is emptied and then dropped, so any later lookup on it would throw rather than
        // find stale controllers.
        playerControllers.Clear();
        playerControllers = null;

        for (int lane = laneControllers.Length - 1; lane >= 0; lane--) {
            if (laneControllers[lane] != null && laneControllers[lane].gameObject != null) {
                Destroy(laneControllers[lane].gameObject);
            }
        }
        laneControllers = null;

        if (vsPopUpController != null) {
            Destroy(vsPopUpController.gameObject);
            vsPopUpController = null;
        }

        if (matchEndPopUpController != null) {
            Destroy(matchEndPopUpController.gameObject);
            matchEndPopUpController = null;
        }

        // Clears the cached lookups so a later access cannot return objects from this scene.
        _matchStateController = null;
        _emoteController = null;
    }

    /// <summary>
    /// Precondition: shipID must be 0 or 1. The player controller builds its PlayerData against the
    /// ship, and the ship is then loaded with that player's default deck and the controller's id.
    /// </summary>
    public void InitializePlayerShip(PlayerController playerController, int shipID) {
        NorsavoLogger.Log("MatchSceneController.InitializePlayerShip() " + playerController.idString + " to shipID: " + shipID + " isServer: " + matchStateController.isServer + " isClient: " + matchStateController.isClient + " isReconnect: " + playerController.isReconnect);
        ShipController ship = shipControllers[shipID];
        PlayerData playerData = playerController.Initialize(ship);

        // assign playerData to ship with default deck
        int defaultDeckIndex = playerData.availableDecks.defaultDeck;
        // The default deck index is used unchecked to index the decks array.
        DeckCardData[] deckCardDatas = playerData.availableDecks.decks[defaultDeckIndex].cardDatas;
        ship.Initialize(playerData, deckCardDatas, playerController.id, playerController);

        // Reads the name and level from the ship's data, which ship.Initialize has just assigned.
        uiController.UpdatePlayerName(shipID, ship.playerData.displayName, ship.playerData.playerLevel);
    }

    /// <summary>
    /// Client-side registration. The local player always sits in ship 0 and the remote player in
    /// ship 1, so each client sees itself in the same seat. Returns false for a duplicate
    /// non-reconnect join or for a controller it cannot place.
    /// </summary>
    public bool InitializeClientPlayer(PlayerController playerController) {
        NorsavoLogger.Log("MatchSceneController.InitializeClientPlayer() " + playerController.idString + " isReconnect: " + playerController.isReconnect);
        // find ship with same uuid
        ShipController existingShip = FindShipControllerForPlayerUUID(playerController.uuid);
        // A ship that already holds this uuid with a live controller is only accepted for a
        // reconnect; in that case the new controller replaces the old one below.
        if (existingShip != null && existingShip.playerController != null) {
            if (playerController.isReconnect) {
                NorsavoLogger.Log("Reconnecting to shipController " + existingShip.shipID + " with existing playerController that needs to be removed.");
            } else {
                NorsavoLogger.LogError("MatchSceneController.InitializeClientPlayer() attemping to add an existing player into the match.");
                return false;
            }
        }

        // save playerController
        bool didReplace = false;
        // A controller matching by reference or by uuid replaces the old entry in place, so the
        // list keeps one entry per player.
        for (int i = 0; i < playerControllers.Count; i++) {
            if (playerControllers[i] == playerController || playerControllers[i].uuid == playerController.uuid) {
                didReplace = true;
                playerControllers[i] = playerController;
                NorsavoLogger.Log("MatchSceneController.InitializeServerPlayer() adding an existing player back into the match");
                break;
            }
        }

        // The list is updated before the ship is chosen, so the later false returns still leave
        // the controller in playerControllers.
        if (!didReplace) {
            playerControllers.Add(playerController);
        }

        // initialize ship
        if (PlayFabClientManager.Instance != null) {

            // With a logged-in account, the uuid decides the seat: a match with the account's ID
            // means the local player's ship 0, and anything else goes to ship 1.
            if (playerController.uuid == PlayFabClientManager.Instance.playFabId) {
                // PlayFab login
                if (playerController.isClient && playerController.isLocalPlayer) {
                    InitializePlayerShip(playerController, 0);
                } else {
                    NorsavoLogger.LogWarning("playerController's isLocal flag should be on but is off for a local player. Likely due to player reconnecting back to a game before the previous playerController hadn't timedout.");
                    return false;
                }
            } else {
                InitializePlayerShip(playerController, 1);
            }
        } else if (playerController.isClient && playerController.isLocalPlayer) {
            // editor login
            InitializePlayerShip(playerController, 0);
        } else if (playerController.isClient) {
            // In bot-test mode, a remote controller is accepted only when it is a bot. In every
            // other test mode, any remote controller goes to ship 1.
            if (GameConstants.TEST_MODE != TestMode.BotTest || playerController.botType != BotType.None) {
                InitializePlayerShip(playerController, 1);
            } else {
                NorsavoLogger.LogWarning("Invalid remote playerController " + playerController.idString);
                return false;
            }
        } else {
            NorsavoLogger.LogWarning("MatchSceneController.InitializeClientPlayer called on the server");
        }

        return true;
    }

    /// <summary>
    /// Server-side registration: finds a ship for the controller, records it, starts a bot or a
    /// second player when needed, and starts the ready wait. Returns false and fails the client
    /// when no ship is free, when more than two players are registered, or when the match state
    /// refuses the join.
    /// </summary>
    public bool InitializeServerPlayer(PlayerController playerController) {
        NorsavoLogger.Log("MatchSceneController.InitializeServerPlayer() " + playerController.idString);

        // A join is refused unless the match is Ready or the match state allows a reconnect.
        // InitiateResetServer sets the status to Initializing so that new joins are refused here.
        if (matchStateController.status != MatchStatus.Ready && !matchStateController.DoesMatchStateAllowReconnect()) {
            NorsavoLogger.LogWarning("Can't accept new player into match since match status is: " + matchStateController.status);
            StartCoroutine(gameNetworkManager.FailClient(playerController.connectionToClient, 54));
            return false;
        }

        bool successfulShipInitialize = false;
        // True only when the player takes ship 1, meaning both seats are now filled.
        bool isAssignedToShipWithClosedDoors = false;

        // initialize ship with player
        for (int i = 0; i < shipControllers.Length; i++) {
            // Ships are checked in order 0 then 1, and the first ship that either matches this
            // player or is empty is used.
            if (shipControllers[i].playerController == playerController ||
                (shipControllers[i].playerData != null && shipControllers[i].playerData.uuid == playerController.uuid)) {
                // reconnecting player
                NorsavoLogger.Log("** MatchSceneController.InitializeServerPlayer() reconnecting player " + playerController.idString + " to ship: " + i);
                // Flags the player as a reconnect, which later skips bot creation and triggers the
                // opponent data push.
                playerController.NetworkisReconnect = true;
                InitializePlayerShip(playerController, i);
                successfulShipInitialize = true;
                break;
            } else if (shipControllers[i].playerController == null && shipControllers[i].playerData == null) {
                // initialize player to an existing ship
                InitializePlayerShip(playerController, i);

                // FirstOrDefault runs at once, so the lambda reads the current i. Internal players
                // get their player and card levels changed to the session's opponent level.
                GameNetworkManager.ClientStateInfo csi = GameNetworkManager.instance.clientSessions.FirstOrDefault(x => x.playerData.uuid == shipControllers[i].playerData.uuid);
                if (csi != null && csi.isInternalPlayer) {
                    MetaGameUtil.ChangePlayerAndCardLevelTo(shipControllers[i].playerData, csi.opponentLevel);
                }

                successfulShipInitialize = true;
                isAssignedToShipWithClosedDoors = (i == 1);
                break;
            }
        }

        // save playerController
        bool didReplace = false;
        // Same in-place replacement by reference or uuid as on the client, keeping one entry per
        // player.
        for (int i = 0; i < playerControllers.Count; i++) {
            if (playerControllers[i] == playerController || playerControllers[i].uuid == playerController.uuid) {
                didReplace = true;
                playerControllers[i] = playerController;
                NorsavoLogger.Log("MatchSceneController.InitializeServerPlayer() adding an existing player back into the match");
                break;
            }
        }

        if (!didReplace) {
            playerControllers.Add(playerController);
        }

        // Opponent setup runs only for a fresh, non-playback player who took ship 0. The branches
        // are checked in order, and single-player test mode wins over a bot type set by the match
        // maker.
        if (successfulShipInitialize && !playerController.isReconnect && !matchStateController.isPlayback && 
            !isAssignedToShipWithClosedDoors) {
            // The match maker's extra match data can name an adventure bot; BotType.None means it
            // named none.
            BotType botType = GameNetworkManager.instance.GetBotTypeFromAdditionalMatchData();

            if (GameConstants.TEST_MODE == TestMode.SinglePlayer) {
                // create a bot with counterDD to playerController
                StartCoroutine(InstantiateTestBotWithDelay(playerController.shipController.playerData));
            } else if (botType != BotType.None) {
                // adventure bot
                NorsavoLogger.Log("Instantiating adventureBot specified by the match maker: " + botType);
                StartCoroutine(InstantiateBotWithDelay(playerController.shipController.playerData, botType));
            } else if (playerController.shipController.playerData.isPlayingBot()) {
                NorsavoLogger.Log("InstantiatingBot trainingMatchesWon: " + playerController.shipController.playerData.trainingMatchesWon);
                // The bot type here is derived from the player's data by BotDataUtil.
                StartCoroutine(InstantiateBotWithDelay(playerController.shipController.playerData));
            } else if (GameConstants.BUILD_MODE == BuildMode.Host) {
                // Playground Mode
                StartCoroutine(matchStateController.Add2ndPlayer());
            }
        }

        // handle if the 2nd player is a reconnect
        if (playerController.isReconnect) {
            // Opponent seat: ship 0 maps to 1 and ship 1 maps to 0.
            int oppShipID = (1 - playerController.shipController.shipID);

            // A reconnecting client gets the opponent's player data again, addressed to the
            // reconnecting controller's id.
            MatchStateCommunicationManager.instance.PropagateOpponentPlayerDataToClient(shipControllers[oppShipID].playerData, shipControllers[oppShipID].playerID, playerController.id);
        }

        // The ready wait starts once ship 1 is taken or a player returns; joining ship 0 alone
        // does not start it.
        if (playerController.isReconnect || (successfulShipInitialize && isAssignedToShipWithClosedDoors)) {
            matchStateController.WaitForPlayerReadyStartMatch();
        }

        if (!successfulShipInitialize) {
            NorsavoLogger.Log("MatchSceneController.InitializeServerPlayer() Server Initialization of Player failed. Maybe too many players are connected to server?");
            StartCoroutine(gameNetworkManager.FailClient(playerController.connectionToClient, 55));
            return false;
        } else {
            // The count is checked after the add above, so a third distinct player is registered
            // and then failed.
            if (playerControllers.Count > 2) {
                NorsavoLogger.Log("Too many players connected to the server! There are: " + playerControllers.Count);
                StartCoroutine(gameNetworkManager.FailClient(playerController.connectionToClient, 55));
                return false;
            }
            return true;
        }
    }

    IEnumerator InstantiateTestBotWithDelay(PlayerData playerData) {
        // The short wait defers bot creation past the current registration call.
        yield return new WaitForSeconds(.1f);

        // Test Mode
        BotType botType = BotType.CounterDDBot;
        BotData botData = BotDataUtil.LoadBotData(botType, playerData.playerLevel);
        // The bot's data is built from the human's elo rank with a win streak of 0.
        PlayerData botPlayerData = PlayerDataUtil.CreateBotPlayerData(botData, playerData.eloRank, 0);

        InstantiateBot(botPlayerData);
    }

    /// <summary>
    /// If a bot type is given it is used as is; otherwise BotDataUtil picks the opponent from the
    /// player's data. Either way the bot matches the human's level, elo rank and win streak.
    /// </summary>
    IEnumerator InstantiateBotWithDelay(PlayerData playerData, BotType useSpecifiedBotType = BotType.None) {
        yield return new WaitForSeconds(.1f);

        // determine which bot to use; Playing Bot Progression mode
        BotType botType = (useSpecifiedBotType != BotType.None) ? useSpecifiedBotType : BotDataUtil.GetOpponentBotType(playerData);
        
        BotData botData = BotDataUtil.LoadBotData(botType, playerData.playerLevel);
        PlayerData botPlayerData = PlayerDataUtil.CreateBotPlayerData(
            botData, playerData.eloRank, playerData.winStreak);

        InstantiateBot(botPlayerData);
    }

    /// <summary>
    /// Server only: builds a player object for the bot and spawns it over the network like a
    /// connected player.
    /// </summary>
    private void InstantiateBot(PlayerData botPlayerData) {
        // create a new player as bot
        GameObject playerObject = Instantiate(gameNetworkManager.playerPrefab);
        PlayerController botPlayerController = playerObject.GetComponent<PlayerController>();
        // The match state controller hands out the id, using the "BOT" tag.
        botPlayerController.id = matchStateController.nextPlayerID("BOT");
        botPlayerController.playerData = botPlayerData;
        var writer = new NetworkWriter();
        // The bot's PlayerData is serialized with the network writer, and the bytes are copied one
        // by one into the controller's byte list before the object is spawned.
        writer.Write(botPlayerData);
        byte[] arrBytes = writer.AsArray();
        arrBytes.ToList().ForEach(x => botPlayerController.playerDataByteArray.Add(x));

        // spawn player as bot
        NetworkServer.Spawn(playerObject);
    }

    /// <summary>
    /// Fills ships in array order with no player controllers, using the array index as both player
    /// ID and ship ID. More than two entries would go past the ship array.
    /// </summary>
    public void InitializeForPlayback(PlayerData[] playerDatas) {
        // initialize match scene ships
        for (int shipID = 0; shipID < playerDatas.Length; shipID++) {
            PlayerData playerData = playerDatas[shipID];

            InitializeShipWoPlayerController(playerData, shipID, shipID);
        }
    }

    /// <summary>
    /// Same deck and name setup as InitializePlayerShip, but the ship is given a null controller
    /// and a caller-chosen player ID.
    /// </summary>
    public void InitializeShipWoPlayerController(PlayerData playerData, int playerID, int shipID) {
        // assign playerData to ship with default deck
        ShipController shipController = shipControllers[shipID];
        int defaultDeckIndex = playerData.availableDecks.defaultDeck;
        shipController.Initialize(playerData, playerData.availableDecks.decks[defaultDeckIndex].cardDatas, playerID, null);

        uiController.UpdatePlayerName(shipID, playerData.displayName, playerData.playerLevel);
    }

    public void StartMatch() {
        // Starts every ship; music plays only on clients.
        for (int i = 0; i < shipControllers.Length; i++) {
            shipControllers[i].StartMatch();
        }

        if (matchStateController.isClient) {
            SoundManager.instance.PlayMatchSceneMusic();
        }
    }

    /// <summary>
    /// Returns the first controller seated in the ship, or null. Every listed controller is
    /// expected to have a ship assigned.
    /// </summary>
    public PlayerController FindPlayerControllerForShipID(int shipID) {
        for (int i = 0; i < playerControllers.Count; i++) {
            if (playerControllers[i].shipController.shipID == shipID) {
                return playerControllers[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first controller whose network id matches, or null when none does.
    /// </summary>
    public PlayerController FindPlayerControllerForPlayerID(int playerID)
    {
        for (int i = 0; i < playerControllers.Count; i++)
        {
            if (playerControllers[i].id == playerID)
            {
                return playerControllers[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Ships without player data are skipped; returns null when no ship holds the uuid.
    /// </summary>
    public ShipController FindShipControllerForPlayerUUID(string uuid) {
        for (int i = 0; i < shipControllers.Length; i++) {
            if (shipControllers[i].playerData != null && shipControllers[i].playerData.uuid == uuid) {
                return shipControllers[i];
            }
        }

        return null;
    }

    /// <summary>
    /// No bounds check; only 0 and 1 are valid.
    /// </summary>
    public ShipController FindShipControllerForShipID(int shipID) {
        return shipControllers[shipID];
    }

    public void RemovePlayer(PlayerController playerController) {
        NorsavoLogger.Log("MatchSceneController - player has disconnected isClient " + playerController.isClient + " isLocalPlayer " + playerController.isLocalPlayer + " isServer " + playerController.isServer);
        // Removal is by reference; a controller not in the list is ignored.
        playerControllers.Remove(playerController);

        // The disconnect notice shows only on a client during a running match, and only for a
        // remote human who is not seated in ship 0, which is the local seat on clients.
        if (matchStateController != null &&
            matchStateController.isClient && matchStateController && matchStateController.IsMatchRunning() && !playerController.isLocalPlayer &&
            playerController.botType == BotType.None &&
            playerController.uuid != shipControllers[0].playerData.uuid) {
            // show label to alert of disconnect
            uiController.UpdateMessage("Opponent has disconnected");
        }
    }

    /// <summary>
    /// Server reset sequence: refuse joins, leave if the health monitor cycles the server, destroy
    /// bots, wait for clients to leave or force them off, notify the match maker, then rebuild the
    /// ships and reset the match state.
    /// </summary>
    public IEnumerator InitiateResetServer() {
        // mark as initializing to prevent new players from joining
        matchStateController.status = MatchStatus.Initializing;

        // The status change above stays in place even when one of these guards ends the coroutine.
        if (GameConstants.BUILD_MODE == BuildMode.Client) {
            NorsavoLogger.LogError("MatchSceneController.InitiateResetServer() is in Client Mode");
            yield break;
        } else if (GameConstants.BUILD_MODE == BuildMode.Host) {
            NorsavoLogger.LogError("MatchSceneController.InitiateResetServer() is in Host Mode");
            yield break;
        } else if (!PlayFabServerSettings.Instance.isPlayFabRun) {
            NorsavoLogger.LogError("MatchSceneController.InitiateResetServer() is not Playfab run");
            yield break;
        }

        if (serverHealthMonitor == null) {
            serverHealthMonitor = FindObjectOfType<ServerHealthMonitor>();
        }

        // When the health monitor handles the server cycling, the rest of the reset is skipped.
        if (serverHealthMonitor.CheckRunTimeAndCycleIfNeeded()) {
            yield break;
        }

        NorsavoLogger.Log("Initiate Resetting Server...");

        // destroy AI players
        for (int i = 0; i < playerControllers.Count; i++) {
            // Destroy takes effect at the end of the frame, so this loop's indexes stay valid
            // while it runs.
            if (playerControllers[i].botType != BotType.None) {
                Destroy(playerControllers[i].gameObject);
            }
        }

        // wait for all external player to disconnect
        float waitForClientDCStartTime = Time.time;

        // Polls every 0.1 seconds until every connection is null or disconnected, or until 18.8
        // seconds have passed.
        while (ShouldWaitBeforeForceDisconnect(waitForClientDCStartTime) && !IsGameServerDisconnectedFromAllClients()) {
            yield return new WaitForSeconds(.1f);
        }

        // Make sure there is no client still connected to us. Otherwise it will just get zombied after Playfab shuts down the server.
        if (GameConstants.BUILD_MODE == BuildMode.Server && playerControllers.Count > 0) {
            // Any client still connected after the wait is disconnected by force.
            DisconnectAllClients();
        }

        // Call matchmaker to shutdown server if there are not enough time before the billing hour ends.
        yield return StartCoroutine(GameNetworkManager.instance.ResetMatchOnCustomMatchMaker());

        NorsavoLogger.Log("Resetting Server...");
        ResetMatchScene();

        // A full collection runs after the old ships are destroyed and before the match state is
        // reset.
        System.GC.Collect();

        // reset match
        matchStateController.ResetMatch();
    }

    private static void DisconnectAllClients() {
        NorsavoLogger.Log("(Svr) disconnecting all clients");

        // Null entries and connections that are already closed are skipped.
        foreach (var externalClient in NetworkServer.connections) {
            if (externalClient != null) {
                if (externalClient.isConnected) {
                    externalClient.Disconnect();
                }
            }
        }
    }

    private static bool ShouldWaitBeforeForceDisconnect(float waitForClientDCStartTime) {
        // True while less than 18.8 seconds have passed since the given start time.
        return Time.time - waitForClientDCStartTime < 18.8f;
    }

    private static bool IsGameServerDisconnectedFromAllClients() {
        // An empty connection set also counts as disconnected from all clients.
        return NetworkServer.connections.All(c => c == null || !c.isConnected);
    }

    public void ResetServer() {
        NorsavoLogger.Log("Starting Server");

        GameNetworkManager networkManager = GameNetworkManager.instance;

        // Starts the server only when neither a client nor a server is active, so repeated calls
        // do nothing.
        if (!NetworkClient.active && !NetworkServer.active) {
            networkManager.StartServer();
        }
    }

    public void ShowSpeedUpIcon(bool isShow) {
        if (isShow) {
            // The icon is made once and reused; a hide request before it exists does nothing.
            if (speedUpObj == null) {
                speedUpObj = Instantiate(speedUpPrefab);
                speedUpObj.transform.position = new Vector3(0, .35f, -50);
            }
            speedUpObj.SetActive(true);
        } else if (speedUpObj != null) {
            speedUpObj.SetActive(false);
        }
    }

    public bool IsShowingSpeedUpIcon() {
        // Unity's bool conversion is false for a destroyed object, so a destroyed icon reports
        // hidden.
        return speedUpObj && speedUpObj.activeSelf;
    }

    public void ShowVsPopUp(PlayerData player0Data, string oppDisplayName, int oppEloRank, int oppPlayerLevel) {
        // Clients and host builds only; a dedicated server returns without touching card state.
        if (!matchStateController.isClient && GameConstants.BUILD_MODE != BuildMode.Host) {
            // not supported on servers
            return;
        }

        // Card state updates stay blocked until the pop-up's hide callback runs.
        canUpdateCardStates = false;

        // An existing pop-up is reused, and Show is called on it again.
        if (vsPopUpController == null) {
            GameObject popUp = Instantiate(vsPopUpPrefab);
            vsPopUpController = popUp.GetComponent<VsPopUpController>();
        }
        vsPopUpController.Show(player0Data, oppDisplayName, oppEloRank, oppPlayerLevel, () => {
            if (OnVsPopUpHide != null) {
                OnVsPopUpHide();
            }

            // The pop-up may already be gone, for example when OnDestroy removed it first.
            if (vsPopUpController != null && vsPopUpController.gameObject != null) {
                Destroy(vsPopUpController.gameObject);
            }

            vsPopUpController = null;
            canUpdateCardStates = true;
        });
    }

    public void FinishedDataSyncinitialization() {
        if (vsPopUpController != null) {
            // Passes the synced state to the pop-up if one is showing; otherwise there is nothing
            // to tell.
            vsPopUpController.SetMatchStateIsSynced();
        }
    }

    public void ShowMatchEndPopUp(MatchResultData[] matchResult, PlayerData[] playerData) {
        // The serialized pop-up is activated before Show is called on it.
        matchEndPopUpController.gameObject.SetActive(true);
        matchEndPopUpController.Show(matchResult, playerData, matchStateController.matchTip, () => {
            // goto Home Screen
            if (matchStateController.metagameClient != null) {
                // The wait is the loading delay, but never less than 5 seconds. A delay of 3 gives
                // 5, and half of that, 2.5, is passed to StartLoading.
                float waitTime = Mathf.Max(LoadingPopUpManager.instance.mainSceneLoadingDelay, 5f);
                LoadingPopUpManager.instance.StartLoading(
                    0.485f,
                    waitTime * 0.5f,
                    string.Empty);

                // The main menu loads only when the match state has a meta-game client; without
                // one the callback does nothing.
                SceneManager.LoadScene("MainMenu");
            }
        });
    }

    public void ShowDoorOverlay(int shipID, int laneID, bool isShow) {
        // Ship 0 starts at overlay 0 and any other ship at overlay 3. For ship 1 and lane 2, index
        // 3 + 2 = 5 is toggled.
        int index = (shipID == 0) ? 0 : 3;
        doorOverlays[index + laneID].gameObject.SetActive(isShow);
    }
}
