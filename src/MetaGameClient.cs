using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The client's side of the meta-game: the logged-in player's data, what the match maker found
/// for the next match, and the result of the last one. A scene-surviving singleton; Instance is
/// null when no meta-game client runs (a match started on its own).
/// </summary>
public class MetaGameClient : MonoBehaviour
{
    /// <summary>
    /// Why the app lost focus last, so that coming back can be told apart.
    /// </summary>
    public enum FocusChangeState
    {
        None,
        BackFromPurchase
    }

    public static MetaGameClient Instance { get; private set; }

    public PlayerData playerData;
    public MatchResultData matchResult;
    public FocusChangeState focusChangeState;

    // Match making: where the match is and whom it is against.
    public bool hasFoundMatch;
    public string matchMakingHost;
    public int matchMakingPort;
    public string matchID;
    public string matchMakingTicket;
    public string opponentDisplayName;
    public int opponentLevel;
    public int opponentRank;
    public FindMatchResponseMatchType matchType;
    public BotType adventureBotType;

    void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Asks the meta-game server for the gems of the purchases validated for this player.
    /// </summary>
    public void SendClaimGemsRequest()
    {
        NetworkConnection connection = ClientNetworkConnectionManager.Instance.GetMetaGameConnection();
        if (connection == null)
        {
            NorsavoLogger.LogError("Cannot claim gems: not connected to the meta-game server");
            return;
        }

        connection.Send((short)NetworkMessageType.ClaimGems, new ClaimGemsRequestMessage());
    }
}
