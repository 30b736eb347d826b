using UnityEngine.Networking;

/// <summary>
/// Carries the match state between the server and the clients: the server sends match, card and
/// unit state messages and a reconnecting player's opponent data; a client applies what it gets
/// through the MatchStateController. A host's client skips the messages, since its server has
/// already applied them to the same scene.
/// </summary>
public class MatchStateCommunicationManager : NetworkBehaviour {
    public static MatchStateCommunicationManager instance;

    void Awake() {
        instance = this;
    }

    void OnDestroy() {
        if (instance == this) {
            instance = null;
        }
    }

    public override void OnStartClient() {
        base.OnStartClient();
        NetworkClient client = NetworkManager.singleton.client;
        client.RegisterHandler((short)NetworkMessageType.MatchState, OnMatchStateMsg);
        client.RegisterHandler((short)NetworkMessageType.CardState, OnCardStateMsg);
        client.RegisterHandler((short)NetworkMessageType.UnitState, OnUnitStateMsg);
        client.RegisterHandler((short)NetworkMessageType.OpponentPlayerData, OnOpponentPlayerDataMsg);
    }

    public void SendMatchStateMsg(MatchStateMsg msg) {
        NetworkServer.SendToAll((short)NetworkMessageType.MatchState, msg);
    }

    public void SendMatchStateMsgToClient(NetworkConnection conn, MatchStateMsg msg) {
        conn.Send((short)NetworkMessageType.MatchState, msg);
    }

    public void SendCardStateMsg(CardStateMsg msg) {
        NetworkServer.SendToAll((short)NetworkMessageType.CardState, msg);
    }

    public void SendUnitStateMsg(UnitStateMsg msg) {
        NetworkServer.SendToAll((short)NetworkMessageType.UnitState, msg);
    }

    /// <summary>
    /// Sends the opponent's player data to the client of player toPlayerID (a reconnecting player
    /// whose client has lost it); that client seats it on ship 1.
    /// </summary>
    public void PropagateOpponentPlayerDataToClient(PlayerData oppPlayerData, int oppPlayerID, int toPlayerID) {
        NorsavoLogger.Log("MatchStateCommunicationManager.PropagateOpponentPlayerDataToClient() opponent " + oppPlayerID + " to player " + toPlayerID);
        OpponentPlayerDataMsg msg = new OpponentPlayerDataMsg();
        msg.playerID = oppPlayerID;
        msg.playerData = oppPlayerData;

        PlayerController playerController = MatchSceneController.instance.FindPlayerControllerForPlayerID(toPlayerID);
        playerController.connectionToClient.Send((short)NetworkMessageType.OpponentPlayerData, msg);
    }

    void OnMatchStateMsg(NetworkMessage netMsg) {
        MatchStateMsg msg = netMsg.ReadMessage<MatchStateMsg>();
        if (!NetworkServer.active) {
            MatchSceneController.instance.matchStateController.ApplyMatchStateMsg(msg);
        }
    }

    void OnCardStateMsg(NetworkMessage netMsg) {
        CardStateMsg msg = netMsg.ReadMessage<CardStateMsg>();
        if (!NetworkServer.active) {
            MatchSceneController.instance.matchStateController.ApplyCardStateMsg(msg);
        }
    }

    void OnUnitStateMsg(NetworkMessage netMsg) {
        UnitStateMsg msg = netMsg.ReadMessage<UnitStateMsg>();
        if (!NetworkServer.active) {
            MatchSceneController.instance.matchStateController.ApplyUnitStateMsg(msg);
        }
    }

    void OnOpponentPlayerDataMsg(NetworkMessage netMsg) {
        OpponentPlayerDataMsg msg = netMsg.ReadMessage<OpponentPlayerDataMsg>();
        if (!NetworkServer.active) {
            MatchSceneController.instance.InitializeShipWoPlayerController(msg.playerData, msg.playerID, 1);
        }
    }
}
