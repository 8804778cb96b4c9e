using System;

/// <summary>
/// The game's ad requests: interstitials (none once no-ads is bought), rewarded videos and the ad
/// loads of a game start.
/// </summary>
public static class AdLabor
{
    /// <summary>
    /// Shows the scene's interstitial; withBreak shows it through the ad break window.
    /// </summary>
    public static void ShowInterAd(string scene, bool withBreak)
    {
        if (IAPCenter.inst.isNoAd)
        {
            return;
        }
        if (!ADTrader.inst.IsAvaiable(scene))
        {
            ADTrader.inst.Load(scene);
            return;
        }
        if (withBreak)
        {
            WindowManager.Open(WindowId.AD_BREAK, null, scene);
        }
        else
        {
            ADTrader.inst.Show(scene, null);
        }
    }

    /// <summary>
    /// Shows the scene's rewarded video; rewarded hears true after a reward, false after a plain
    /// close or when no video is loaded.
    /// </summary>
    public static void ShowVideoAd(string scene, Action<bool> rewarded)
    {
        bool shown = ADTrader.inst.Show(scene, (bool rwd) =>
        {
            if (rwd)
            {
                MissionManager.inst.AddCheckCount(MissionCheckType.WATCH_VIDEO_AD, 1);
            }
            rewarded(rwd);
        });
        if (!shown)
        {
            ADTrader.inst.Load(scene);
            rewarded(false);
        }
    }

    /// <summary>
    /// Loads the ads a game may show once it starts.
    /// </summary>
    public static void GameStartCheck(GameName gameName)
    {
        foreach (string scene in ADTrader.inst.GetGameScenes(gameName))
        {
            ADTrader.inst.Load(scene);
        }
    }
}
