using GoogleMobileAds.Api;

namespace Ad
{
	public class GgoAdBroker
	{
		public GgoAdBroker()
		{
		}

		/// <summary>
		/// Builds the AdMob unit class of each ad type.
		/// </summary>
		internal static ADUnitBase GenUnit(AdUnitRawData info)
		{
			switch(info.adType)
			{
				case AD_TYPE.BANNER:
					return GgoBannerView.GenUnit(info);
				case AD_TYPE.INTERSTITIAL:
					return GgoInterstitialAd.GenUnit(info);
				case AD_TYPE.NATIVE:
					return GgoNativeView.GenUnit(info);
				case AD_TYPE.VIDEO:
					return GgoRewardBasedVideoAd.GenUnit(info);
				case AD_TYPE.NATIVE_INTERSTITIAL:
					return GgoNativeInterstitialAd.GenUnit(info);
			}
			return null;
		}

		internal static AdRequest CreateAdRequest()
		{
			return new AdRequest.Builder().Build();
		}

		/// <summary>
		/// Starts the SDK with the config's app id, when there is one.
		/// </summary>
		static internal void InitMob(AdCfg cfg)
		{
			if(string.IsNullOrEmpty(cfg.admobApp))
			{
				return;
			}
			MobileAds.Initialize(cfg.admobApp);
		}
	}
}
