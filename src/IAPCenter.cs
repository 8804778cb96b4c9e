/*
 * Turns store purchase callbacks into in-game rewards and saved purchase flags. The singleton is
 * built when inst is first used, and it then subscribes to the ThirdSDK purchase success and
 * failure events. Init loads the saved flags from PlayerPrefs and registers the platform's
 * consumable and non-consumable product ids with the SDK. DoIapPurchase and Restore forward to the
 * SDK. Results come back through OnIapPurchaseEvent, which opens the coin reward window, may turn
 * on no-ad or the once-per-day special-goods trigger, and broadcasts update messages.
 */
using System.Collections.Generic;
using UnityEngine;
using ThirdSdk;

public class IAPCenter  {
    /// <summary>
    /// Runs once, from the _inst initializer. The CharModel instance captured here is the one
    /// TriggerSpecGoods reads and updates later.
    /// </summary>
    private IAPCenter()
    {
        InternetAvailable = false;

        _charModel = CharModel.inst;

        ThirdSdk.ThirdSDK.inst.AddListener(THIRD_EVENT_TYPE.TET_IAP_PURCHASE, OnIapPurchaseEvent);
        ThirdSdk.ThirdSDK.inst.AddListener(THIRD_EVENT_TYPE.TET_IAP_PURCHASE_FAILED, OnIapPurchaseFailedEvent);
    }

    CharModel _charModel;

    private static readonly IAPCenter _inst = new IAPCenter();
    public static IAPCenter inst
    {
        get { return _inst; }
    }

    public bool hasIAP { get; private set; }
    public bool isNoAd { get; private set; }
    public bool isScored { get; set; }
    public bool InternetAvailable { get; private set; }


    /// <summary>
    /// A key that was never saved reads as 0, so each flag starts false. hasIAP and isScored are
    /// assigned directly, so no message is sent for them. SetIsNoAd gets isInit true so the value
    /// just read is not written back.
    /// </summary>
    public void Init()
    {
        hasIAP = PlayerPrefs.GetInt("hasIap", 0) == 1;
        SetIsNoAd(PlayerPrefs.GetInt("hasBuyNoAd", 0) == 1, true);
        isScored = PlayerPrefs.GetInt("isScored", 0) == 1;

        InitUnityPurchase();
    }

    public void InitUnityPurchase()
    {
        List<string> lstConSkus = new List<string>();
        List<string> lstNonConSkus = new List<string>();
        // The two flags select separate product id sets. When neither flag is set, both lists stay
        // empty and the SDK is still initialised with them.
        if (PlatformTool.IS_PLAT_1)
        {
            lstConSkus.AddRange(new List<string>() {
                    IAPProduceId.GOLD_120 ,
                    IAPProduceId.GOLD_660,
                    IAPProduceId.GOLD_1440,
                    IAPProduceId.GOLD_3120,
                    IAPProduceId.GOLD_360
                });
            lstNonConSkus.AddRange(new List<string>() {
                    IAPProduceId.REMOVE_ADS
                });
        }
        else if (PlatformTool.IS_PLAT_2)
        {
            lstConSkus.AddRange(new List<string>() {
                    IAPProduceId.PL2_GOLD_120 ,
                    IAPProduceId.PL2_GOLD_660,
                    IAPProduceId.PL2_GOLD_1440,
                    IAPProduceId.PL2_GOLD_3120,
                    IAPProduceId.PL2_GOLD_660_WITH_TIPS_1,
                    IAPProduceId.PL2_GOLD_1440_WITH_TIPS_5,
                    IAPProduceId.PL2_GOLD_3120_WITH_TIPS_10,
                    IAPProduceId.PL2_GOLD_5453_WITH_TIPS_20
                });
            lstNonConSkus.AddRange(new List<string>() {
                    IAPProduceId.PL2_REMOVE_ADS
                });
        }
         
        // Gold packs are registered as consumable and the remove-ads id as non-consumable. The
        // third argument is passed as null.
        ThirdSdk.ThirdSDK.inst.InitUnityPurchase(lstConSkus, lstNonConSkus, null);
    }


