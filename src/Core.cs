using Ad;
using FairyGUI;
using LitJson;
using ThirdInnerSdk;
using UnityEngine;

/// <summary>
/// The program's start, kept across scenes: UI packages and bindings, texts, store, Firebase and
/// ads. The lobby scene's InitLobby takes over from here.
/// </summary>
public class Core : MonoBehaviour
{
    public static Core Inst { get; private set; }

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);

        LangueModel.inst.Init();

        UIPackage.AddPackage("UI/" + UIPackageName.COMMON);
        UIPackage.AddPackage("UI/" + UIPackageName.MISSION);
        UIPackage.AddPackage("UI/" + UIPackageName.LOBBY);
        UI.Common.CommonBinder.BindAll();
        UI.Mission.MissionBinder.BindAll();
        UI.Lobby.LobbyBinder.BindAll();

        IAPCenter.inst.Init();
        FirebaseSDK.inst.Init();

        InitAd();
    }

    private void InitAd()
    {
        // The callees are set before the units are built, since units read them when they are made.
        ADUtil.calleeVideoStateChange = GameManager.inst.OnVideoStateChange;
        ADUtil.calleeNativeInterstitialTrap = () => AdTrap.inst.CountTraped(AD_TRAP_TYPE.NATIVE_INTERSTITIAL);
        ADUtil.calleeNativeInterstitialCatchOnce = () => AdTrap.inst.ResetCount(AD_TRAP_TYPE.NATIVE_INTERSTITIAL);
        ADUtil.calleeADDataCollect = GameAnalytics.inst.SendAdDataEvent;
        StageCamera.CheckMainCamera();
        ADUtil.validCamera4NativeAd = StageCamera.main;

        AssetManager.LoadTextAsset("bundle/adCfg", (TextAsset textAsset) =>
        {
            AdCfg cfg = JsonMapper.ToObject<AdCfg>(textAsset.text);
            AdTrap.inst.Init(cfg);
            ADTrader.inst.Init(cfg);
        });
    }
}
