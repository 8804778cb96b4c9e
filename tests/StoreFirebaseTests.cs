/*
 * Covers purchases through IAPCenter and ThirdSDK, and the Firebase wrapper FirebaseSDK. Buy marks
 * a product as paid in the purchasing module unless told not to, starts the purchase, and runs a
 * tenth of a second so the result is processed; LastParam reads one parameter of the newest event
 * with a given name. The Firebase tests poll with SpinWait and pump one engine frame per check,
 * because init, login and remote config answer through ThirdEvent messages on later frames.
 * Private fields and static SDK state are changed by reflection, then restored in finally blocks
 * so later tests see the normal state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Firebase;
using Firebase.Analytics;
using ThirdInnerSdk;
using ThirdSdk;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreFirebaseTests
{
    private static void Buy(string productId, bool paid = true)
    {
        if (paid)
        {
            StandardPurchasingModule.Instance().MarkPaid(productId);
        }
        IAPCenter.inst.DoIapPurchase(productId);
        EngineLoop.Run(0.1f);
    }

    private static object LastParam(string eventName, string paramName)
    {
        // Last throws if no such event was logged, and Single throws if the parameter is missing
        // or appears twice.
        return FirebaseAnalytics.loggedEvents.Last(e => e.Key == eventName).Value.Single(p => p.Name == paramName).Value;
    }

    [Fact]
    public void StoreStartReadsSavedFlagsAndHandsOverThePlatformProducts()
    {
        TestGame.Restart();
        // The flags are saved before Init so that Init reads them back; isScored stays false
        // because the restart left it unset.
        PlayerPrefs.SetInt("hasIap", 1);
        PlayerPrefs.SetInt("hasBuyNoAd", 1);
        IAPCenter.inst.Init();
        EngineLoop.Run(0.1f);
        Assert.True(IAPCenter.inst.hasIAP);
        Assert.True(IAPCenter.inst.isNoAd);
        Assert.False(IAPCenter.inst.isScored);

        // The store controller is private, so it is read by reflection to check the registered
        // products and their order.
        IStoreController store = (IStoreController)typeof(ThirdSDK).GetField("_storeController", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ThirdSDK.inst);
        Assert.Equal(new[] { IAPProduceId.GOLD_120, IAPProduceId.GOLD_660, IAPProduceId.GOLD_1440, IAPProduceId.GOLD_3120, IAPProduceId.GOLD_360, IAPProduceId.REMOVE_ADS },
            store.products.all.Select(p => p.definition.id));
        Assert.Equal(ProductType.NonConsumable, store.products.WithID(IAPProduceId.REMOVE_ADS).definition.type);
    }

    [Theory]
    [InlineData(IAPProduceId.GOLD_120, 120, false, 0.99)]
    [InlineData(IAPProduceId.GOLD_360, 360, true, 2.99)]
    [InlineData(IAPProduceId.GOLD_3120, 3120, true, 19.99)]
    [InlineData(IAPProduceId.REMOVE_ADS, 0, true, 1.99)]
    public void PaidPurchaseGivesItsGoods(string productId, int gold, bool noAd, double price)
    {
        TestGame.Restart();
        EngineLoop.Run(1);
        List<object> processed = new List<object>();
        Action<object> onProcess = processed.Add;
        Message.AddListener(MsgType.PROCESS_PURCHASE, onProcess);
        Buy(productId);
        Message.RemoveListener(MsgType.PROCESS_PURCHASE, onProcess);

        // Only products that give gold open a coin window, so REMOVE_ADS opens none.
        Assert.Equal(gold > 0, WindowManager.Opened(WindowId.COIN_ACHIEVE));
        // All windows are closed so the checks below see only the stored results.
        WindowManager.CloseAllWindow();
        Assert.Equal(gold, CharModel.inst.gold);
        Assert.Equal(noAd, IAPCenter.inst.isNoAd);
        Assert.Equal(noAd ? 1 : 0, PlayerPrefs.GetInt("hasBuyNoAd"));
        Assert.Equal(1, PlayerPrefs.GetInt("hasIap"));
        // The purchase message fires exactly once, with the product id as its payload.
        Assert.Equal(new object[] { productId }, processed);
        // The logged price is a double, so it is compared to 3 decimal places.
        Assert.Equal(price, (double)LastParam("purchase", "price"), 3);
        // The gold parameter is logged as a long.
        Assert.Equal((long)gold, LastParam("purchase", "gold"));
    }

    [Fact]
    public void SpecialGoodsTriggerAtMostOnceADay()
    {
        TestGame.Restart();
        // Registers the two special products so they can be bought.
        ThirdSDK.inst.InitUnityPurchase(new List<string>() { IAPProduceId.PL2_GOLD_660, IAPProduceId.PL2_GOLD_120 }, null, null);
        EngineLoop.Run(0.1f);
        int triggers = 0;
        Action<object> onTrigger = (object obj) => triggers++;
        Message.AddListener(MsgType.ON_SPEC_GOODS_TRIGGER, onTrigger);
        Buy(IAPProduceId.PL2_GOLD_660);
        Buy(IAPProduceId.PL2_GOLD_120);
        // Moving the last trigger back one day and one second lets the third buy trigger again,
        // while the second buy, made the same day as the first, does not, which gives 2 triggers.
        CharModel.inst.UpdateLastSpecGoodsTriggerTime(TimeTool.UtcSecond() - 24 * 60 * 60 - 1);
        Buy(IAPProduceId.PL2_GOLD_120);
        Message.RemoveListener(MsgType.ON_SPEC_GOODS_TRIGGER, onTrigger);
        // Re-running Init shows that the no-ads state holds after the special purchases.
        IAPCenter.inst.Init();

        Assert.Equal(2, triggers);
        Assert.Equal(IAPProduceId.PL2_GOLD_120, CharModel.inst.lastSpecGoodsTriggerId);
        Assert.True(IAPCenter.inst.isNoAd);
    }

    [Fact]
    public void UnpaidPurchaseSaysItFailedAndRestoreGivesBackOnlyWhatWasPaid()
    {
        TestGame.Restart();
        // An unpaid buy shows a failure message and leaves hasIap unset.
        Buy(IAPProduceId.GOLD_1440, false);
        Assert.True(WindowManager.Opened(WindowId.CONFIRM));
        Assert.Contains("The purchase did not go through", GameHost.Describe());
        Assert.Equal(0, PlayerPrefs.GetInt("hasIap"));

        Buy(IAPProduceId.GOLD_120);
        Buy(IAPProduceId.REMOVE_ADS);
        // The restart drops the in-memory no-ads state, as the next assert shows.
        TestGame.Restart();
        Assert.False(IAPCenter.inst.isNoAd);
        // Restore brings back only the non-consumable REMOVE_ADS; the consumed gold is not
        // returned, so no coin window opens.
        IAPCenter.inst.Restore();
        EngineLoop.Run(0.1f);
        Assert.True(IAPCenter.inst.isNoAd);
        Assert.False(WindowManager.Opened(WindowId.COIN_ACHIEVE));
    }

    private static void WaitFor(THIRD_EVENT_TYPE type, Action action)
    {
        bool sent = false;
        // The listener is attached before the action runs, so an event sent during the action
        // itself is also caught.
        Action<object> onEvent = (object obj) => sent = true;
        ThirdEvent.inst.AddListener(type, onEvent);
        action();
        // Waits up to 5000 ms, pumping frames, and fails if the event never arrives.
        Assert.True(SpinWait.SpinUntil(() => { EngineLoop.RunFrame(); return sent; }, 5000));
        ThirdEvent.inst.RemoveListener(type, onEvent);
    }

    private static bool SignedUpWith(string provider)
    {
        string key = FirebaseAnalytics.UserPropertySignUpMethod;
        // Polls the sign-up-method user property until it equals the expected provider.
        return SpinWait.SpinUntil(() => { EngineLoop.RunFrame(); return FirebaseAnalytics.userProperties[key] == provider; }, 5000);
    }

    [Fact]
    public void FirebaseInitSignInAndSignOut()
    {
        TestGame.Start();
        Assert.True(SpinWait.SpinUntil(() => FirebaseSDK.inst.IsFirebaseAvaliable(), 5000));
        // A failing dependency status makes the re-run Init report a failure event; the status is
        // restored even if the wait fails.
        FirebaseApp.dependencyStatus = DependencyStatus.UnavailableOther;
        try
        {
            WaitFor(THIRD_EVENT_TYPE.TET_FIREBASE_INIT_FAILURE, FirebaseSDK.inst.Init);
        }
        finally
        {
            FirebaseApp.dependencyStatus = DependencyStatus.Available;
        }

        WaitFor(THIRD_EVENT_TYPE.TET_FIREBASE_LOGIN_SUCCESS, FirebaseSDK.inst.LoginAnonymous);
        Assert.True(FirebaseSDK.inst.HasLoggedin());
        string anonymous = FirebaseSDK.inst.GetUserId();
        Assert.NotEmpty(anonymous);
        Assert.True(SpinWait.SpinUntil(() => { EngineLoop.RunFrame(); return FirebaseSDK.inst.GetUserToken().Length > 0; }, 5000));

        // Sending the Facebook login event with a token signs in again under a new user id.
        WaitFor(THIRD_EVENT_TYPE.TET_FIREBASE_LOGIN_SUCCESS, () => ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FB_LOGIN_SUCCESS, "fb-token"));
        Assert.NotEqual(anonymous, FirebaseSDK.inst.GetUserId());
        Assert.True(SignedUpWith("facebook.com"));
        WaitFor(THIRD_EVENT_TYPE.TET_FIREBASE_LOGIN_SUCCESS, () => FirebaseSDK.inst.LoginWithGoogle("web-client"));
        Assert.True(SignedUpWith("google.com"));
        Assert.NotEmpty(FirebaseSDK.inst.GetDisplayName());

        WaitFor(THIRD_EVENT_TYPE.TET_FIREBASE_LOGOUT, () => FirebaseSDK.inst.SignOut(true));
        Assert.False(FirebaseSDK.inst.HasLoggedin());
        // Signing out with true also clears the Google signed-in user.
        Assert.Null(Google.GoogleSignIn.DefaultInstance.signedInUser);
        Assert.Equal(string.Empty, FirebaseSDK.inst.GetUserId());

        // An empty web client id makes the Google login report failure.
        Google.GoogleSignIn.Configuration.WebClientId = string.Empty;
        WaitFor(THIRD_EVENT_TYPE.TET_GOOGLE_LOGIN_FAILURE, () => FirebaseSDK.inst.LoginWithGoogle(string.Empty));
    }

    [Fact]
    public void AnalyticsPassesEachValueTypeAndRemoteConfigAnswersItsDefaults()
    {
        TestGame.Start();
        Assert.True(SpinWait.SpinUntil(() => FirebaseSDK.inst.IsFirebaseAvaliable(), 5000));
        FirebaseSDK.inst.SendAnalyticsEvent("typed", new Dictionary<string, object>()
        {
            { "l", 5L }, { "i", 6 }, { "d", 1.5 }, { "f", 2.5f }, { "s", "text" }, { "b", true }
        });
        Parameter[] sent = FirebaseAnalytics.loggedEvents.Last(e => e.Key == "typed").Value;
        // Ints are widened to long and floats to double; the bool is not among the values expected
        // back.
        Assert.Equal(new object[] { 5L, 6L, 1.5, 2.5, "text" }, sent.Select(p => p.Value));

        // These set the remote config defaults that the fetch then answers with.
        FirebaseSDK.inst.SetRemoteConfig(new Dictionary<string, object>() { { "name", "puzzle" } });
        FirebaseSDK.inst.AddRemoteConfig("count", 3);
        FirebaseSDK.inst.AddRemoteConfig("rate", 0.5);
        FirebaseSDK.inst.AddRemoteConfig("on", true);
        WaitFor(THIRD_EVENT_TYPE.TET_REMOTE_CONFIG_SUCCESS, FirebaseSDK.inst.FetchRemoteConfig);
        Assert.True(FirebaseSDK.inst.HasRemoteConfig("count"));
        Assert.False(FirebaseSDK.inst.HasRemoteConfig("missing"));
        Assert.Equal("puzzle", FirebaseSDK.inst.GetRemoteConfigValue<string>("name"));
        Assert.Equal(3L, FirebaseSDK.inst.GetRemoteConfigValue<long>("count"));
        Assert.Equal(0.5, FirebaseSDK.inst.GetRemoteConfigValue<double>("rate"));
        Assert.True(FirebaseSDK.inst.GetRemoteConfigValue<bool>("on"));
        // A value stored as a long can also be read as an int.
        Assert.Equal(3, FirebaseSDK.inst.GetRemoteConfigValue<int>("count"));

        FieldInfo complete = typeof(FirebaseSDK).GetField("_firebaseInitComplete", BindingFlags.Instance | BindingFlags.NonPublic);
        // With the init flag cleared, lookups answer false and null; the flag is set back in
        // finally.
        complete.SetValue(FirebaseSDK.inst, false);
        try
        {
            Assert.False(FirebaseSDK.inst.HasRemoteConfig("count"));
            Assert.Null(FirebaseSDK.inst.GetRemoteConfigValue<string>("name"));
        }
        finally
        {
            complete.SetValue(FirebaseSDK.inst, true);
        }
    }
}
