using UnityEngine;

/// <summary>
/// The first scene's controller. OpenStore opens the game's page in the app store of the platform.
/// </summary>
public class InitialSceneController : MonoBehaviour
{
    const string GOOGLE_PLAY_STORE_URL = "https://play.google.com/store/apps/details?id=com.studio.example";
    const string APP_STORE_URL = "https://apps.apple.com/app/id0000000000";

    /// <summary>
    /// The App Store page on iPhone, the Google Play page everywhere else.
    /// </summary>
    public static void OpenStore()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(APP_STORE_URL);
        }
        else
        {
            Application.OpenURL(GOOGLE_PLAY_STORE_URL);
        }
    }
}
