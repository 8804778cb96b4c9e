// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api) ads. Nothing is drawn: a load
// answers next frame through EngineLoop.Post (failing with MobileAds.loadError when set); a show of
// a loaded full-screen ad uses the load up and next frame raises opening (started, rewarded) and
// closed. A destroyed ad raises nothing more.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Never raised: nobody taps a stand-in ad.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public bool isDestroyed { get; private set; }

        public bool isShowing { get; private set; }

        public AdPosition position { get; private set; }

        public void LoadAd(AdRequest request)
        {
            string error = MobileAds.loadError;
            EngineLoop.Post(() =>
            {
                if (isDestroyed)
                {
                    return;
                }
                if (error != null)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
                    return;
                }
                isShowing = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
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
            isDestroyed = true;
            isShowing = false;
        }
    }

    public class InterstitialAd
    {
        private bool _loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        // Never raised: nobody taps a stand-in ad.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId)
        {
        }

        public bool isDestroyed { get; private set; }

        public void LoadAd(AdRequest request)
        {
            string error = MobileAds.loadError;
            EngineLoop.Post(() =>
            {
                if (isDestroyed)
                {
                    return;
                }
                _loaded = error == null;
                if (error != null)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
                    return;
                }
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return _loaded && !isDestroyed;
        }

        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }
            _loaded = false;
            EngineLoop.Post(() =>
            {
                if (!isDestroyed)
                {
                    OnAdOpening?.Invoke(this, EventArgs.Empty);
                }
                if (!isDestroyed)
                {
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            isDestroyed = true;
        }
    }

    public class NativeInterstitialAd
    {
        private bool _loaded;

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

        public bool isDestroyed { get; private set; }

        public bool lastShowCustomLayout { get; private set; }

        public void LoadAd(AdRequest request)
        {
            string error = MobileAds.loadError;
            EngineLoop.Post(() =>
            {
                if (isDestroyed)
                {
                    return;
                }
                _loaded = error == null;
                if (error != null)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
                    return;
                }
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return _loaded && !isDestroyed;
        }

        public void Show(bool useCustomLayout, bool muted)
        {
            if (!IsLoaded())
            {
                return;
            }
            _loaded = false;
            lastShowCustomLayout = useCustomLayout;
            EngineLoop.Post(() =>
            {
                if (!isDestroyed)
                {
                    OnAdOpening?.Invoke(this, EventArgs.Empty);
                }
                if (!isDestroyed)
                {
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            isDestroyed = true;
        }
    }

    public class NativeView
    {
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

        public bool isDestroyed { get; private set; }

        public bool isShowing { get; private set; }

        public AdSize shownSize { get; private set; }

        public int shownX { get; private set; }

        public int shownY { get; private set; }

        public int shownStyle { get; private set; }

        public void LoadAd(AdRequest request)
        {
            string error = MobileAds.loadError;
            EngineLoop.Post(() =>
            {
                if (isDestroyed)
                {
                    return;
                }
                if (error != null)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
                    return;
                }
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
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
            isDestroyed = true;
            isShowing = false;
        }
    }

    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd _instance = new RewardBasedVideoAd();

        private bool _loaded;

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
        /// The unit id of the last successful load.
        /// </summary>
        public string adUnitId { get; private set; }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            string error = MobileAds.loadError;
            EngineLoop.Post(() =>
            {
                _loaded = error == null;
                if (error != null)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
                    return;
                }
                this.adUnitId = adUnitId;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            bool rewarded = !MobileAds.skipReward;
            EngineLoop.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                if (rewarded)
                {
                    OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
                }
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
