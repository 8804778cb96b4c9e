/*
 * Shows a full-screen modal pause, waits one second, shows an interstitial ad for the given scene,
 * and then closes itself two seconds later on a second one-shot timer.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;

public class AdBreakWindow : WindowExtend
{
    string _sceneName;

    public AdBreakWindow(string sceneName)
    {
        _sceneName = sceneName;
        this.modal = true;
        this.fitType = FairyGUI.FitScreen.FullScreen;
    }

    public override void Dispose()
    {
        // Removing both callbacks stops a pending OnShowAd or DelayClose from running after
        // disposal, whichever stage the window had reached.
        Timers.inst.Remove(DelayClose);
        Timers.inst.Remove(OnShowAd);
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        Timers.inst.Add(1f, 1, OnShowAd);
    }

    private void OnShowAd(object param)
    {
        AdLabor.ShowInterAd(_sceneName, false);
        Timers.inst.Add(2f, 1, DelayClose);
    }

    private void DelayClose(object param)
    {
        Close();
    }
}
