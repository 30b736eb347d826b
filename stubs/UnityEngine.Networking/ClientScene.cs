// Stand-in for the Unity engine's ClientScene (UNET): the client's side of readiness, players and
// spawned objects. On a host's local connection AddPlayer reaches the manager's OnServerAddPlayer
// at once; on a connection to a remote server the request is remembered in sentMessages as
// (MsgType.AddPlayer, extraMessage). SpawnFromServer is the entry point (no transport here) for an
// object that the server spawned for this client.
namespace UnityEngine.Networking
{
    public class ClientScene
    {
        // Ready starts on this client what is not started there yet: in a host the objects the
        // server spawned, on a client the scene's networked objects.
        public static bool Ready(NetworkConnection conn)
        {
            NetworkRegistry.clientReady = true;
            foreach (NetworkIdentity identity in Object.FindObjectsOfType<NetworkIdentity>())
            {
                if (!identity.isClient && (identity.isServer || !NetworkRegistry.serverActive))
                {
                    identity.StartOnClient(conn);
                }
            }
            return true;
        }

        public static bool AddPlayer(NetworkConnection readyConn, short playerControllerId, MessageBase extraMessage)
        {
            if (!NetworkRegistry.clientReady)
            {
                Ready(readyConn);
            }
            if (readyConn.peer == null)
            {
                readyConn.sentMessages.Add(new System.Collections.Generic.KeyValuePair<short, MessageBase>(MsgType.AddPlayer, extraMessage));
                return true;
            }
            NetworkManager.singleton.OnServerAddPlayer(readyConn.peer, playerControllerId, ReaderOver(extraMessage));
            return true;
        }

        public static GameObject SpawnFromServer(GameObject prefab, byte[] initialState, bool isLocalPlayer)
        {
            GameObject obj = Object.Instantiate(prefab);
            NetworkIdentity identity = NetworkIdentity.Of(obj);
            NetworkReader reader = new NetworkReader(initialState);
            foreach (NetworkBehaviour behaviour in obj.GetComponents<NetworkBehaviour>())
            {
                behaviour.OnDeserialize(reader, true);
            }
            NetworkClient client = NetworkRegistry.clients.Count > 0 ? NetworkRegistry.clients[0] : null;
            identity.StartOnClient(client != null ? client.connection : null);
            if (isLocalPlayer)
            {
                identity.StartAsLocalPlayer();
            }
            return obj;
        }

        // A reader over the message's bytes, as the server gets an add-player request; null without one.
        internal static NetworkReader ReaderOver(MessageBase msg)
        {
            if (msg == null)
            {
                return null;
            }
            NetworkWriter writer = new NetworkWriter();
            msg.Serialize(writer);
            return new NetworkReader(writer.ToArray());
        }
    }
}
