/*
 * Adapts an InterstitialAd to ADUnitBase. GenUnit creates the unit and subscribes to the
 * interstitial's events, and LoadAd requests an ad with GgoAdBroker.CreateAdRequest. Loaded,
 * failed and closed events become OnLoaded, OnError and OnClose, while opening and leaving the app
 * are only logged. Show runs the base Show, displays the ad, and reports the impression at once
 * instead of waiting for the opening event.
 */
using System;
using GoogleMobileAds.Api;

namespace Ad
{
	internal class GgoInterstitialAd : ADUnitBase
	{
		private InterstitialAd interstitial = null;
		public GgoInterstitialAd()
		{
		}

		public static GgoInterstitialAd GenUnit(AdUnitRawData info)
		{
            GgoInterstitialAd unit = new GgoInterstitialAd();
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
			// Without an interstitial the request is dropped before base.LoadAd, so no load state
			// is recorded.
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
			this.interstitial.Show();
            // The impression is counted at the show call, not when HandleInterstitialOpened fires.
            OnImpression();
		}

		private void Init(AdUnitRawData info)
		{
			InitUnit(info);
			InitInterstitial();
		}

		private void InitInterstitial()
		{
            // Destroys the previous interstitial before creating a new one, so only the newest
            // instance stays subscribed to this unit.
            if(this.interstitial != null)
            {
                this.interstitial.Destroy();
            }
			this.interstitial = new InterstitialAd(_key);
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
