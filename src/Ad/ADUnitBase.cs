using System;
using FairyGUI;
using UnityEngine;

namespace Ad
{
	/// <summary>
	/// One ad unit: its load state and the calls that each SDK's unit class reports to. A unit loads
	/// again after it closes, and after an error once the config's reload wait has passed.
	/// </summary>
	internal abstract class ADUnitBase
	{
		protected string _key;
		protected string _strCh;
		protected string _code;

		private AdUnitRawData _info;
		private bool _loading;
		private bool _loaded;
		private bool _rewarded;
		private bool _disposed;
		private bool _rawDisposed;
		private Action<bool> _onClose;

		internal static float reloadSeconds;

		internal AdUnitRawData info
		{
			get { return _info; }
		}

		internal bool isLoading
		{
			get { return _loading; }
		}

		internal bool isRawDisposed
		{
			get { return _rawDisposed; }
		}

		protected void InitUnit(AdUnitRawData info)
		{
			_info = info;
			_key = info.key;
			_strCh = info.adChannel.ToString();
			_code = info.code;
		}

		internal virtual void LoadAd()
		{
			_loading = true;
			_loaded = false;
		}

		protected virtual void Show()
		{
			_loaded = false;
		}

		/// <summary>
		/// Shows the unit; onClose hears whether it closed with a reward.
		/// </summary>
		internal void ShowUnit(Action<bool> onClose)
		{
			_onClose = onClose;
			_rewarded = false;
			Show();
		}

		internal bool isAvaiable
		{
			get { return IsUnitAvaiable(); }
		}

		protected virtual bool IsUnitAvaiable()
		{
			return _loaded && !_disposed && !_rawDisposed;
		}

		/// <summary>
		/// True while another unit holds what this one needs to load.
		/// </summary>
		internal virtual bool occupied
		{
			get { return false; }
		}

		protected void OnLoaded()
		{
			_loading = false;
			_loaded = true;
		}

		protected void OnError(string msg)
		{
			_loading = false;
			_loaded = false;
			Debug.Log("ad unit " + _strCh + ":" + _code + " error: " + msg);
			Timers.inst.Add(reloadSeconds, 1, Reload);
		}

		protected void OnImpression()
		{
			if (ADUtil.calleeADDataCollect != null)
			{
				ADUtil.calleeADDataCollect("ad_impression", _strCh, _code, string.Empty, 0, 0, 1, 0, string.Empty, string.Empty);
			}
		}

		protected void OnVideoReward()
		{
			_rewarded = true;
		}

		protected void OnClose()
		{
			Action<bool> onClose = _onClose;
			_onClose = null;
			if (onClose != null)
			{
				onClose(_rewarded);
			}
			_rewarded = false;
			Reload(null);
		}

		private void Reload(object param)
		{
			if (!_disposed && !_rawDisposed && !_loading && !_loaded)
			{
				LoadAd();
			}
		}

		internal virtual void Dispose()
		{
			_disposed = true;
			_loaded = false;
			Timers.inst.Remove(Reload);
		}

		/// <summary>
		/// Drops the SDK's ad object; the unit stays, unavailable, until RebuildRawUnit.
		/// </summary>
		internal virtual void DisposeRawUnit()
		{
			_rawDisposed = true;
			_loaded = false;
		}

		internal virtual void RebuildRawUnit()
		{
			_rawDisposed = false;
		}

		internal virtual void HideByChartBoost()
		{
		}

		internal virtual void AdjustPostionByChartBoost()
		{
		}
	}
}
