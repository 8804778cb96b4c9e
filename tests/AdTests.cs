/*
 * Drives the game's ad code end to end: each test restarts the game through Start, loads a scene's
 * ad units through ADTrader, advances time with EngineLoop.Run, and checks opened windows, unit
 * state and the ad_impression events logged to FirebaseAnalytics. Private state, such as
 * ADTrader's scene-to-units table or a unit's SDK object, is read by reflection through Field, so
 * renaming those fields breaks the tests at run time rather than the build. Static switches on the
 * SDK classes, such as skipReward and loadError, are set inside try and cleared in finally,
 * because they outlive the test that sets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ad;
using AudienceNetwork;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using UI.Common;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class AdTests
{
    /// <summary>
    /// Looks up a non-public instance field on the object's runtime type. A wrong name, or a
    /// private field declared on a base class, gives a null FieldInfo and so a
    /// NullReferenceException rather than a null value.
    /// </summary>
    private static object Field(object obj, string name)
    {
        return obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
    }

    /// <summary>
    /// The tests depend on the order of this list, taking units by index. An unknown scene name
    /// throws KeyNotFoundException.
    /// </summary>
    private static List<ADUnitBase> Units(string scene)
    {
        return ((Dictionary<string, List<ADUnitBase>>)Field(ADTrader.inst, "_dicSceneUnit"))[scene];
    }

    /// <summary>
    /// Runs 0.1 s of the loop after the load, so work that the load posts to EngineLoop has run
    /// before the test looks at the units.
    /// </summary>
    private static void Load(string scene)
    {
        ADTrader.inst.Load(scene);
        EngineLoop.Run(0.1f);
    }

    /// <summary>
    /// Whether one of the SDK's events still calls the unit.
    /// </summary>
    private static bool Hears(Type sdk, object instance, ADUnitBase unit)
    {
        // Only non-public fields are searched, static or instance, which is where field-like
        // events keep their delegates. Any invocation entry whose target is the unit counts as
        // hearing.
        return sdk.GetFields(BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic)
            .Select(f => f.GetValue(instance) as Delegate)
            .Any(d => d != null && d.GetInvocationList().Any(h => h.Target == unit));
    }

    /// <summary>
    /// Counts each logged ad_impression event that has any parameter whose value is the code
    /// string. An event counts once even when several of its parameters match.
    /// </summary>
    private static int Impressions(string code)
    {
        return FirebaseAnalytics.loggedEvents.Count(e => e.Key == "ad_impression" && e.Value.Any(p => p.Value as string == code));
    }

    /// <summary>
    /// SevenRewardDays is set before the restart; EnterGameTests sees the seven-day reward window
    /// open at a stage entry when it is not. The one second of running lets startup finish, and
    /// clearing the events makes Impressions count from zero.
    /// </summary>
    private static void Start()
    {
        TestGame.Restart(() => PlayerPrefs.SetInt("SevenRewardDays", 7));
        EngineLoop.Run(1);
        FirebaseAnalytics.loggedEvents.Clear();
    }

    [Fact]
    public void InterstitialShowsThroughTheAdBreakWindowAndNotAfterNoAds()
    {
        Start();
        Load("scn_insert_quest");
        AdLabor.ShowInterAd("scn_insert_quest", true);
        Assert.True(WindowManager.Opened(WindowId.AD_BREAK));
        // The impression lands between 0.9 s and 1.1 s after the call, while the ad break window
        // is still open. That window is closed by 3.1 s.
        EngineLoop.Run(0.9f);
        Assert.Equal(0, Impressions("admob_insert"));
        EngineLoop.Run(0.2f);
        Assert.Equal(1, Impressions("admob_insert"));
        Assert.True(WindowManager.Opened(WindowId.AD_BREAK));
        EngineLoop.Run(2);
        Assert.False(WindowManager.Opened(WindowId.AD_BREAK));

        // REMOVE_ADS is marked paid on the purchasing module before the purchase is asked for. 0.1
        // s later isNoAd holds, and neither form of ShowInterAd opens the window or adds an
        // impression.
        StandardPurchasingModule.Instance().MarkPaid(IAPProduceId.REMOVE_ADS);
        IAPCenter.inst.DoIapPurchase(IAPProduceId.REMOVE_ADS);
        EngineLoop.Run(0.1f);
        Assert.True(IAPCenter.inst.isNoAd);
        AdLabor.ShowInterAd("scn_insert_quest", true);
        AdLabor.ShowInterAd("scn_insert_quest", false);
        EngineLoop.Run(0.1f);
        Assert.False(WindowManager.Opened(WindowId.AD_BREAK));
        Assert.Equal(1, Impressions("admob_insert"));
    }

    [Fact]
    public void RewardedVideoCallsBackWhetherItRewardedAndAdEarnCoinPaysOnlyAfterAReward()
    {
        Start();
        List<bool> results = new List<bool>();
        // With no units in the scene, the callback gets false, the first entry of results. The
        // rewarded show after Load adds true, and the show under skipReward adds false.
        AdLabor.ShowVideoAd("scn_without_units", results.Add);
        Load("scn_video_shop_close");
        int watched = MissionModel.inst.dicMissionInfo["10"].checkCount;
        AdLabor.ShowVideoAd("scn_video_shop_close", results.Add);
        EngineLoop.Run(0.2f);
        // skipReward on both SDKs makes the following shows end without a reward. The flags are
        // cleared in finally, so a failed assertion does not leave later tests without rewards.
        MobileAds.skipReward = true;
        Mintegral.skipReward = true;
        try
        {
            AdLabor.ShowVideoAd("scn_video_shop_close", results.Add);
            EngineLoop.Run(0.2f);
            // An unrewarded play from the earn-coin window closes it and opens no coin window.
            WindowManager.Open(WindowId.AD_EARN_COIN);
            TestGame.Click("btnPlay");
            Assert.False(WindowManager.Opened(WindowId.AD_EARN_COIN));
            Assert.False(WindowManager.Opened(WindowId.COIN_ACHIEVE));
        }
        finally
        {
            MobileAds.skipReward = false;
            Mintegral.skipReward = false;
        }
        Assert.Equal(new[] { false, true, false }, results);
        // Of the shows above, only the one rewarded video counts toward mission 10.
        Assert.Equal(watched + 1, MissionModel.inst.dicMissionInfo["10"].checkCount);

        // Gold is 0 after a restart (DialogTests finds exactly 30 after one 30-coin reward), so
        // the 25 checked below is the earn-coin payment alone.
        WindowManager.Open(WindowId.AD_EARN_COIN);
        TestGame.Click("btnPlay");
        Assert.True(WindowManager.Opened(WindowId.COIN_ACHIEVE));
        TestGame.Click("btnReceive");
        Assert.Equal(25, CharModel.inst.gold);
    }

    [Fact]
    public void FailedUnitLoadsAgainAfterTheReloadWait()
    {
        Start();
        Load("scn_native_settle");
        // Index 0 of this scene is the native unit whose loads fail while MobileAds.loadError is
        // set.
        ADUnitBase admobNative = Units("scn_native_settle")[0];
        MobileAds.loadError = "no fill";
        try
        {
            ADTrader.inst.PopNative("scn_native_settle").Dispose();     // the closed unit loads again, and fails
            EngineLoop.Run(0.1f);
        }
        finally
        {
            MobileAds.loadError = null;
        }
        // After the failed load the unit is neither available nor loading, so nothing reloads it
        // until the reload wait ends. 31 s of running must cover that wait, or the last assertion
        // fails.
        Assert.False(admobNative.isAvaiable);
        Assert.False(admobNative.isLoading);
        EngineLoop.Run(31);
        Assert.True(admobNative.isAvaiable);
    }

    [Fact]
    public void BannerCountsItsImpressionOnLoadAndDropsItsAdWithNoAds()
    {
        Start();
        Units("scn_banner")[0].DisposeRawUnit();        // a new banner, as after an earlier no-ads
        Units("scn_banner")[0].RebuildRawUnit();
        Load("scn_banner");
        Assert.Equal(1, Impressions("admob_banner"));
        // The impression was counted by Load alone, before anything asked to show the banner, and
        // the banner is already showing.
        BannerView banner = (BannerView)Field(Units("scn_banner")[0], "bannerView");
        Assert.True(banner.isShowing);

        // The purchase is a gold pack, not REMOVE_ADS, yet the test expects the banner to be
        // destroyed and the scene to report no available ad.
        StandardPurchasingModule.Instance().MarkPaid(IAPProduceId.GOLD_660);
        IAPCenter.inst.DoIapPurchase(IAPProduceId.GOLD_660);
        EngineLoop.Run(0.1f);
        Assert.True(banner.isDestroyed);
        Assert.False(ADTrader.inst.IsAvaiable("scn_banner"));
    }

    [Fact]
    public void NativeInterstitialUsesTheCustomLayoutAtTheTrap()
    {
        Start();
        // Counting starts from zero, so over the three rounds only the third show of the native
        // interstitial takes the custom layout.
        AdTrap.inst.ResetCount(AD_TRAP_TYPE.NATIVE_INTERSTITIAL);
        ADUnitBase unit = Units("scn_insert_game_start")[1];
        NativeInterstitialAd ad = (NativeInterstitialAd)Field(unit, "interstitial");
        for (int i = 1; i <= 3; i++)
        {
            Load("scn_insert_game_start");
            Units("scn_insert_game_start")[0].ShowUnit(null);       // takes the plain interstitial
            // Show returns true in every round, through the native interstitial at index 1.
            Assert.True(ADTrader.inst.Show("scn_insert_game_start", null));
            Assert.Equal(i == 3, ad.lastShowCustomLayout);
            EngineLoop.Run(0.1f);
        }
        // The trap logs its event once, in the third round.
        Assert.Single(FirebaseAnalytics.loggedEvents, e => e.Key == "ad_native_insert_trap");
        Assert.False(AdTrap.inst.CountTraped(AD_TRAP_TYPE.NATIVE_INTERSTITIAL));     // caught once: counted again from 0
    }

    [Fact]
    public void RewardedVideoInstanceIsHeldByOneKey()
    {
        Start();
        Load("scn_video_settle");
        Load("scn_video_shop_close");
        // Both scenes' video units share RewardBasedVideoAd.Instance, and either may hold it after
        // the two loads. The holder is therefore picked by which unit is available.
        ADUnitBase holder = Units("scn_video_settle")[0];
        ADUnitBase other = Units("scn_video_shop_close")[0];
        if (!holder.isAvaiable)
        {
            holder = other;
            other = Units("scn_video_settle")[0];
        }
        Assert.True(holder.isAvaiable);
        // occupied marks a unit shut out because another unit holds the instance; the holder
        // itself is not occupied.
        Assert.False(holder.occupied);
        Assert.True(other.occupied);
        other.LoadAd();     // refused
        Assert.False(other.isLoading);

        // Closing the video frees the instance, and the holder's reload takes it again.
        holder.ShowUnit(null);
        EngineLoop.Run(0.2f);
        Assert.True(holder.isAvaiable);
        Assert.True(other.occupied);

        // A disposed unit drops its handlers and leaves the instance to the others.
        ADUnitBase third = GgoAdBroker.GenUnit(new AdUnitRawData() { adType = AD_TYPE.VIDEO, adChannel = AD_CHANNEL.ADMOB, key = "ca-app-pub-0000000000000000/1000000009", code = "admob_video_third" });
        third.Dispose();
        Assert.False(Hears(typeof(RewardBasedVideoAd), RewardBasedVideoAd.Instance, third));
        holder.ShowUnit(null);
        EngineLoop.Run(0.2f);
        Assert.True(holder.isAvaiable);
    }

    [Fact]
    public void MintegralStartsForAValidKeyAppAndLoadsOneInterstitialAtATime()
    {
        Start();
        // Start initialised Mintegral from the game's config with this app id and key.
        Assert.True(Mintegral.initialized);
        Assert.Equal("100000", MintegralAdParam.inst.appId);
        Assert.Equal("mtgapikey0000", MintegralAdParam.inst.apiKey);
        AdCfg cfg = new AdCfg() { units = new List<AdUnitRawData>(Units("scn_insert_quest").Select(u => u.info)) };
        // Each of these values (missing, a bare 0, three dash-separated parts, no dash) leaves the
        // app id as Start set it.
        foreach (string app in new[] { null, "0", "a-b-c", "nodash" })
        {
            cfg.mintegralApp = app;
            MintegralAdBroker.InitMob(cfg);
            Assert.Equal("100000", MintegralAdParam.inst.appId);
        }
        // k-a has the single-dash form the values above lack, but with every Mintegral unit
        // removed from the config the app id still does not change.
        cfg.mintegralApp = "k-a";
        cfg.units.RemoveAll(u => u.adChannel == AD_CHANNEL.MINTEGRAL);
        MintegralAdBroker.InitMob(cfg);
        Assert.Equal("100000", MintegralAdParam.inst.appId);

        // A second interstitial unit takes neither the first one's load nor leaves its own failure
        // to it, and once disposed no longer hears the SDK.
        ADUnitBase other = MintegralAdBroker.GenUnit(new AdUnitRawData() { adType = AD_TYPE.INTERSTITIAL, adChannel = AD_CHANNEL.MINTEGRAL, key = "mtg_insert_other", code = "mtg_other" });
        ADUnitBase mtgInsert = Units("scn_insert_quest")[1];
        // isLoadAd is set while this interstitial loads and is clear again once the load is done.
        // The second unit's failed load below leaves the first unit available.
        mtgInsert.LoadAd();
        Assert.True(MintegralAdParam.inst.isLoadAd);
        Units("scn_video_settle")[1].LoadAd();      // the Mintegral video has no such limit
        EngineLoop.Run(0.1f);
        Assert.True(mtgInsert.isAvaiable);
        Assert.False(other.isAvaiable);
        Mintegral.loadError = "no fill";
        other.LoadAd();
        EngineLoop.Run(0.1f);
        Mintegral.loadError = null;
        Assert.True(mtgInsert.isAvaiable);
        Assert.False(MintegralAdParam.inst.isLoadAd);
        other.Dispose();
        Assert.False(Hears(typeof(MintegralManager), null, other));
        Assert.True(Units("scn_video_settle")[1].isAvaiable);
        Assert.False(MintegralAdParam.inst.isLoadAd);

        bool rewarded = false;
        // With skipReward clear, the Mintegral video reports a reward within 0.1 s.
        Units("scn_video_settle")[1].ShowUnit((bool rwd) => rewarded = rwd);
        EngineLoop.Run(0.1f);
        Assert.True(rewarded);
    }

    [Fact]
    public void VideoStateReachesTheGameThroughADUtil()
    {
        Start();
        Load("scn_video_settle");
        Load("scn_video_shop_close");
        // Takes whichever video unit holds the shared instance, as in
        // RewardedVideoInstanceIsHeldByOneKey.
        ADUnitBase holder = Units("scn_video_settle")[0].isAvaiable ? Units("scn_video_settle")[0] : Units("scn_video_shop_close")[0];
        List<object> states = new List<object>();
        Action<object> onState = states.Add;
        Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, onState);
        holder.ShowUnit(null);
        EngineLoop.Run(0.2f);
        // The listener is removed before the assertions, so it is gone even when one of them
        // fails.
        Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, onState);
        // During the show at least one false is sent, and the last state sent is true.
        Assert.Contains(false, states);
        Assert.Equal(true, states[states.Count - 1]);

        // For FIRST_PASS_FINISH, the first count after a reset is not caught and the second is.
        AdTrap.inst.ResetCount(AD_TRAP_TYPE.FIRST_PASS_FINISH);
        Assert.False(AdTrap.inst.CountTraped(AD_TRAP_TYPE.FIRST_PASS_FINISH));
        Assert.True(AdTrap.inst.CountTraped(AD_TRAP_TYPE.FIRST_PASS_FINISH));
    }

    [Fact]
    public void FinishAdFrameShowsTheNativeAdAtItsPlaceOrThroughFBNativeAd()
    {
        Start();
        Load("scn_native_settle");
        // The AdMob native unit's view records where, and at what size, the frame asked it to
        // show.
        NativeView view = (NativeView)Field(Units("scn_native_settle")[0], "nativeView");
        UIAdaptiveAdFrame frame = UIAdaptiveAdFrame.CreateInstance();
        // Pixels become dp as px × 160 / dpi, so 60 × 160 / 320 = 30 and 360 becomes 180, and the
        // 600x300 frame becomes 300x150. Disposing the frame destroys the view.
        frame.SetXY(60, 360);
        frame.Init();
        // 60,360 and 600x300 at 320 dpi: half in dp.
        Assert.Equal(30, view.shownX);
        Assert.Equal(180, view.shownY);
        Assert.Equal(300, view.shownSize.Width);
        Assert.Equal(150, view.shownSize.Height);
        frame.Dispose();
        Assert.True(view.isDestroyed);

        frame = UIAdaptiveAdFrame.CreateInstance();
        frame.Init();       // the AdMob unit is loading again: the Facebook ad shows
        FBNativeAd fbAd = ((GameObject)Field(frame, "_goFBNativeAd")).GetComponent<FBNativeAd>();
        NativeAd nativeAd = (NativeAd)Field(fbAd, "_nativeAd");
        // The Facebook ad copies the NativeAd's title and call to action, shows its button, hides
        // the default image and registers its own GameObject with the ad.
        Assert.Equal(nativeAd.Title, fbAd.title.text);
        Assert.Equal(nativeAd.CallToAction, fbAd.callToAction.text);
        Assert.True(fbAd.callToActionButton.gameObject.activeSelf);
        Assert.False(fbAd.defaultImage.gameObject.activeSelf);
        Assert.Same(fbAd.gameObject, nativeAd.registeredGameObject);

        // NoAdd turns back to the default image, hides the title, empties the call to action and
        // leaves the NativeAd invalid.
        fbAd.NoAdd();
        Assert.True(fbAd.defaultImage.gameObject.activeSelf);
        Assert.False(fbAd.title.gameObject.activeSelf);
        Assert.Equal(string.Empty, fbAd.callToAction.text);
        Assert.False(nativeAd.IsValid());
        frame.Dispose();
    }
}
