using System;
using System.Collections.Generic;
using Ad;

/// <summary>
/// Builds the ad units of the config through each channel's broker and serves them by scene: a
/// scene's units load together and the first available one shows.
/// </summary>
public class ADTrader
{
    private static readonly ADTrader _inst = new ADTrader();

    private readonly List<ADUnitBase> _lstUnit = new List<ADUnitBase>();
    private readonly Dictionary<string, List<ADUnitBase>> _dicSceneUnit = new Dictionary<string, List<ADUnitBase>>();
    private AdCfg _cfg;

    public static ADTrader inst
    {
        get { return _inst; }
    }

    private ADTrader()
    {
        Message.AddListener(MsgType.NO_AD_UPDATE, OnNoAdUpdate);
    }

    /// <summary>
    /// The ad scenes of a game start: the game's own list in the config, else the DEF list.
    /// </summary>
    public List<string> GetGameScenes(GameName gameName)
    {
        List<string> scenes;
        return _cfg.gameScenes.TryGetValue(gameName.ToString(), out scenes) ? scenes : _cfg.gameScenes[GameName.DEF.ToString()];
    }

    /// <summary>
    /// Builds the units once; a later call keeps the units already built.
    /// </summary>
    public void Init(AdCfg cfg)
    {
        if (_cfg != null)
        {
            return;
        }
        _cfg = cfg;
        ADUnitBase.reloadSeconds = cfg.reloadSeconds;
        GgoAdBroker.InitMob(cfg);
        MintegralAdBroker.InitMob(cfg);
        foreach (AdUnitRawData info in cfg.units)
        {
            ADUnitBase unit = GenUnit(info);
            if (unit == null)
            {
                continue;
            }
            _lstUnit.Add(unit);
            foreach (string scene in info.scenes)
            {
                List<ADUnitBase> lstSceneUnit;
                if (!_dicSceneUnit.TryGetValue(scene, out lstSceneUnit))
                {
                    lstSceneUnit = new List<ADUnitBase>();
                    _dicSceneUnit.Add(scene, lstSceneUnit);
                }
                lstSceneUnit.Add(unit);
            }
        }
        // No-ads may have been bought before the units were built.
        OnNoAdUpdate(null);
    }

    private static ADUnitBase GenUnit(AdUnitRawData info)
    {
        switch (info.adChannel)
        {
            case AD_CHANNEL.ADMOB:
                return GgoAdBroker.GenUnit(info);
            case AD_CHANNEL.MINTEGRAL:
                return MintegralAdBroker.GenUnit(info);
            case AD_CHANNEL.FACEBOOK:
                return info.adType == AD_TYPE.NATIVE ? FBNativeAdUnit.GenUnit(info) : null;
        }
        return null;
    }

    private List<ADUnitBase> GetSceneUnits(string scene)
    {
        List<ADUnitBase> lstSceneUnit;
        return _dicSceneUnit.TryGetValue(scene, out lstSceneUnit) ? lstSceneUnit : new List<ADUnitBase>();
    }

    /// <summary>
    /// Loads the scene's units that are neither available, loading, held up by another unit, nor
    /// without their SDK ad.
    /// </summary>
    public void Load(string scene)
    {
        foreach (ADUnitBase unit in GetSceneUnits(scene))
        {
            if (!unit.isAvaiable && !unit.isLoading && !unit.occupied && !unit.isRawDisposed)
            {
                unit.LoadAd();
            }
        }
    }

    public bool IsAvaiable(string scene)
    {
        return GetSceneUnits(scene).Exists((ADUnitBase unit) => unit.isAvaiable);
    }

    /// <summary>
    /// Shows the scene's first available unit; onClose hears whether it rewarded. False when none
    /// is available.
    /// </summary>
    public bool Show(string scene, Action<bool> onClose)
    {
        ADUnitBase unit = GetSceneUnits(scene).Find((ADUnitBase item) => item.isAvaiable);
        if (unit == null)
        {
            return false;
        }
        unit.ShowUnit(onClose);
        return true;
    }

    /// <summary>
    /// Takes the loaded native ad of the scene's first available native unit, or null.
    /// </summary>
    public INativeWrapper PopNative(string scene)
    {
        foreach (ADUnitBase unit in GetSceneUnits(scene))
        {
            INativeUnit nativeUnit = unit as INativeUnit;
            if (nativeUnit != null && unit.isAvaiable)
            {
                return nativeUnit.PopAsWrapper();
            }
        }
        return null;
    }

    private void OnNoAdUpdate(object obj)
    {
        if (!IAPCenter.inst.isNoAd)
        {
            return;
        }
        foreach (ADUnitBase unit in _lstUnit)
        {
            if (unit.info.adType == AD_TYPE.BANNER)
            {
                unit.DisposeRawUnit();
            }
        }
    }
}
