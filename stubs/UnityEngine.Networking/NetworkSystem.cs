// Stand-in for the Unity engine's UnityEngine.Networking.NetworkSystem messages. The engine has a
// namespace there; src reaches it as NetworkSystem.StringMessage with only
// `using UnityEngine.Networking;`, so here it is a class holding the message types.
namespace UnityEngine.Networking
{
    public static class NetworkSystem
    {
        public class StringMessage : MessageBase
        {
            public string value;

            public StringMessage()
            {
            }

            public StringMessage(string v)
            {
                value = v;
            }

            public override void Serialize(NetworkWriter writer)
            {
                writer.Write(value);
            }

            public override void Deserialize(NetworkReader reader)
            {
                value = reader.ReadString();
            }
        }

        public class ErrorMessage : MessageBase
        {
            public int errorCode;

            public override void Serialize(NetworkWriter writer)
            {
                writer.Write((ushort)errorCode);
            }

            public override void Deserialize(NetworkReader reader)
            {
                errorCode = reader.ReadUInt16();
            }
        }
    }
}
