/*
 * Follows the same life cycle as the plain interstitial unit, but around a NativeInterstitialAd,
 * with one extra step at show time. ADUtil.calleeNativeInterstitialTrap returns a flag that is
 * passed as Show's first argument. When the flag is true, the show is also recorded through
 * ADUtil.calleeADDataCollect and ADUtil.calleeNativeInterstitialCatchOnce is called. Load, failure
 * and close map to OnLoaded, OnError and OnClose. An impression is reported on every show,
 * whatever the flag.
 */
using System;
using GoogleMobileAds.Api;

namespace Ad
{
	internal class GgoNativeInterstitialAd : ADUnitBase
	{
		private NativeInterstitialAd interstitial = null;
		public GgoNativeInterstitialAd()
		{
		}

		public static GgoNativeInterstitialAd GenUnit(AdUnitRawData info)
		{
			GgoNativeInterstitialAd unit = new GgoNativeInterstitialAd();
			unit.Init(info);
			return unit;
		}

		internal override void Dispose()
		{
			interstitial.Destroy();
			base.Dispose();
		}
		internal override void LoadAd()
		{
			// Without an instance the request is dropped before base.LoadAd, so the base class
			// sees no load.
			if (this.interstitial == null)
			{
				return;
			}
			base.LoadAd();
			this.interstitial.LoadAd(GgoAdBroker.CreateAdRequest());
		}

		protected override void Show()
		{
			ShowInterstitial();
		}

		private void ShowInterstitial()
		{
			base.Show();
            // The flag is read once, so the argument given to Show and the recording branch always
            // agree.
            bool isShowNativeCustom = ADUtil.calleeNativeInterstitialTrap();
            this.interstitial.Show(isShowNativeCustom, false);
            if(isShowNativeCustom)
            {
                // Only the unit's channel string and code carry unit data; every other argument is
                // a fixed constant.
                ADUtil.calleeADDataCollect("ad_native_insert_trap", _strCh, _code, string.Empty, -1, -1, 0, 0, string.Empty, string.Empty);
                ADUtil.calleeNativeInterstitialCatchOnce();
            }
            OnImpression();
		}

		private void Init(AdUnitRawData info)
		{
			InitUnit(info);
			InitInterstitial();
		}

		private void InitInterstitial()
		{
            // Destroys the old instance first, so at most one native interstitial stays attached
            // to this unit.
            if(this.interstitial != null)
            {
                this.interstitial.Destroy();
            }
			this.interstitial = new NativeInterstitialAd(_key);
			this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
			this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
			this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
			this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
			this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
		}

		private void HandleInterstitialLoaded(object sender, EventArgs args)
		{
			UnityEngine.Debug.Log("HandleInterstitialLoaded event received");
			OnLoaded();
		}

		private void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			UnityEngine.Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
			OnError(args.Message);
		}

		private void HandleInterstitialOpened(object sender, EventArgs args)
		{
			UnityEngine.Debug.Log("HandleInterstitialOpened event received");
		}

		private void HandleInterstitialClosed(object sender, EventArgs args)
		{
			UnityEngine.Debug.Log("HandleInterstitialClosed event received");
			OnClose();
		}


		private void HandleInterstitialLeftApplication(object sender, EventArgs args)
		{
			UnityEngine.Debug.Log("HandleInterstitialLeftApplication event received");
		}
	}
}
