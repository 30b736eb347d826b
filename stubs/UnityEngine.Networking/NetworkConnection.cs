// Stand-in for the Unity engine's NetworkConnection (UNET), in process. A local connection (host)
// has a peer: Send hands the message's bytes to the handlers of the other side at once. A remote
// connection (no transport here) remembers what is sent in sentMessages.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkConnection
    {
        public int connectionId;
        public string address;
        public bool isConnected = true;
        public readonly List<KeyValuePair<short, MessageBase>> sentMessages = new List<KeyValuePair<short, MessageBase>>();

        internal NetworkConnection peer;
        internal Dictionary<short, NetworkMessageDelegate> handlers;
        internal bool isServerSide;

        public virtual bool Send(short msgType, MessageBase msg)
        {
            if (peer == null)
            {
                sentMessages.Add(new KeyValuePair<short, MessageBase>(msgType, msg));
                return true;
            }
            NetworkWriter writer = new NetworkWriter();
            msg.Serialize(writer);
            NetworkRegistry.Dispatch(peer.handlers, peer, msgType, writer.ToArray());
            return true;
        }

        // A message that arrived on this connection: runs the handler registered for it.
        public bool InvokeHandler(short msgType, NetworkReader reader, int channelId)
        {
            NetworkMessageDelegate handler;
            if (!handlers.TryGetValue(msgType, out handler))
            {
                return false;
            }
            handler(new NetworkMessage { msgType = msgType, reader = reader });
            return true;
        }

        public void Disconnect()
        {
            if (!isConnected)
            {
                return;
            }
            isConnected = false;
            NetworkManager manager = NetworkManager.singleton;
            if (manager == null)
            {
                return;
            }
            if (isServerSide)
            {
                manager.OnServerDisconnect(this);
            }
            else
            {
                manager.OnClientDisconnect(this);
            }
        }
    }
}
