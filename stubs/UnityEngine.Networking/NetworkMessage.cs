// Stand-in for the Unity engine's NetworkMessage (UNET): a received message given to a handler.
namespace UnityEngine.Networking
{
    public class NetworkMessage
    {
        public short msgType;
        public NetworkConnection conn;
        public NetworkReader reader;
        public int channelId;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            return reader.ReadMessage<TMsg>();
        }
    }
}
