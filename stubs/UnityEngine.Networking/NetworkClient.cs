// Stand-in for the Unity engine's NetworkClient (UNET), in process: a host's local client (its
// connection hands messages to the server's handlers) or a client of a remote server (its
// connection remembers what it sends). Messages from the server reach the handlers registered here.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkClient
    {
        readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();

        public NetworkConnection connection { get; private set; }

        public static bool active { get { return NetworkRegistry.clients.Count > 0; } }

        public static List<NetworkClient> allClients { get { return NetworkRegistry.clients; } }

        public NetworkClient()
        {
            handlers[MsgType.Rpc] = NetworkBehaviour.HandleInvoke;
            NetworkRegistry.clients.Add(this);
        }

        internal void Connect(string address, NetworkConnection serverSide)
        {
            connection = new NetworkConnection { address = address, handlers = handlers, peer = serverSide };
            if (serverSide != null)
            {
                serverSide.peer = connection;
            }
        }

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            handlers[msgType] = handler;
        }

        public void Shutdown()
        {
            NetworkRegistry.clients.Remove(this);
            if (NetworkRegistry.clients.Count == 0)
            {
                NetworkRegistry.localClientActive = false;
                NetworkRegistry.clientReady = false;
            }
        }

        public static void ShutdownAll()
        {
            foreach (NetworkClient client in NetworkRegistry.clients.ToArray())
            {
                client.Shutdown();
            }
        }
    }
}
