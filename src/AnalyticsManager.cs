using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// Reports the game's events to GameAnalytics as design events, a scene-surviving singleton. Event
/// ids are colon-separated parts, most general first.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager instance;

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
    /// The value is the editor-set USD price.
    /// </summary>
    public void ReportPurchaseInitiated(string productId, ProductCategory category, float usdPrice)
    {
        GameAnalytics.NewDesignEvent("Purchase:Initiated:" + category + ":" + productId, usdPrice);
    }

    public void ReportPurchaseFailed(string productId, ProductCategory category)
    {
        GameAnalytics.NewDesignEvent("Purchase:Failed:" + category + ":" + productId);
    }

    public void ReportIAPPurchaseSuccess(string productId, IAPPurchaseEvent purchaseEvent)
    {
        GameAnalytics.NewDesignEvent("IAP:" + purchaseEvent + ":" + productId);
    }

    public void ShowRatingPopup()
    {
        GameAnalytics.NewDesignEvent("Rating:Shown");
    }

    /// <summary>
    /// The answer to the first rating question ("love" or "hate").
    /// </summary>
    public void RatingPopupResponse1(string response)
    {
        GameAnalytics.NewDesignEvent("Rating:Response1:" + response);
    }

    /// <summary>
    /// The answer to the second dialog ("rate", "email" or "nothanks").
    /// </summary>
    public void RatingPopupResponse2(string response)
    {
        GameAnalytics.NewDesignEvent("Rating:Response2:" + response);
    }
}
