// Stand-in for the Unity engine's MsgType (UNET): the engine's own message ids.
namespace UnityEngine.Networking
{
    public class MsgType
    {
        public const short Rpc = 2;
        public const short Command = 5;
        public const short AddPlayer = 37;
    }
}
