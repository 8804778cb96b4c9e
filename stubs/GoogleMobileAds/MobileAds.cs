// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): requests, sizes, event arguments
// and MobileAds, which keeps the app id and the stand-in controls that make loads fail or rewards
// be skipped.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        internal AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public const int FullWidth = -1;

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }

    public enum AdPosition
    {
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }

    public static class MobileAds
    {
        /// <summary>
        /// Stand-in control: when not null, every ad load fails with this message.
        /// </summary>
        public static string loadError;

        /// <summary>
        /// Stand-in control: when true, a rewarded video closes without OnAdRewarded.
        /// </summary>
        public static bool skipReward;

        public static string appId { get; private set; }

        public static void Initialize(string appId)
        {
            MobileAds.appId = appId;
        }
    }
}
