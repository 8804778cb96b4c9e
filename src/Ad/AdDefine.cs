using System.Collections.Generic;

namespace Ad
{
	public enum AD_TYPE
	{
		BANNER,
		INTERSTITIAL,
		NATIVE,
		VIDEO,
		NATIVE_INTERSTITIAL
	}

	public enum AD_CHANNEL
	{
		ADMOB,
		MINTEGRAL,
		FACEBOOK
	}

	public enum NATIVE_STYLE
	{
		SMALL,
		LARGE
	}

	/// <summary>
	/// One ad unit of the config: its type, channel, SDK key, report code and the scenes it serves.
	/// </summary>
	public class AdUnitRawData
	{
		public AD_TYPE adType;
		public AD_CHANNEL adChannel;
		public string key;
		public string code;
		public List<string> scenes;
	}

	/// <summary>
	/// The ad config from bundle/adCfg.
	/// </summary>
	public class AdCfg
	{
		public List<AdUnitRawData> units;
		public string mintegralApp;	// "apiKey-appId", "0" when unused
		public string admobApp;
		public Dictionary<string, int> trapThreshold;	// AD_TRAP_TYPE name -> counts before the trap
		public float reloadSeconds;	// wait before a failed unit loads again
		public Dictionary<string, List<string>> gameScenes;	// GameName name -> scenes loaded when it starts
	}

	public interface INativeWrapper
	{
		void Dispose();
		void Show(int x, int y, int w, int h, NATIVE_STYLE style);
		T Cvt2Native<T>() where T : class;
		void Show();
		bool UseCustomUI();
	}

	public interface INativeUnit
	{
		INativeWrapper PopAsWrapper();
	}

	public class ADExternalHandleDef
	{
		public delegate void calleeBool2Void(bool value);
		public delegate bool calleeVoid2Bool();
		public delegate void calleeVoid2Void();
		public delegate void calleeADDataCollect(string eventName, string channel, string code, string scene, int errorCode, int loadSeconds, long showCount, long clickCount, string message, string extra);
	}

	/// <summary>
	/// What the ad units call outside the ad code; Core sets them before the units are built.
	/// </summary>
	public static class ADUtil
	{
		public static ADExternalHandleDef.calleeBool2Void calleeVideoStateChange;
		public static ADExternalHandleDef.calleeVoid2Bool calleeNativeInterstitialTrap;
		public static ADExternalHandleDef.calleeVoid2Void calleeNativeInterstitialCatchOnce;
		public static ADExternalHandleDef.calleeADDataCollect calleeADDataCollect;
		public static UnityEngine.Camera validCamera4NativeAd;
	}
}
