// Stand-in for the Unity engine's NetworkMessage (UNET): a received message given to a handler.
namespace UnityEngine.Networking
{
    public class NetworkMessage
    {
        public short msgType;
        public NetworkReader reader;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            return reader.ReadMessage<TMsg>();
        }
    }
}
