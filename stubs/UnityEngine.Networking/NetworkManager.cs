// Stand-in for the Unity engine's NetworkManager (UNET): starts the server, the client or both (a
// host) in process and calls the overridable callbacks as the engine does, at once instead of on
// later frames. StartClient has no transport: its connection remembers what it sends.
namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public string networkAddress = "localhost";
        public int networkPort = 7777;
        public bool useWebSockets;
        public GameObject playerPrefab;

        public NetworkClient client;

        public static NetworkManager singleton
        {
            get { return NetworkRegistry.singleton; }
        }

        void Awake()
        {
            NetworkRegistry.singleton = this;
        }

        public bool StartServer()
        {
            NetworkRegistry.singleton = this;
            NetworkServer.Listen();
            NetworkServer.SpawnObjects();
            // This always reports success, unlike Unity's StartServer, which can return false when
            // listening fails.
            return true;
        }

        public NetworkClient StartHost()
        {
            StartServer();
            NetworkConnection serverSide = NetworkServer.NewConnection(0, "localClient");
            NetworkRegistry.connections[0] = serverSide;
            NetworkRegistry.localClientActive = true;
            client = new NetworkClient();
            client.Connect("localServer", serverSide);
            OnStartClient(client);
            OnClientConnect(client.connection);
            return client;
        }

        public NetworkClient StartClient()
        {
            NetworkRegistry.singleton = this;
            client = new NetworkClient();
            client.Connect(networkAddress, null);
            OnStartClient(client);
            OnClientConnect(client.connection);
            return client;
        }

        public void StopServer()
        {
            NetworkServer.Shutdown();
        }

        public void StopClient()
        {
            if (client != null)
            {
                client.Shutdown();
                client = null;
            }
        }

        public virtual void OnStartClient(NetworkClient client)
        {
        }

        public virtual void OnServerDisconnect(NetworkConnection conn)
        {
            NetworkServer.DestroyPlayersForConnection(conn);
        }

        /// <summary>
        /// The body is empty here, while Unity's default spawns playerPrefab and adds it for the
        /// connection.
        /// </summary>
        public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId, NetworkReader extraMessageReader)
        {
        }

        /// <summary>
        /// The body is empty here, while Unity's default makes the client ready and may add a
        /// player.
        /// </summary>
        public virtual void OnClientConnect(NetworkConnection conn)
        {
        }

        public virtual void OnClientDisconnect(NetworkConnection conn)
        {
            StopClient();
        }
    }
}
