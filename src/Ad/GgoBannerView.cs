/*
 * Wraps a BannerView as an ADUnitBase unit. GenUnit builds both the unit and its banner, and
 * LoadAd requests an ad. The banner's load, failure and close events are forwarded to OnLoaded,
 * OnError and OnClose, while opening and leaving the app are only logged. DisposeRawUnit and
 * RebuildRawUnit let the base class destroy and recreate the banner while the unit itself stays.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace Ad
{
	internal class GgoBannerView : ADUnitBase
	{
		private BannerView bannerView = null;
        public GgoBannerView()
		{
		}

        public static GgoBannerView GenUnit(AdUnitRawData info)
		{
			GgoBannerView unit = new GgoBannerView();
			unit.Init(info); 
			return unit;
		}

        internal override void Dispose()
		{
			bannerView.Destroy();
			base.Dispose();
		}

		internal override void DisposeRawUnit()
		{
			base.DisposeRawUnit();
            if (bannerView != null)
            {
                bannerView.Destroy();
            }
		}

		internal override void RebuildRawUnit()
		{
			base.RebuildRawUnit();
			InitBanner();
		}

		private void Init(AdUnitRawData info)
		{
			InitUnit(info);
			InitBanner();
		}

		private void InitBanner()
		{
            // Destroys any earlier banner, so each unit keeps one view. The new one is full width,
            // 50 tall and anchored at the bottom.
            if (bannerView != null)
            {
               bannerView.Destroy();
            }
			this.bannerView = new BannerView(_key, new AdSize(AdSize.FullWidth, 50), AdPosition.Bottom);
			this.bannerView.OnAdLoaded += this.HandleAdLoaded;
			this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
			this.bannerView.OnAdOpening += this.HandleAdOpened;
			this.bannerView.OnAdClosed += this.HandleAdClosed;
			this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		}

		protected override void Show()
		{
			base.Show();
			this.bannerView.Show();
		}

		internal override void LoadAd()
		{
			// Without a banner the request is dropped before base.LoadAd, so the base class
			// records no load.
			if (this.bannerView == null)
			{
				return;
			}
			base.LoadAd();
			this.bannerView.LoadAd(GgoAdBroker.CreateAdRequest());
		}

		private void HandleAdLoaded(object sender, EventArgs args)
		{
			// A loaded banner is already on screen, so the impression is reported together with
			// the load.
			OnLoaded();
			OnImpression();
			Debug.Log("HandleAdLoaded event received");
		}

		private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			OnError(args.Message);
			Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
		}

		private void HandleAdOpened(object sender, EventArgs args)
		{
			Debug.Log("HandleAdOpened event received");
		}

		private void HandleAdClosed(object sender, EventArgs args)
		{
			OnClose();
			Debug.Log("HandleAdClosed event received");
		}

		private void HandleAdLeftApplication(object sender, EventArgs args)
		{
			Debug.Log("HandleAdLeftApplication event received");
		}

		internal override void HideByChartBoost()
		{
			// Both this method and AdjustPostionByChartBoost do nothing without a banner; the
			// latter re-anchors the banner at the bottom and shows it again.
			if(this.bannerView == null)
			{
				return;
			}
			this.bannerView.Hide();
		}

		internal override void AdjustPostionByChartBoost()
		{
            if(this.bannerView == null)
            {
                return;
            }
            this.bannerView.SetPosition(AdPosition.Bottom);
            this.bannerView.Show();
		}
	}
}
