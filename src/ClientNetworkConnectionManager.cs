using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Holds the client's connection to the meta-game server, a scene-surviving singleton.
/// </summary>
public class ClientNetworkConnectionManager : MonoBehaviour
{
    public static ClientNetworkConnectionManager Instance { get; private set; }

    // Set once connected to the meta-game server.
    public NetworkConnection metaGameConnection;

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
    /// Null when not connected to the meta-game server.
    /// </summary>
    public NetworkConnection GetMetaGameConnection()
    {
        if (metaGameConnection == null || !metaGameConnection.isConnected)
        {
            return null;
        }

        return metaGameConnection;
    }
}
