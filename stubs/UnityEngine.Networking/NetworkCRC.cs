// Stand-in for the Unity engine's NetworkCRC (UNET): the script names and channels registered by
// networked behaviours (kept, nothing checks them here).
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkCRC
    {
        static readonly Dictionary<string, int> scripts = new Dictionary<string, int>();

        public static void RegisterBehaviour(string name, int channel)
        {
            scripts[name] = channel;
        }
    }
}
