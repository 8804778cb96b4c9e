/*
 * Mintegral rewarded video unit that reports SDK events into the ADUnitBase load and close state.
 * Init subscribes to MintegralManager's static events and loads the SDK plugin for its key.
 * Dispose unsubscribes them.
 */
using UnityEngine;

namespace Ad
{
	/// <summary>
	/// Mintegral rewarded video. Handlers attach to static MintegralManager events, so each unit
	/// reacts only to events of its own key; errors carry no key and reach every unit.
	/// </summary>
	internal class MintegralRewardVideoAd : ADUnitBase
	{
		public MintegralRewardVideoAd()
		{
		}

		public static MintegralRewardVideoAd GenUnit(AdUnitRawData info)
		{
			MintegralRewardVideoAd unit = new MintegralRewardVideoAd();
			// Init subscribes to the static events, which hold this unit until Dispose removes the
			// handlers.
			unit.Init(info);
			return unit;
		}

		internal override void Dispose()
		{
			// Without these removals a disposed unit would keep hearing events through the static
			// handlers.
			MintegralManager.onRewardedVideoLoadedEvent -= onRewardedVideoLoadedEvent;
			MintegralManager.onRewardedVideoFailedEvent -= onRewardedVideoFailedEvent;
			MintegralManager.onRewardedVideoShownFailedEvent -= onRewardedVideoShownFailedEvent;
			MintegralManager.onRewardedVideoClosedEvent -= onRewardedVideoClosedEvent;
			base.Dispose();
		}

		internal override void LoadAd()
		{
			base.LoadAd();
			Mintegral.requestRewardedVideoAd(_key);
		}

		protected override void Show()
		{
			// Clearing the loaded flag first keeps the unit unavailable while the video plays.
			base.Show();
			Mintegral.showRewardedVideoAd(_key);
			OnImpression();
		}

		private void Init(AdUnitRawData info)
		{
			InitUnit(info);
			MintegralManager.onRewardedVideoLoadedEvent += onRewardedVideoLoadedEvent;
			MintegralManager.onRewardedVideoFailedEvent += onRewardedVideoFailedEvent;
			MintegralManager.onRewardedVideoShownFailedEvent += onRewardedVideoShownFailedEvent;
			MintegralManager.onRewardedVideoClosedEvent += onRewardedVideoClosedEvent;
			Mintegral.loadRewardedVideoPluginsForAdUnits(new string[] { _key });
		}

		private void onRewardedVideoLoadedEvent(string adUnitId)
		{
			if (adUnitId == _key)
			{
				OnLoaded();
			}
		}

		private void onRewardedVideoFailedEvent(string errorMsg)
		{
			// The failure carries no key, so every unit that is loading takes it as its own error
			// and schedules a reload.
			if (isLoading)
			{
				OnError("netstate:" + Application.internetReachability.ToString() + ":" + errorMsg + ":" + _key);
			}
		}

		private void onRewardedVideoShownFailedEvent(string errorMsg)
		{
			// Not gated by isLoading, so every subscribed unit logs this error and schedules a
			// reload.
			OnError("netstate:" + Application.internetReachability.ToString() + ":" + errorMsg + ":" + _key);
		}

		private void onRewardedVideoClosedEvent(MintegralManager.MTGRewardData rewardData)
		{
			if (rewardData.adUnitId != _key)
			{
				return;
			}
			// The reward is set before OnClose so the close callback hears true.
			if (rewardData.converted)
			{
				OnVideoReward();
			}
			OnClose();
		}
	}
}
