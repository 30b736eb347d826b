using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Logs the game's app events to Facebook, a scene-surviving singleton.
/// </summary>
public class FacebookUtility : MonoBehaviour
{
    public static FacebookUtility instance;

    void Awake()
    {
        if (instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// The price is the store's localized price of the product.
    /// </summary>
    public void LogInitiateCheckout(float price)
    {
        FB.LogAppEvent(AppEventName.InitiatedCheckout, price);
    }
}
