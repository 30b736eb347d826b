// Stand-in for the Unity engine's Application and RuntimePlatform. dataPath is <working directory>/Assets
// as in the editor; platform can be set by a test; Quit and OpenURL are remembered (hasQuit, openedURL).
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WindowsPlayer = 2
    }

    public static class Application
    {
        public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string version { get { return "1.0"; } }
        public static bool hasQuit { get; private set; }
        public static string openedURL { get; private set; }

        public static void Quit() { hasQuit = true; }
        public static void OpenURL(string url) { openedURL = url; }

        internal static void Clear()
        {
            platform = RuntimePlatform.LinuxPlayer;
            hasQuit = false;
            openedURL = null;
        }
    }
}