    /// <summary>
    /// The event payload is the product id. For example, GOLD_660 opens the reward window with 660
    /// coins, turns no-ad on and reports 4.99 with 660 to analytics, while GOLD_120 and
    /// PL2_GOLD_120 grant coins without no-ad. An id with no case only logs an error here. Every
    /// id, known or not, still sets hasIAP and is broadcast as PROCESS_PURCHASE.
    /// </summary>
    private void OnIapPurchaseEvent(object obj)
    {
        string productId = obj as string;
        switch(productId)
        {
            case IAPProduceId.GOLD_120:
                AddMoneyHandle(120);
                GameAnalytics.inst.SendPurchaseEvent(productId, 0.99f, 120);
                break;
            case IAPProduceId.GOLD_660:
                AddMoneyHandle(660);
                SetIsNoAd(true);
                GameAnalytics.inst.SendPurchaseEvent(productId, 4.99f, 660);
                break;
            case IAPProduceId.GOLD_1440:
                AddMoneyHandle(1440);
                SetIsNoAd(true);
                GameAnalytics.inst.SendPurchaseEvent(productId, 9.99f, 1440);
                break;
            case IAPProduceId.GOLD_3120:
                AddMoneyHandle(3120);
                SetIsNoAd(true);
                GameAnalytics.inst.SendPurchaseEvent(productId, 19.99f, 3120);
                break;
            case IAPProduceId.GOLD_360:
                AddMoneyHandle(360);
                SetIsNoAd(true);
                GameAnalytics.inst.SendPurchaseEvent(productId, 2.99f, 360);
                break;
            case IAPProduceId.PL2_GOLD_120:
                AddMoneyHandle(120);
                // Only the PL2 gold packs feed the special-goods trigger, and that trigger fires
                // at most once per 24 hours.
                TriggerSpecGoods(IAPProduceId.PL2_GOLD_120);
                GameAnalytics.inst.SendPurchaseEvent(productId, 1.99f, 120);
                break;
            case IAPProduceId.PL2_GOLD_660:
                AddMoneyHandle(660);
                SetIsNoAd(true);
                TriggerSpecGoods(IAPProduceId.PL2_GOLD_660);
                GameAnalytics.inst.SendPurchaseEvent(productId, 4.99f, 660);
                break;
            case IAPProduceId.PL2_GOLD_1440:
                AddMoneyHandle(1440);
                SetIsNoAd(true);
                TriggerSpecGoods(IAPProduceId.PL2_GOLD_1440);
                GameAnalytics.inst.SendPurchaseEvent(productId, 9.99f, 1440);
                break;
            case IAPProduceId.PL2_GOLD_3120:
                AddMoneyHandle(3120);
                SetIsNoAd(true);
                TriggerSpecGoods(IAPProduceId.PL2_GOLD_3120);
                GameAnalytics.inst.SendPurchaseEvent(productId, 19.99f, 3120);
                break;
            case IAPProduceId.REMOVE_ADS:
            case IAPProduceId.PL2_REMOVE_ADS:
                SetIsNoAd(true);
                GameAnalytics.inst.SendPurchaseEvent(productId, 1.99f, 0);
                break;
            default:
                Debug.LogError("unhandle product id:" + productId);
                break;
        }

        SetHasIAP(true);

        Message.Send(MsgType.PROCESS_PURCHASE, productId);
    }

    /// <summary>
    /// Every failure shows the same confirm window with no callback, whatever the payload is.
    /// </summary>
    private void OnIapPurchaseFailedEvent(object obj)
    {
        Game.ShowConfirmWindow(GameText.IAP_FAIL_TIP, null);
    }
     
     
    /// <summary>
    /// Passes the coin amount to the coin-achieve window. No balance is changed in this class.
    /// </summary>
    private void AddMoneyHandle(int num)
    {
        WindowManager.Open(WindowId.COIN_ACHIEVE, null, num, ObtainType.NONE);
    }

