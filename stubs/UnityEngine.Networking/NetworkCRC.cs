// Stand-in for the Unity engine's NetworkCRC (UNET): networked behaviours register their script
// name and channel; nothing checks them here.
namespace UnityEngine.Networking
{
    public class NetworkCRC
    {
        public static void RegisterBehaviour(string name, int channel)
        {
        }
    }
}
