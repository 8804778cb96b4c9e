/*
 * Drives interstitial video through the SDK's static MintegralManager events. Init subscribes the
 * handlers and loads the plugin for this unit's key. LoadAd requests an ad and sets
 * MintegralAdParam.inst.isLoadAd, and it refuses at once while that flag is set. The flag is
 * cleared by this key's loaded event, by a failure while this unit is loading, or by disposing a
 * unit that is loading. Show reports the impression at the call, and dismissal ends in OnClose.
 */
using UnityEngine;

namespace Ad
{
	/// <summary>
	/// Mintegral interstitial video. All instances share one pending-request flag in
	/// MintegralAdParam.
	/// </summary>
	internal class MintegralInterstitialAd : ADUnitBase
	{
        private bool _isLoadError = false;
        private string _errorMsg = null;
        private WaitForSeconds _waitSeconds = new WaitForSeconds(0.1f);

		public MintegralInterstitialAd()
		{
		}

		public static MintegralInterstitialAd GenUnit(AdUnitRawData info)
		{
            MintegralInterstitialAd unit = new MintegralInterstitialAd();
			unit.Init(info);
			return unit;
		}

        internal override void Dispose()
        {
            // Removes the handlers from the static events, which would otherwise keep calling this
            // unit after disposal.
            MintegralManager.onInterstitialVideoLoadSuccessEvent -= onInterstitialVideoLoadSuccessEvent;
            MintegralManager.onInterstitialVideoLoadedEvent -= onInterstitialVideoLoadedEvent;
            MintegralManager.onInterstitialVideoFailedEvent -= onInterstitialVideoFailedEvent;
            MintegralManager.onInterstitialVideoShownEvent -= onInterstitialVideoShownEvent;
            MintegralManager.onInterstitialVideoShownFailedEvent -= onInterstitialVideoShownFailedEvent;
            MintegralManager.onInterstitialVideoClickedEvent -= onInterstitialVideoClickedEvent;
            MintegralManager.onInterstitialVideoDismissedEvent -= onInterstitialVideoDismissedEvent;
            // Its answer no longer reaches this unit, so its pending request is let go here.
            if (isLoading)
            {
                MintegralAdParam.inst.isLoadAd = false;
            }
            base.Dispose();
        }

		internal override void LoadAd()
		{
            // Example: unit A requests and the flag becomes true. Unit B's LoadAd then gets
            // OnError("") without calling base.LoadAd, and so would A's own second call. This
            // lasts until A's loaded or failed event clears the flag.
            if(MintegralAdParam.inst.isLoadAd == true)
            {
                OnError(string.Empty);
                return;
            }
			base.LoadAd();
            Mintegral.requestInterstitialVideoAd(_key);
            MintegralAdParam.inst.isLoadAd = true;
        }

        protected override void Show()
		{
			ShowInterstitial();
		}

		private void ShowInterstitial()
		{
			base.Show();
			Mintegral.showInterstitialVideoAd(_key);
            OnImpression();
		}

		private void Init(AdUnitRawData info)
		{
			InitUnit(info);
			InitInterstitial();
		}

		/// <summary>
		/// Handlers attach to static MintegralManager events, so every instance receives every
		/// interstitial event; a load answer is taken only by the unit of its adUnitId, a load
		/// failure, which carries no key, only by the unit whose request is pending.
		/// </summary>
		private void InitInterstitial()
		{
			MintegralManager.onInterstitialVideoLoadSuccessEvent += onInterstitialVideoLoadSuccessEvent;
			MintegralManager.onInterstitialVideoLoadedEvent += onInterstitialVideoLoadedEvent;
			MintegralManager.onInterstitialVideoFailedEvent += onInterstitialVideoFailedEvent;
			MintegralManager.onInterstitialVideoShownEvent += onInterstitialVideoShownEvent;
			MintegralManager.onInterstitialVideoShownFailedEvent += onInterstitialVideoShownFailedEvent;
			MintegralManager.onInterstitialVideoClickedEvent += onInterstitialVideoClickedEvent;
			MintegralManager.onInterstitialVideoDismissedEvent += onInterstitialVideoDismissedEvent;

			var adUnitInfo = new MTGInterstitialVideoInfo();
			adUnitInfo.adUnitId = _key;
			var infos = new MTGInterstitialVideoInfo[]{ adUnitInfo };
			// Registers only this unit's key with the plugin loader.
			Mintegral.loadInterstitialVideoPluginsForAdUnits(infos);
		}

        private void onInterstitialVideoLoadSuccessEvent(string adUnitId)
        {
        }
        private void onInterstitialVideoLoadedEvent(string adUnitId)
        {
            // Only the unit whose key matches marks itself loaded and clears the flag.
            if (adUnitId == _key)
            {
                OnLoaded();
                MintegralAdParam.inst.isLoadAd = false;
            }
        }
        private void onInterstitialVideoFailedEvent(string errorMsg)
        {
            if (!isLoading)
            {
                return;
            }
            // The error text joins reachability, the SDK message, API key, app id and unit key
            // with colons.
            OnError("netstate:" + Application.internetReachability.ToString() + ":" + errorMsg+ ":"+ MintegralAdParam.inst.apiKey + ":" + MintegralAdParam.inst.appId + ":" + _key);
            MintegralAdParam.inst.isLoadAd = false;
        }
        private void onInterstitialVideoShownEvent(string adUnitId)
        {
		}
        private void onInterstitialVideoShownFailedEvent(string errorMsg)
        {
            // This handler has no key filter, so every subscribed unit reports a failed show.
            OnError("netstate:" + Application.internetReachability.ToString() + ":"+ errorMsg+ ":"+ MintegralAdParam.inst.apiKey + ":" + MintegralAdParam.inst.appId + ":" + _key);
        }
        private void onInterstitialVideoClickedEvent(string adUnitId)
        {
        }
        private void onInterstitialVideoDismissedEvent(string errorMsg)
        {
            // This handler has no key filter either, so every subscribed unit calls OnClose when
            // any interstitial is dismissed.
            OnClose();
        }
    }
}
