/*
 * Offers a fixed coin reward for watching a rewarded video. Init shows "+25", sets the theme and
 * logs a UI event. The play button shows the video, and its close callback opens the coin-achieve
 * window with the amount only when the reward flag is true, then closes this window either way.
 * The theme listener added in InitControl is removed in Dispose.
 */
using FairyGUI;
using UI.Common;
using UnityEngine;

public class AdEarnCoinWindow : WindowExtend
{
    private UIAdEarnCoinFrame _frmAchieve;
    private int _cntAchieve;

    public AdEarnCoinWindow() : base()
    {
        this.modal = true;
        // Fixed amount that is shown in the label and passed to the coin-achieve window; nothing
        // changes it after construction.
        this._cntAchieve = 25;
    }

    protected override void OnInit()
    {
        base.OnInit();

        _frmAchieve = this.contentPane as UIAdEarnCoinFrame;

        InitControl();

        _frmAchieve.txtContent.text = "+" + _cntAchieve.ToString();
        RefreshGameTheme();

        GameAnalytics.inst.CollectUIEvent("video_after_shop");
    }

    public override void Dispose()
    {
        DisposeControl();
        base.Dispose();
    }

    private void InitControl()
    {
        _frmAchieve.btnPlay.onClick.Add(OnPlayClick);
        CharModel.inst.AddListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void DisposeControl()
    {
        CharModel.inst.RemoveListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void RefreshGameTheme()
    {
        string theme = CharModel.inst.gameTheme.ToString();
        _frmAchieve.ctrlTheme.SetSelectedPage(theme);
        _frmAchieve.btnPlay.ctrlTheme.SetSelectedPage(theme);
    }

    private void OnPlayClick()
    {
        AdLabor.ShowVideoAd("scn_video_shop_close", OnVideoClose);
    }

    private void OnVideoClose(bool rwd)
    {
        Debug.Log("AdEarnCoinWindow.OnVideoClose with param " + rwd);

        if (rwd)
        {
            WindowManager.Open(WindowId.COIN_ACHIEVE, null, _cntAchieve, ObtainType.OT_SHOP_QUIT_VIDEO);
        }

        Close();
    }

    private void OnGameThemeChange(object obj)
    {
        RefreshGameTheme();
    }

}
