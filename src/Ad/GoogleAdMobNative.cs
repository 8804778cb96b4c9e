/*
 * Wraps NativeView ads for units that hand their ad to a caller. GgoNativeView builds a fresh
 * NativeView on each LoadAd. Once the unit is available, PopAsWrapper detaches that view and gives
 * it to a GgoNativeAdWrapper, which owns it from then on and destroys it in Dispose. The unit
 * keeps no reference after the hand-off and closes at once, so it can load again. The wrapper
 * draws only through Show with explicit position, size and style; its parameterless Show is empty.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace Ad
{
    internal class GgoNativeAdWrapper : INativeWrapper
	{
		NativeView _nativeAd = null;

		public GgoNativeAdWrapper(NativeView ad)
		{
			_nativeAd = ad;
		}

		public void Dispose()
		{
			if(_nativeAd != null)
			{
				_nativeAd.Destroy();
			}
			_nativeAd = null;
		}

		public void Show(int x, int y, int w, int h, NATIVE_STYLE style)
		{
            // The style enum is passed to the native view as its integer value, and w and h become
            // the AdSize.
            _nativeAd.Show(new AdSize(w, h), x, y, (int)style);
		}
        
        public T Cvt2Native<T>() where T : class
        {
            // Returns null when the NativeView cannot be cast to T with "as".
            return _nativeAd as T;
        }

		public void Show()
		{
		}

		public bool UseCustomUI()
		{
			return false;
		}
	}

	internal class GgoNativeView : ADUnitBase, INativeUnit
	{
		private NativeView nativeView = null;
		public GgoNativeView()
		{
		}

		public static GgoNativeView GenUnit(AdUnitRawData info)
		{
            GgoNativeView unit = new GgoNativeView();
			unit.Init(info);
			return unit;
		}

		internal override void Dispose()
		{
            if (nativeView != null)
            {
                nativeView.Destroy();
            }
			base.Dispose();
		}
		
		public INativeWrapper PopAsWrapper()
		{
			NativeView nav = PopAndShow();
			if(nav == null)
			{
				return null;
			}
			return new GgoNativeAdWrapper(nav);
		}

		private void Init(AdUnitRawData info)
		{
			// No view is created here; the first one appears in LoadAd.
			InitUnit(info);
		}

		private void RebuildNativeAd()
		{
            if (nativeView != null)
			{
				nativeView.Destroy();
			}
			// Each load replaces the view with a fixed 434 by 369 view at 0, 0.
			nativeView = new NativeView(_key, new AdSize(434, 369), 0, 0);
			nativeView.OnAdLoaded += HandleAdLoaded;
			nativeView.OnAdFailedToLoad += HandleAdFailedToLoad;
			nativeView.OnAdOpening += HandleAdOpened;
			nativeView.OnAdClosed += HandleAdClosed;
			nativeView.OnAdLeavingApplication += HandleAdLeftApplication;
		}

		internal override void LoadAd()
		{
			base.LoadAd();
			RebuildNativeAd();
			nativeView.LoadAd(GgoAdBroker.CreateAdRequest());
		}

		void HandleAdLoaded(object sender, EventArgs args)
		{
			OnLoaded();
			Debug.Log("HandleGgoNativeAdLoaded event received");
		}
		
		void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			OnError(args.Message);
			Debug.Log("HandleGgoNativeFailedToReceiveAd event received with message: " + args.Message);
		}
		
		void HandleAdOpened(object sender, EventArgs args)
		{
			Debug.Log("HandleGgoNativeAdOpened event received");
		}

		void HandleAdClosed(object sender, EventArgs args)
		{
			OnClose();
			Debug.Log("HandleGgoNativeAdClosed event received");
		}
		
		void HandleAdLeftApplication(object sender, EventArgs args)
		{
			Debug.Log("HandleGgoNativeAdLeftApplication event received");
		}

		private NativeView PopAndShow()
		{
			// The field is cleared and the handlers removed first, so neither Dispose nor the next
			// LoadAd destroys the view the wrapper now owns, and its later events do not reach
			// this unit.
			if(isAvaiable)
			{
				NativeView view = nativeView;
				nativeView = null;
				RemoveNative(view);
				Show();
                OnImpression();
				// avoid ad instance leaking
				OnClose();
				return view;
			}
			// Returns null without touching any state when the unit is not available.
			return null;
		}

		private void RemoveNative(NativeView ad)
		{
			ad.OnAdLoaded -= HandleAdLoaded;
			ad.OnAdFailedToLoad -= HandleAdFailedToLoad;
			ad.OnAdOpening -= HandleAdOpened;
			ad.OnAdClosed -= HandleAdClosed;
			ad.OnAdLeavingApplication -= HandleAdLeftApplication;
		}
	}
}
