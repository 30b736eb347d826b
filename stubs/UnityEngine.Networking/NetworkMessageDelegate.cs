// Stand-in for the Unity engine's NetworkMessageDelegate (UNET): a message handler.
namespace UnityEngine.Networking
{
    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);
}
