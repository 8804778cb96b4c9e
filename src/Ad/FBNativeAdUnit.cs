using AudienceNetwork;

namespace Ad
{
	/// <summary>
	/// Hands a loaded Audience Network native ad to FBNativeAd, which lays it out in the game's own
	/// UI. Dispose releases the ad once.
	/// </summary>
	internal class FBNativeAdWrapper : INativeWrapper
	{
		private NativeAd _nativeAd;

		public FBNativeAdWrapper(NativeAd ad)
		{
			_nativeAd = ad;
		}

		public void Dispose()
		{
			if (_nativeAd != null)
			{
				_nativeAd.Dispose();
			}
			_nativeAd = null;
		}

		public void Show(int x, int y, int w, int h, NATIVE_STYLE style)
		{
		}

		public T Cvt2Native<T>() where T : class
		{
			return _nativeAd as T;
		}

		public void Show()
		{
		}

		public bool UseCustomUI()
		{
			return true;
		}
	}

	/// <summary>
	/// Audience Network native unit: a new ad on every load, handed out once through PopAsWrapper.
	/// </summary>
	internal class FBNativeAdUnit : ADUnitBase, INativeUnit
	{
		private NativeAd _nativeAd;

		public FBNativeAdUnit()
		{
		}

		public static FBNativeAdUnit GenUnit(AdUnitRawData info)
		{
			FBNativeAdUnit unit = new FBNativeAdUnit();
			unit.InitUnit(info);
			return unit;
		}

		internal override void Dispose()
		{
			if (_nativeAd != null)
			{
				_nativeAd.Dispose();
			}
			base.Dispose();
		}

		internal override void LoadAd()
		{
			base.LoadAd();
			if (_nativeAd != null)
			{
				_nativeAd.Dispose();
			}
			_nativeAd = new NativeAd(_key);
			_nativeAd.NativeAdDidLoad = OnLoaded;
			_nativeAd.NativeAdDidFailWithError = OnError;
			_nativeAd.LoadAd();
		}

		/// <summary>
		/// Gives the loaded ad to the caller, or null when none is loaded; the unit then loads
		/// another.
		/// </summary>
		public INativeWrapper PopAsWrapper()
		{
			if (!isAvaiable)
			{
				return null;
			}
			NativeAd ad = _nativeAd;
			_nativeAd = null;
			Show();
			OnImpression();
			OnClose();
			return new FBNativeAdWrapper(ad);
		}
	}
}
