/*
 * Sets up the Mintegral SDK from configuration and picks the unit class for each ad type. GenUnit
 * makes units only for interstitial and video; every other type gives null. InitMob starts the SDK
 * only when mintegralApp is non-empty, is not "0", splits into exactly two parts, and the config
 * lists at least one Mintegral unit. It stores both parts in MintegralAdParam.inst, where the
 * Mintegral units read them.
 */
using System;
using UnityEngine;

namespace Ad
{
	public class MintegralAdBroker
	{
		public MintegralAdBroker()
		{
		}

		internal static ADUnitBase GenUnit(AdUnitRawData info)
		{
			switch(info.adType)
            {
                case AD_TYPE.BANNER:
                    return null;
                case AD_TYPE.INTERSTITIAL:
                    return MintegralInterstitialAd.GenUnit(info);
                case AD_TYPE.NATIVE:
					return null;
                case AD_TYPE.VIDEO:
					return MintegralRewardVideoAd.GenUnit(info);
                case AD_TYPE.NATIVE_INTERSTITIAL:
                    return null;
            }
            return null;
		}

		private static bool HasMintegralAdUnit(AdCfg cfg)
		{
			for (int i = 0; i < cfg.units.Count; i++)
			{
				AdUnitRawData info = cfg.units[i];
				if(info.adChannel == AD_CHANNEL.MINTEGRAL)
				{
					return true;
				}
			}
			return false;
		}

		static internal void InitMob(AdCfg cfg)
		{
			if(string.IsNullOrEmpty(cfg.mintegralApp) )
			{
				return;
			}

			if("0" == cfg.mintegralApp )
			{
				return;
			}

			if(!HasMintegralAdUnit(cfg))
			{
				return;
			}
            // Part 0 is the API key and part 1 the app id. For example, "k-a" gives two parts,
            // while "k-a-b" gives three, so initialisation is skipped.
            string[] strIds = cfg.mintegralApp.Split(new char[] { '-' });
            if(strIds.Length != 2)
            {
                return;
            }
            // Clears the shared pending-request flag before any unit can load.
            MintegralAdParam.inst.isLoadAd = false;
            MintegralAdParam.inst.appId = strIds[1];
            MintegralAdParam.inst.apiKey = strIds[0];
            Mintegral.initMTGSDK( strIds[1], strIds[0]);
        }
	}

	public class MintegralAdParam
	{
        /// <summary>
        /// Created once by the static constructor, so inst always returns this same object.
        /// </summary>
        static readonly MintegralAdParam _inst;
        public bool isLoadAd;
		public string appId;
		public string apiKey;
        static MintegralAdParam()
        {
            _inst = new MintegralAdParam();
        }

		public MintegralAdParam()
		{
		}
        public static MintegralAdParam inst
        {
            get
            {
                return _inst;
            }
        }
	}
}