    /// <summary>
    /// Returns early when the value is unchanged, so IAP_UPDATE is sent only on a real change. The
    /// preference is written only for true; a false value would change memory but not the saved
    /// key.
    /// </summary>
    private void SetHasIAP(bool value)
    {
        if (hasIAP == value)
            return;

        hasIAP = value;
        if (hasIAP)
            PlayerPrefs.SetInt("hasIap", 1);

        Message.Send(MsgType.IAP_UPDATE, null);
    }

    /// <summary>
    /// Uses the same change guard as SetHasIAP. isInit skips the PlayerPrefs write when the value
    /// came from PlayerPrefs itself. NO_AD_UPDATE is still sent at that first load when the saved
    /// flag is 1, because isNoAd starts false.
    /// </summary>
    private void SetIsNoAd(bool value, bool isInit = false)
    {
        if (isNoAd == value)
            return;

        isNoAd = value;
        if(!isInit)
            PlayerPrefs.SetInt("hasBuyNoAd", value ? 1 : 0);

        Message.Send(MsgType.NO_AD_UPDATE, null);
    }

    /// <summary>
    /// Works in UTC seconds. Example: with the last trigger at 1000 and now at 87400 the gap is
    /// 86400, which is not above 24*60*60, so nothing happens. At 87401 the time and product id are
    /// stored on CharModel and ON_SPEC_GOODS_TRIGGER is sent.
    /// </summary>
    private void TriggerSpecGoods(string triggerType)
    {
        uint time = TimeTool.UtcSecond();
        if (time - _charModel.lastSpecGoodsTriggerTime <= 24 * 60 * 60)
            return;

        _charModel.UpdateLastSpecGoodsTriggerTime(time);
        _charModel.UpdateLastSpecGoodsTriggerId(triggerType);
        
        Message.Send(MsgType.ON_SPEC_GOODS_TRIGGER);
    }

    /// <summary>
    /// Only starts a purchase. The outcome arrives later through OnIapPurchaseEvent or
    /// OnIapPurchaseFailedEvent.
    /// </summary>
    public void DoIapPurchase(string productId)
    {
        ThirdSdk.ThirdSDK.inst.DoIapPurchase(productId);
    }

    public void Restore()
    {
        ThirdSdk.ThirdSDK.inst.Restore();
    }
}


/// <summary>
/// These store product ids are matched as strings in OnIapPurchaseEvent. The PL2_ ids are the ones
/// registered when PlatformTool.IS_PLAT_2 is set.
/// </summary>
public class IAPProduceId
{
    public const string GOLD_120 = "com.alvivik.app.ttnl.coin120";
    public const string GOLD_660 = "com.alvivik.app.ttnl.coin660";
    public const string GOLD_1440 = "com.alvivik.app.ttnl.coin1440";
    public const string GOLD_3120 = "com.alvivik.app.ttnl.coin3120";
    public const string GOLD_360 = "com.alvivik.app.ttnl.coin360";
    public const string REMOVE_ADS = "com.alvivik.app.ttnl.removead";
    public const string PL2_GOLD_120 = "com.bradarel.brainvspuzzle.coin120";
    public const string PL2_GOLD_660 = "com.bradarel.brainvspuzzle.coin660";
    public const string PL2_GOLD_1440 = "com.bradarel.brainvspuzzle.coin1440";
    public const string PL2_GOLD_3120 = "com.bradarel.brainvspuzzle.coin3120";
    public const string PL2_REMOVE_ADS = "com.bradarel.brainvspuzzle.removead";
    public const string PL2_GOLD_660_WITH_TIPS_1 = "com.bradarel.brainvspuzzle.coin660withtips1";
    public const string PL2_GOLD_1440_WITH_TIPS_5 = "com.bradarel.brainvspuzzle.coin1440withtips5";
    public const string PL2_GOLD_3120_WITH_TIPS_10 = "com.bradarel.brainvspuzzle.coin3120withtips10";
    public const string PL2_GOLD_5453_WITH_TIPS_20 = "com.bradarel.brainvspuzzle.coin5453withtips20";
}
