/*
 * Lets several rewarded-video units share the one RewardBasedVideoAd.Instance, using static fields
 * to record which key currently holds it. LoadAd claims the instance by setting curVideoKey and
 * isOccupied. Any other key is refused with an error until the holder's load fails, its video
 * closes or the holder is disposed. Because every unit subscribes to the same instance, each
 * handler ignores events unless its key equals curVideoKey. Availability changes are pushed
 * through calleeVideoStateChange, which GenUnit takes from ADUtil.
 */
using System;
using GoogleMobileAds.Api;

namespace Ad
{
	internal class GgoRewardBasedVideoAd : ADUnitBase
	{
		/// <summary>
		/// Receives availability changes; it is set to null in Dispose, and every call site checks
		/// for null.
		/// </summary>
		internal ADExternalHandleDef.calleeBool2Void calleeVideoStateChange;
		/// <summary>
		/// Static because the SDK instance is shared; each unit's InitVideo assigns it again and
		/// adds its own handlers.
		/// </summary>
		private static RewardBasedVideoAd rewardBasedVideo = null;
		/// <summary>
		/// Key of the last unit that loaded. It stays set after release, and only isOccupied marks
		/// an active claim.
		/// </summary>
		private static string curVideoKey;
		private static bool isOccupied = false;

		public GgoRewardBasedVideoAd()
		{
		}

		public static GgoRewardBasedVideoAd GenUnit(AdUnitRawData info)
		{
            GgoRewardBasedVideoAd unit = new GgoRewardBasedVideoAd();
			unit.Init(info);
            unit.calleeVideoStateChange = ADUtil.calleeVideoStateChange;
			return unit;
		}

        internal override void Dispose()
        {
			calleeVideoStateChange = null;
			// Removes this unit's handlers so the shared instance no longer calls into a disposed
			// unit.
			rewardBasedVideo.OnAdLoaded -= this.HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening -= this.HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted -= this.HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication -= this.HandleRewardBasedVideoLeftApplication;
			// The shared instance stays for the other units; one held by this unit is let go, as
			// its load failure or close no longer reaches this unit.
			if(curVideoKey == _key)
			{
				isOccupied = false;
			}
            base.Dispose();
        }

		internal override void LoadAd()
		{
			if(rewardBasedVideo == null)
			{
				return;
			}
			// Example: unit "a" loads, so curVideoKey is "a" and isOccupied is true. Unit "b" then
			// gets OnError and returns, while "a" may load again because its key matches.
			if(isOccupied && _key != curVideoKey)
			{
				OnError("admob instance occupied by another key");
				return;
			}
			base.LoadAd();
			curVideoKey = _key;
			isOccupied = true;
			rewardBasedVideo.LoadAd(GgoAdBroker.CreateAdRequest(), _key);
			if(calleeVideoStateChange != null)
			{
				calleeVideoStateChange(isAvaiable);
			}
		}

		protected override void Show()
		{
			base.Show();
			rewardBasedVideo.Show();
            OnImpression();
			if(calleeVideoStateChange != null)
			{
				calleeVideoStateChange(isAvaiable);
			}
		}

		protected override bool IsUnitAvaiable()
		{
			// Once another key has loaded, an earlier holder reports unavailable even if the base
			// class still counts it as loaded.
			return curVideoKey == _key && base.IsUnitAvaiable();
		}

		internal override bool occupied
		{
			get
			{
				// True only when another key holds an active claim; a unit's own claim never
				// blocks it.
				return curVideoKey != _key&& isOccupied;
			}
		}

		private void Init(AdUnitRawData info)
		{
			InitUnit(info);
			InitVideo();
		}

		private void InitVideo()
		{
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
		}

		private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
		{
            // Events for the shared instance reach every unit, so only the current holder acts.
            if(_key != curVideoKey)
            {
                return;
            }
			UnityEngine.Debug.Log("HandleRewardBasedVideoLoaded event received");
			OnLoaded();
			if(calleeVideoStateChange != null)
			{
				calleeVideoStateChange(true);
			}
		}

		private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
            if(_key != curVideoKey)
            {
                return;
            }
            // A failed load releases the claim so other keys can load.
            isOccupied = false;
			UnityEngine.Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
			OnError(args.Message);
			if(calleeVideoStateChange != null)
			{
				calleeVideoStateChange(false);
			}
		}

		private void HandleRewardBasedVideoOpened(object sender, EventArgs args)
		{
			UnityEngine.Debug.Log("HandleRewardBasedVideoOpened event received");
		}

		private void HandleRewardBasedVideoStarted(object sender, EventArgs args)
		{
		}

		private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
		{
            if(_key != curVideoKey)
            {
                return;
            }
			UnityEngine.Debug.Log("HandleRewardBasedVideoClosed event received");
            // Closing the video releases the claim, just as a failed load does.
            isOccupied = false;
            OnClose();
			if(calleeVideoStateChange != null)
			{
				calleeVideoStateChange(false);
			}
		}

		private void HandleRewardBasedVideoRewarded(object sender, Reward args)
		{
            if(_key != curVideoKey)
            {
                return;
            }
			UnityEngine.Debug.Log("HandleRewardBasedVideoRewarded event received for " + args.Amount.ToString() + " " + args.Type);
			// The reward is passed on only by the holder; its amount and type are only logged.
			OnVideoReward();
		}

		private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
		{
			UnityEngine.Debug.Log("HandleRewardBasedVideoLeftApplication event received");
		}
	}
}
