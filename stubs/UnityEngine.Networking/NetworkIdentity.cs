// Stand-in for the Unity engine's NetworkIdentity (UNET): the networked side of a GameObject (its
// netId, which sides it runs on, whose player it is) and the starting of its NetworkBehaviours.
namespace UnityEngine.Networking
{
    public sealed class NetworkIdentity : MonoBehaviour
    {
        public NetworkInstanceId netId { get; private set; }
        public bool isServer { get; internal set; }
        public bool isClient { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
        public NetworkConnection connectionToClient { get; internal set; }
        public NetworkConnection connectionToServer { get; internal set; }

        void OnDestroy()
        {
            NetworkRegistry.spawned.Remove(netId.Value);
        }

        internal static NetworkIdentity Of(GameObject obj)
        {
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            return identity != null ? identity : obj.AddComponent<NetworkIdentity>();
        }

        internal void AssignNetId()
        {
            if (netId.Value == 0)
            {
                // Ids come from one process-wide counter starting at 1, and StartOnClient also
                // assigns one when the id is still 0; in Unity only the server assigns netIds and
                // clients receive them.
                netId = new NetworkInstanceId(++NetworkRegistry.lastNetId);
                NetworkRegistry.spawned[netId.Value] = this;
            }
        }

        internal void StartOnServer()
        {
            AssignNetId();
            isServer = true;
            foreach (NetworkBehaviour behaviour in GetComponents<NetworkBehaviour>())
            {
                behaviour.OnStartServer();
            }
        }

        internal void StartOnClient(NetworkConnection toServer)
        {
            AssignNetId();
            isClient = true;
            connectionToServer = toServer;
            foreach (NetworkBehaviour behaviour in GetComponents<NetworkBehaviour>())
            {
                behaviour.OnStartClient();
            }
        }

        internal void StartAsLocalPlayer()
        {
            isLocalPlayer = true;
            foreach (NetworkBehaviour behaviour in GetComponents<NetworkBehaviour>())
            {
                behaviour.OnStartLocalPlayer();
            }
        }
    }
}
