// Stand-in for the Unity engine's NetworkServer (UNET), in process. connections[i] has
// connectionId i; slot 0 is the host's local client, null on a dedicated server. Spawned objects
// start on the server and, in a host, on its local client at once. ConnectRemoteClient is the
// entry point (no transport here) for a remote client that connects and asks for its player.
using System.Collections.ObjectModel;

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static bool active { get { return NetworkRegistry.serverActive; } }
        public static ReadOnlyCollection<NetworkConnection> connections { get { return NetworkRegistry.connections.AsReadOnly(); } }

        internal static void Listen()
        {
            NetworkRegistry.serverActive = true;
            NetworkRegistry.connections.Clear();
            NetworkRegistry.connections.Add(null);
            NetworkRegistry.serverHandlers[MsgType.Command] = NetworkBehaviour.HandleInvoke;
        }

        // A server-side connection with this id (not yet in connections).
        internal static NetworkConnection NewConnection(int connectionId, string address)
        {
            return new NetworkConnection { connectionId = connectionId, address = address, handlers = NetworkRegistry.serverHandlers, isServerSide = true };
        }

        public static NetworkConnection ConnectRemoteClient(MessageBase extraMessage)
        {
            NetworkConnection conn = NewConnection(NetworkRegistry.connections.Count, "remote");
            NetworkRegistry.connections.Add(conn);
            NetworkManager.singleton.OnServerAddPlayer(conn, 0, ClientScene.ReaderOver(extraMessage));
            return conn;
        }

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            NetworkRegistry.serverHandlers[msgType] = handler;
        }

        public static void UnregisterHandler(short msgType)
        {
            NetworkRegistry.serverHandlers.Remove(msgType);
        }

        public static bool SendToAll(short msgType, MessageBase msg)
        {
            foreach (NetworkConnection conn in NetworkRegistry.connections.ToArray())
            {
                if (conn != null && conn.isConnected)
                {
                    conn.Send(msgType, msg);
                }
            }
            return true;
        }

        public static void Spawn(GameObject obj)
        {
            NetworkIdentity identity = NetworkIdentity.Of(obj);
            identity.StartOnServer();
            if (NetworkRegistry.localClientActive && NetworkRegistry.clientReady)
            {
                identity.StartOnClient(NetworkRegistry.clients[0].connection);
            }
        }

        public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
        {
            NetworkIdentity identity = NetworkIdentity.Of(player);
            identity.connectionToClient = conn;
            identity.StartOnServer();
            if (NetworkRegistry.localClientActive && NetworkRegistry.clientReady)
            {
                identity.StartOnClient(NetworkRegistry.clients[0].connection);
                if (conn.peer != null)
                {
                    identity.StartAsLocalPlayer();
                }
            }
            return true;
        }

        public static void DestroyPlayersForConnection(NetworkConnection conn)
        {
            foreach (NetworkIdentity identity in new System.Collections.Generic.List<NetworkIdentity>(NetworkRegistry.spawned.Values))
            {
                if (identity != null && identity.connectionToClient == conn)
                {
                    Object.Destroy(identity.gameObject);
                }
            }
        }

        // Starts every scene object (a NetworkIdentity in the scene not spawned yet) on the server.
        internal static void SpawnObjects()
        {
            foreach (NetworkIdentity identity in Object.FindObjectsOfType<NetworkIdentity>())
            {
                if (identity.netId.Value == 0)
                {
                    Spawn(identity.gameObject);
                }
            }
        }

        public static void Shutdown()
        {
            NetworkRegistry.serverActive = false;
            NetworkRegistry.localClientActive = false;
            NetworkRegistry.connections.Clear();
            NetworkRegistry.serverHandlers.Clear();
        }
    }
}
