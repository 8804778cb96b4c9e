/*
 * Modal window that shows "+count" coins with a receive button. The payout happens in Dispose: it
 * credits the gold, sends an obtain event unless the type is NONE, and opens the COIN_MOVE window.
 * The receive button closes the window first and then runs the optional callback.
 */
using FairyGUI;
using UI.Common;
using UnityEngine;

public class CoinAchieveWindow : WindowExtend
{
    private UICoinAchieveFrame _frmAchieve;
    private int _cntAchieve;
    private ObtainType _type;
    private System.Action _closeCallback;

    public CoinAchieveWindow(int count, ObtainType type) : base()
    {
        this.modal = true;
        this._cntAchieve = count;
        this._type = type;
    }
        
    public CoinAchieveWindow(int count, ObtainType type, System.Action closeCallback) : this(count, type)
    {
        this._closeCallback = closeCallback;
    }

    public override void Dispose()
    {
        DisposeControl();
        base.Dispose();

        // Crediting here, after base.Dispose, ties the payout to the window's teardown rather than
        // to the button press.
        CharModel.inst.AddGold(_cntAchieve);

        if (_type != ObtainType.NONE)
            GameAnalytics.inst.SendObtainGoldEvent(_type, _cntAchieve, 1);

        WindowManager.Open(WindowId.COIN_MOVE);
    }

    protected override void OnInit()
    {
        base.OnInit();

        _frmAchieve = this.contentPane as UICoinAchieveFrame;

        _frmAchieve.txtContent.text = "+" + _cntAchieve.ToString();
        RefreshGameTheme();

        InitControl();
    }

    private void InitControl()
    {
        _frmAchieve.btnReceive.onClick.Add(OnCloseBtnClick);
        CharModel.inst.AddListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void DisposeControl()
    {
        CharModel.inst.RemoveListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void RefreshGameTheme()
    {
        _frmAchieve.ctrlTheme.SetSelectedPage(CharModel.inst.gameTheme.ToString());
    }

    protected override void OnCloseBtnClick(EventContext context)
    {
        Close();
        
        // Null when the two-argument constructor was used.
        if (_closeCallback != null)
        {
            _closeCallback();
        }
    }

    private void OnGameThemeChange(object obj)
    {
        RefreshGameTheme();
    }
}
