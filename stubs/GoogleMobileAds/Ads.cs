// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api) ads. Nothing is drawn: a load
// answers next frame through EngineLoop.Post (failing with MobileAds.loadError when set); a show of
// a loaded full-screen ad uses the load up and next frame raises opening (started, rewarded) and
// closed. A destroyed ad raises nothing more.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Load and show state shared by the stand-in ads.
    /// </summary>
    internal class AdState
    {
        public bool loaded;
        public bool destroyed;

        public void Load(Action onLoaded, Action<AdFailedToLoadEventArgs> onFailed)
        {
            string error = MobileAds.loadError;
            EngineLoop.Post(() =>
            {
                if (destroyed)
                {
                    return;
                }
                loaded = error == null;
                if (loaded)
                {
                    onLoaded();
                }
                else
                {
                    onFailed(new AdFailedToLoadEventArgs { Message = error });
                }
            });
        }

        /// <summary>
        /// Uses the load up and raises the show's events next frame, in order; nothing happens
        /// when no ad is loaded.
        /// </summary>
        public bool Show(params Action[] events)
        {
            if (!loaded || destroyed)
            {
                return false;
            }
            loaded = false;
            EngineLoop.Post(() =>
            {
                foreach (Action raise in events)
                {
                    if (!destroyed)
                    {
                        raise();
                    }
                }
            });
            return true;
        }
    }

    public class BannerView
    {
        private readonly AdState _state = new AdState();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Never raised: nobody taps a stand-in ad.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        /// <summary>
        /// The unit id and size are ignored here; the SDK uses them to request a banner of that
        /// size for that unit.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public bool isDestroyed
        {
            get { return _state.destroyed; }
        }

        public bool isShowing { get; private set; }

        public AdPosition position { get; private set; }

        /// <summary>
        /// A loaded banner shows itself.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            _state.Load(() =>
            {
                isShowing = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }, (AdFailedToLoadEventArgs args) => OnAdFailedToLoad?.Invoke(this, args));
        }

        public void Show()
        {
            isShowing = !isDestroyed;
        }

        public void Hide()
        {
            isShowing = false;
        }

        public void SetPosition(AdPosition position)
        {
            this.position = position;
        }

        public void Destroy()
        {
            _state.destroyed = true;
            isShowing = false;
        }
    }

    public class InterstitialAd
    {
        private readonly AdState _state = new AdState();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        // Never raised: nobody taps a stand-in ad.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        /// <summary>
        /// The unit id is ignored here, while the SDK loads ads for it.
        /// </summary>
        public InterstitialAd(string adUnitId)
        {
        }

        public bool isDestroyed
        {
            get { return _state.destroyed; }
        }

        public void LoadAd(AdRequest request)
        {
            _state.Load(() => OnAdLoaded?.Invoke(this, EventArgs.Empty), (AdFailedToLoadEventArgs args) => OnAdFailedToLoad?.Invoke(this, args));
        }

        public void Show()
        {
            _state.Show(() => OnAdOpening?.Invoke(this, EventArgs.Empty), () => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy()
        {
            _state.destroyed = true;
        }
    }

    public class NativeInterstitialAd
    {
        private readonly AdState _state = new AdState();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        // Never raised: nobody taps a stand-in ad.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public NativeInterstitialAd(string adUnitId)
        {
        }

        public bool isDestroyed
        {
            get { return _state.destroyed; }
        }

        public bool lastShowCustomLayout { get; private set; }

        public void LoadAd(AdRequest request)
        {
            _state.Load(() => OnAdLoaded?.Invoke(this, EventArgs.Empty), (AdFailedToLoadEventArgs args) => OnAdFailedToLoad?.Invoke(this, args));
        }

        public void Show(bool useCustomLayout, bool muted)
        {
            if (_state.Show(() => OnAdOpening?.Invoke(this, EventArgs.Empty), () => OnAdClosed?.Invoke(this, EventArgs.Empty)))
            {
                lastShowCustomLayout = useCustomLayout;
            }
        }

        public void Destroy()
        {
            _state.destroyed = true;
        }
    }

    public class NativeView
    {
        private readonly AdState _state = new AdState();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Never raised: nobody taps a stand-in ad.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public NativeView(string adUnitId, AdSize adSize, int x, int y)
        {
        }

        public bool isDestroyed
        {
            get { return _state.destroyed; }
        }

        public bool isShowing { get; private set; }

        public AdSize shownSize { get; private set; }

        public int shownX { get; private set; }

        public int shownY { get; private set; }

        public int shownStyle { get; private set; }

        public void LoadAd(AdRequest request)
        {
            _state.Load(() => OnAdLoaded?.Invoke(this, EventArgs.Empty), (AdFailedToLoadEventArgs args) => OnAdFailedToLoad?.Invoke(this, args));
        }

        /// <summary>
        /// Records where the view would be drawn.
        /// </summary>
        public void Show(AdSize adSize, int x, int y, int style)
        {
            isShowing = !isDestroyed;
            shownSize = adSize;
            shownX = x;
            shownY = y;
            shownStyle = style;
        }

        public void Destroy()
        {
            _state.destroyed = true;
            isShowing = false;
        }
    }

    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd _instance = new RewardBasedVideoAd();

        private readonly AdState _state = new AdState();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        // Never raised: nobody taps a stand-in ad.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The unit id is ignored here, while the SDK loads the video for it.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            _state.Load(() => OnAdLoaded?.Invoke(this, EventArgs.Empty), (AdFailedToLoadEventArgs args) => OnAdFailedToLoad?.Invoke(this, args));
        }

        /// <summary>
        /// Opens, starts, rewards (unless MobileAds.skipReward) and closes the loaded video.
        /// </summary>
        public void Show()
        {
            List<Action> events = new List<Action>();
            events.Add(() => OnAdOpening?.Invoke(this, EventArgs.Empty));
            events.Add(() => OnAdStarted?.Invoke(this, EventArgs.Empty));
            if (!MobileAds.skipReward)
            {
                // The reward is fixed here; the SDK reports the type and amount set for the ad
                // unit.
                events.Add(() => OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 }));
            }
            events.Add(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
            _state.Show(events.ToArray());
        }
    }
}
