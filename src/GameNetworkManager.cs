using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The match scene's network manager: a client asks for its player with its PlayerData and the
/// match data it got from the match maker; the server spawns a PlayerController for it carrying
/// that data, keeps a session per client, refuses clients it cannot seat, and tells the custom
/// match maker when the server is free again.
/// </summary>
public class GameNetworkManager : NetworkManager {
    // The engine's NetworkManager keeps the scene's manager as its singleton (set in its Awake).
    public static GameNetworkManager instance {
        get {
            return (GameNetworkManager)singleton;
        }
    }

    /// <summary>
    /// What the server knows of a client from its request for a player.
    /// </summary>
    public class ClientStateInfo {
        public PlayerData playerData;
        public BotType adventureBotType;
        public bool isInternalPlayer;
        public int opponentLevel;
    }

    /// <summary>
    /// A client's request for its player: its PlayerData first, then the match data. The server
    /// also takes a bare PlayerData, with no match data.
    /// </summary>
    public class AddPlayerMessage : MessageBase {
        public PlayerData playerData;
        public BotType adventureBotType;
        public bool isInternalPlayer;
        public int opponentLevel;

        public override void Serialize(NetworkWriter writer) {
            writer.Write(playerData);
            writer.Write((int)adventureBotType);
            writer.Write(isInternalPlayer);
            writer.Write(opponentLevel);
        }

        public override void Deserialize(NetworkReader reader) {
            playerData = reader.ReadMessage<PlayerData>();
            if (reader.Position < reader.Length) {
                adventureBotType = (BotType)reader.ReadInt32();
                isInternalPlayer = reader.ReadBoolean();
                opponentLevel = reader.ReadInt32();
            }
        }
    }

    public List<ClientStateInfo> clientSessions = new List<ClientStateInfo>();

    public override void OnStartClient(NetworkClient client) {
        client.RegisterHandler((short)NetworkMessageType.FailClient, netMsg => {
            NorsavoLogger.LogError("The server refused this client, error code: " + netMsg.ReadMessage<NetworkSystem.ErrorMessage>().errorCode);
        });
    }

    public override void OnClientConnect(NetworkConnection conn) {
        AddPlayerMessage msg = new AddPlayerMessage();
        if (MetaGameClient.Instance != null) {
            msg.playerData = MetaGameClient.Instance.playerData;
            msg.adventureBotType = MetaGameClient.Instance.adventureBotType;
            msg.opponentLevel = MetaGameClient.Instance.opponentLevel;
        } else {
            msg.playerData = PlayerDataUtil.CreateStartingPlayerData();
        }

        ClientScene.Ready(conn);
        ClientScene.AddPlayer(conn, 0, msg);
    }

    /// <summary>
    /// Spawns the client's PlayerController; seating happens in the controller's Start.
    /// </summary>
    public override void OnServerAddPlayer(NetworkConnection conn, short playerControllerId, NetworkReader extraMessageReader) {
        AddPlayerMessage msg = extraMessageReader.ReadMessage<AddPlayerMessage>();
        NorsavoLogger.Log("GameNetworkManager.OnServerAddPlayer() connectionId: " + conn.connectionId + " uuid: " + msg.playerData.uuid);

        ClientStateInfo session = new ClientStateInfo();
        session.playerData = msg.playerData;
        session.adventureBotType = msg.adventureBotType;
        session.isInternalPlayer = msg.isInternalPlayer;
        session.opponentLevel = msg.opponentLevel;
        clientSessions.RemoveAll(x => x.playerData.uuid == msg.playerData.uuid);
        clientSessions.Add(session);

        NetworkServer.AddPlayerForConnection(conn, InstantiatePlayer(msg.playerData, "PLAYER"), playerControllerId);
    }

    /// <summary>
    /// A player object carrying the player's data, made the way MatchSceneController.InstantiateBot
    /// makes a bot: its id from nextPlayerID, its data also as bytes for the clients.
    /// </summary>
    public GameObject InstantiatePlayer(PlayerData playerData, string playerType) {
        GameObject playerObject = Instantiate(playerPrefab);
        PlayerController playerController = playerObject.GetComponent<PlayerController>();
        playerController.id = MatchSceneController.instance.matchStateController.nextPlayerID(playerType);
        playerController.playerData = playerData;
        NetworkWriter writer = new NetworkWriter();
        writer.Write(playerData);
        foreach (byte b in writer.AsArray()) {
            playerController.playerDataByteArray.Add(b);
        }
        return playerObject;
    }

    /// <summary>
    /// Tells the client why it is refused, then disconnects it a moment later so the message goes
    /// out first.
    /// </summary>
    public IEnumerator FailClient(NetworkConnection conn, int errorCode) {
        NorsavoLogger.LogWarning("GameNetworkManager.FailClient() connectionId: " + conn.connectionId + " errorCode: " + errorCode);
        NetworkSystem.ErrorMessage msg = new NetworkSystem.ErrorMessage();
        msg.errorCode = errorCode;
        conn.Send((short)NetworkMessageType.FailClient, msg);
        yield return new WaitForSeconds(0.1f);
        conn.Disconnect();
    }

    /// <summary>
    /// The adventure bot the match maker chose, in the match data of the client that asked last
    /// (on a host, its own client sends the meta-game client's).
    /// </summary>
    public BotType GetBotTypeFromAdditionalMatchData() {
        return clientSessions.Count > 0 ? clientSessions.Last().adventureBotType : BotType.None;
    }

    /// <summary>
    /// The match is over: the custom match maker hears that this server is free, and the
    /// sessions of its clients go.
    /// </summary>
    public IEnumerator ResetMatchOnCustomMatchMaker() {
        NorsavoLogger.Log("GameNetworkManager.ResetMatchOnCustomMatchMaker() " + networkAddress + ":" + networkPort);
        CustomMatchMaker.ResetMatch(networkAddress, networkPort);
        clientSessions.Clear();
        yield break;
    }
}
