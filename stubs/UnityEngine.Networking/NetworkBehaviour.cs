// Stand-in for the Unity engine's NetworkBehaviour (UNET): a MonoBehaviour with a networked side.
// Its flags come from the NetworkIdentity on the same object. Commands and Rpcs travel as the
// body of their writer (function hash, netId, arguments) in a RawMessage: a command to the server
// (run there through the registered delegate), an Rpc to every client connection (run on the
// client's object; in a host that is the same object).
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    [RequireComponent(typeof(NetworkIdentity))]
    public class NetworkBehaviour : MonoBehaviour
    {
        public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

        class Invoker
        {
            public Type invokeClass;
            public CmdDelegate invokeFunction;
        }

        static readonly Dictionary<int, Invoker> invokers = new Dictionary<int, Invoker>();

        uint dirtyBits;

        NetworkIdentity identity { get { return GetComponent<NetworkIdentity>(); } }

        public bool isServer { get { return identity != null && identity.isServer; } }
        public bool isClient { get { return identity != null && identity.isClient; } }
        public bool isLocalPlayer { get { return identity != null && identity.isLocalPlayer; } }
        public NetworkConnection connectionToClient { get { return identity.connectionToClient; } }
        public NetworkConnection connectionToServer { get { return identity.connectionToServer; } }

        protected uint syncVarDirtyBits { get { return dirtyBits; } }

        protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
        {
            if (!EqualityComparer<T>.Default.Equals(value, fieldValue))
            {
                SetDirtyBit(dirtyBit);
            }
            fieldValue = value;
        }

        public void SetDirtyBit(uint dirtyBit)
        {
            dirtyBits |= dirtyBit;
        }

        public void ClearAllDirtyBits()
        {
            dirtyBits = 0;
        }

        public virtual void OnStartServer()
        {
        }

        public virtual void OnStartClient()
        {
        }

        public virtual void OnStartLocalPlayer()
        {
        }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState)
        {
            return false;
        }

        public virtual void OnDeserialize(NetworkReader reader, bool initialState)
        {
        }

        public virtual int GetNetworkChannel()
        {
            return 0;
        }

        protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
        {
            invokers[cmdHash] = new Invoker { invokeClass = invokeClass, invokeFunction = func };
        }

        protected static void RegisterRpcDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
        {
            invokers[cmdHash] = new Invoker { invokeClass = invokeClass, invokeFunction = func };
        }

        protected static void RegisterSyncListDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
        {
            invokers[cmdHash] = new Invoker { invokeClass = invokeClass, invokeFunction = func };
        }

        protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
        {
            connectionToServer.Send(MsgType.Command, Body(writer));
        }

        protected void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName)
        {
            NetworkServer.SendToAll(MsgType.Rpc, Body(writer));
        }

        // The writer without its header (short size, short message type).
        static RawMessage Body(NetworkWriter writer)
        {
            NetworkReader reader = new NetworkReader(writer.ToArray());
            reader.ReadInt16();
            reader.ReadInt16();
            return new RawMessage { bytes = reader.ReadRemaining() };
        }

        // Handler of a command (server) or an Rpc (client) body: finds the object by netId and runs
        // the delegate registered for the hash on its behaviour of that class.
        internal static void HandleInvoke(NetworkMessage netMsg)
        {
            int hash = (int)netMsg.reader.ReadPackedUInt32();
            NetworkInstanceId id = netMsg.reader.ReadNetworkId();
            Invoker invoker;
            NetworkIdentity target;
            if (!invokers.TryGetValue(hash, out invoker) || !NetworkRegistry.spawned.TryGetValue(id.Value, out target) || target == null)
            {
                Debug.LogWarning("Found no function " + hash + " or object " + id + " for message " + netMsg.msgType);
                return;
            }
            foreach (NetworkBehaviour behaviour in target.GetComponents<NetworkBehaviour>())
            {
                if (invoker.invokeClass.IsInstanceOfType(behaviour))
                {
                    invoker.invokeFunction(behaviour, netMsg.reader);
                    return;
                }
            }
        }
    }
}
