// Stand-in's own message (no engine counterpart): carries bytes already written, such as the body
// of a command or an Rpc (function hash, netId, arguments). Serialize writes the bytes as they
// are; Deserialize takes the rest of the reader. Sent as MsgType.Command / MsgType.Rpc.
namespace UnityEngine.Networking
{
    public class RawMessage : MessageBase
    {
        public byte[] bytes;

        public override void Serialize(NetworkWriter writer)
        {
            foreach (byte b in bytes)
            {
                writer.Write(b);
            }
        }

        public override void Deserialize(NetworkReader reader)
        {
            bytes = reader.ReadRemaining();
        }
    }
}
