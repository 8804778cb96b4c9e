using System.Collections.Generic;

namespace Ad
{
	public enum AD_TRAP_TYPE
	{
		FIRST_PASS_FINISH,
		NATIVE_INTERSTITIAL
	}

	/// <summary>
	/// Counts events per trap; a trap is reached once its count gets to the threshold in the ad
	/// config, and stays reached until it is reset.
	/// </summary>
	public class AdTrap
	{
		private static readonly AdTrap _inst = new AdTrap();

		private readonly Dictionary<AD_TRAP_TYPE, int> _dicCount = new Dictionary<AD_TRAP_TYPE, int>();
		private Dictionary<string, int> _dicThreshold = new Dictionary<string, int>();

		public static AdTrap inst
		{
			get { return _inst; }
		}

		internal void Init(AdCfg cfg)
		{
			_dicThreshold = cfg.trapThreshold;
		}

		/// <summary>
		/// Counts one and says whether the threshold is reached.
		/// </summary>
		public bool CountTraped(AD_TRAP_TYPE type)
		{
			int count;
			_dicCount.TryGetValue(type, out count);
			_dicCount[type] = ++count;
			int threshold;
			return _dicThreshold.TryGetValue(type.ToString(), out threshold) && count >= threshold;
		}

		public void ResetCount(AD_TRAP_TYPE type)
		{
			_dicCount[type] = 0;
		}
	}
}
