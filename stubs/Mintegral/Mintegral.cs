// Stand-in for the Mintegral SDK (global Mintegral and MintegralManager): a request needs
// initMTGSDK and a unit registered by its load plugins call; every answer comes next frame through
// EngineLoop.Post as MintegralManager events, and a show uses the load up. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MTGInterstitialVideoInfo
{
    public string adUnitId;
}

public static class Mintegral
{
    /// <summary>
    /// Stand-in control: when not null, every request fails with this message.
    /// </summary>
    public static string loadError;

    /// <summary>
    /// Stand-in control: when true, a rewarded video closes with converted = false.
    /// </summary>
    public static bool skipReward;

    private static readonly HashSet<string> _interstitialUnits = new HashSet<string>();
    private static readonly HashSet<string> _rewardedUnits = new HashSet<string>();
    private static readonly HashSet<string> _loadedInterstitials = new HashSet<string>();
    private static readonly HashSet<string> _loadedRewarded = new HashSet<string>();

    public static string appId { get; private set; }

    public static string apiKey { get; private set; }

    public static bool initialized { get; private set; }

    public static void initMTGSDK(string appId, string apiKey)
    {
        Mintegral.appId = appId;
        Mintegral.apiKey = apiKey;
        initialized = true;
    }

    public static void loadInterstitialVideoPluginsForAdUnits(MTGInterstitialVideoInfo[] infos)
    {
        foreach (MTGInterstitialVideoInfo info in infos)
        {
            _interstitialUnits.Add(info.adUnitId);
        }
    }

    public static void requestInterstitialVideoAd(string adUnitId)
    {
        Request(adUnitId, false);
    }

    public static void showInterstitialVideoAd(string adUnitId)
    {
        Show(adUnitId, false);
    }

    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds)
    {
        _rewardedUnits.UnionWith(adUnitIds);
    }

    public static void requestRewardedVideoAd(string adUnitId)
    {
        Request(adUnitId, true);
    }

    public static bool isVideoReadyToPlay(string adUnitId)
    {
        return _loadedRewarded.Contains(adUnitId);
    }

    public static void showRewardedVideoAd(string adUnitId)
    {
        Show(adUnitId, true);
    }

    private static void Request(string adUnitId, bool rewarded)
    {
        string error = loadError;
        if (!initialized)
        {
            error = "initMTGSDK was not called before requesting " + adUnitId;
        }
        else if (!(rewarded ? _rewardedUnits : _interstitialUnits).Contains(adUnitId))
        {
            error = "ad unit " + adUnitId + " was not registered by its load plugins call";
        }
        EngineLoop.Post(() =>
        {
            if (error == null)
            {
                (rewarded ? _loadedRewarded : _loadedInterstitials).Add(adUnitId);
            }
            MintegralManager.AnswerLoad(adUnitId, rewarded, error);
        });
    }

    private static void Show(string adUnitId, bool rewarded)
    {
        bool ready = (rewarded ? _loadedRewarded : _loadedInterstitials).Remove(adUnitId);
        bool converted = !skipReward;
        EngineLoop.Post(() =>
        {
            MintegralManager.AnswerShow(adUnitId, rewarded, ready, converted);
        });
    }
}

public static class MintegralManager
{
    public static event Action<string> onInterstitialVideoLoadSuccessEvent;
    public static event Action<string> onInterstitialVideoLoadedEvent;
    public static event Action<string> onInterstitialVideoFailedEvent;
    public static event Action<string> onInterstitialVideoShownEvent;
    public static event Action<string> onInterstitialVideoShownFailedEvent;
    public static event Action<string> onInterstitialVideoDismissedEvent;
    public static event Action<string> onRewardedVideoLoadedEvent;
    public static event Action<string> onRewardedVideoFailedEvent;
    public static event Action<string> onRewardedVideoShownEvent;
    public static event Action<string> onRewardedVideoShownFailedEvent;
    public static event Action<MTGRewardData> onRewardedVideoClosedEvent;

    // Never raised: nobody taps a stand-in video.
#pragma warning disable CS0067
    public static event Action<string> onInterstitialVideoClickedEvent;
#pragma warning restore CS0067

    public class MTGRewardData
    {
        public string adUnitId;
        public bool converted;
        public string rewardName;
        public string rewardAmount;
    }

    internal static void AnswerLoad(string adUnitId, bool rewarded, string error)
    {
        if (error != null)
        {
            (rewarded ? onRewardedVideoFailedEvent : onInterstitialVideoFailedEvent)?.Invoke(error);
        }
        else if (rewarded)
        {
            onRewardedVideoLoadedEvent?.Invoke(adUnitId);
        }
        else
        {
            onInterstitialVideoLoadSuccessEvent?.Invoke(adUnitId);
            onInterstitialVideoLoadedEvent?.Invoke(adUnitId);
        }
    }

    /// <summary>
    /// Raises shown then dismissed, or shown then closed with a reward only when converted; a show
    /// of a unit that is not loaded fails.
    /// </summary>
    internal static void AnswerShow(string adUnitId, bool rewarded, bool ready, bool converted)
    {
        if (!ready)
        {
            string error = adUnitId + " is not loaded";
            (rewarded ? onRewardedVideoShownFailedEvent : onInterstitialVideoShownFailedEvent)?.Invoke(error);
        }
        else if (rewarded)
        {
            onRewardedVideoShownEvent?.Invoke(adUnitId);
            MTGRewardData data = new MTGRewardData { adUnitId = adUnitId, converted = converted };
            if (converted)
            {
                data.rewardName = "coins";
                data.rewardAmount = "1";
            }
            onRewardedVideoClosedEvent?.Invoke(data);
        }
        else
        {
            onInterstitialVideoShownEvent?.Invoke(adUnitId);
            onInterstitialVideoDismissedEvent?.Invoke(adUnitId);
        }
    }
}
