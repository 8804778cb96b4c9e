/*
 * Builds named analytics events with their parameters and hands each one to FirebaseSDK through
 * the shared inst. ObtainType records where gold came from and is sent as the member's name.
 */
using System.Collections.Generic;
using ThirdInnerSdk;

/// <summary>
/// Each value goes out as its ToString text, so renaming a member changes what the reports receive.
/// </summary>
public enum ObtainType
{
    NONE,
    OT_FINISH_VIDEO,
    OT_SHOP_QUIT_VIDEO,
    OT_MISSION_REWARD,
    OT_SEVEN_REWARD,
    OT_ROULETTE
}

/// <summary>
/// The game's analytics events, all sent through Firebase.
/// </summary>
public class GameAnalytics
{
    private static readonly GameAnalytics _inst = new GameAnalytics();

    public static GameAnalytics inst
    {
        get { return _inst; }
    }

    public void CollectUIEvent(string eventName)
    {
        // Sends the event name alone, with no parameters.
        FirebaseSDK.inst.SendAnalyticsEvent(eventName, null);
    }

    public void SendObtainGoldEvent(ObtainType type, int count, int multiple)
    {
        FirebaseSDK.inst.SendAnalyticsEvent("obtain_gold", new Dictionary<string, object>()
        {
            { "type", type.ToString() },
            { "count", count },
            { "multiple", multiple }
        });
    }

    public void SendPurchaseEvent(string productId, float price, int gold)
    {
        FirebaseSDK.inst.SendAnalyticsEvent("purchase", new Dictionary<string, object>()
        {
            { "product_id", productId },
            { "price", price },
            { "gold", gold }
        });
    }

    /// <summary>
    /// The parameters match ADUtil.calleeADDataCollect, which Core.InitAd points here, so the ad
    /// units report through this method. Each argument goes out unchanged under its snake_case key.
    /// </summary>
    public void SendAdDataEvent(string eventName, string channel, string code, string scene, int errorCode, int loadSeconds, long showCount, long clickCount, string message, string extra)
    {
        FirebaseSDK.inst.SendAnalyticsEvent(eventName, new Dictionary<string, object>()
        {
            { "channel", channel },
            { "code", code },
            { "scene", scene },
            { "error_code", errorCode },
            { "load_seconds", loadSeconds },
            { "show_count", showCount },
            { "click_count", clickCount },
            { "message", message },
            { "extra", extra }
        });
    }
}
