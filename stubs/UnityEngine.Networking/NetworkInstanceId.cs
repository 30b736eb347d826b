// Stand-in for the Unity engine's NetworkInstanceId (UNET): the id the server gives a spawned object.
namespace UnityEngine.Networking
{
    public struct NetworkInstanceId
    {
        public NetworkInstanceId(uint value)
        {
            Value = value;
        }

        public uint Value { get; private set; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
