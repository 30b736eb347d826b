// Part of the networking stand-in (no engine counterpart): the static state of the in-process
// network (roles, connections, handlers, spawned objects), cleared when Engine.Reset runs.
// Command/Rpc delegates and NetworkCRC entries are registered by static constructors and stay.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    internal static class NetworkRegistry
    {
        internal static bool serverActive;
        internal static bool localClientActive;
        internal static bool clientReady;
        internal static NetworkManager singleton;
        internal static readonly List<NetworkConnection> connections = new List<NetworkConnection>();
        internal static readonly Dictionary<short, NetworkMessageDelegate> serverHandlers = new Dictionary<short, NetworkMessageDelegate>();
        internal static readonly List<NetworkClient> clients = new List<NetworkClient>();
        internal static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();
        internal static uint lastNetId;

        static NetworkRegistry()
        {
            Engine.Resetting += Clear;
        }

        static void Clear()
        {
            serverActive = false;
            localClientActive = false;
            clientReady = false;
            singleton = null;
            connections.Clear();
            serverHandlers.Clear();
            clients.Clear();
            spawned.Clear();
            lastNetId = 0;
        }

        internal static void Dispatch(Dictionary<short, NetworkMessageDelegate> handlers, NetworkConnection conn, short msgType, byte[] bytes)
        {
            NetworkMessageDelegate handler;
            if (!handlers.TryGetValue(msgType, out handler))
            {
                Debug.LogError("Unknown message ID " + msgType + " connId:" + conn.connectionId);
                return;
            }
            handler(new NetworkMessage { msgType = msgType, reader = new NetworkReader(bytes) });
        }
    }
}
