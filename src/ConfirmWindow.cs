/*
 * Modal notice with one button that shows the given text. Pressing the button runs the optional
 * callback and then closes the window. The theme listener added in OnInit is removed in Dispose.
 */
using FairyGUI;
using UI.Common;
using UnityEngine;

//通知窗口
public class ConfirmWindow : WindowExtend
{
    private UIConfirmWindow _confirmWindow;

    private string _ubbContent; //显示的文本内容
    private System.Action _confirmCallback;

    /// <summary>
    /// Private, so callers must supply the text and the callback through the public constructor.
    /// </summary>
    private ConfirmWindow() : base()
    {
        this.modal = true;
    }

    //构造方法
    public ConfirmWindow(string ubbContent, System.Action confirmCallback) : this()
    {
        this._ubbContent = ubbContent;
        this._confirmCallback = confirmCallback;
    }

    //初始化
    protected override void OnInit()
    {
        base.OnInit();
        _confirmWindow = this.contentPane as UIConfirmWindow;
                
        RefreshGameTheme();

        _confirmWindow.txtContent.text = _ubbContent;

        InitControl();
    }

    public override void Dispose()
    {
        DisposeControl();
        base.Dispose();
    }

    private void InitControl()
    {
        // The confirm button reuses the close handler, so confirming and closing run the same
        // code.
        _confirmWindow.btnConfirm.onClick.Add(OnCloseBtnClick);
        CharModel.inst.AddListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void DisposeControl()
    {
        CharModel.inst.RemoveListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void RefreshGameTheme()
    {
        _confirmWindow.ctrlTheme.SetSelectedPage(CharModel.inst.gameTheme.ToString());
    }

    //关闭按钮按下
    protected override void OnCloseBtnClick(EventContext context)
    {
        // The callback may be null; when set, it runs before Close.
        if (_confirmCallback != null)
            _confirmCallback();
        Close();
    }

    private void OnGameThemeChange(object obj)
    {
        RefreshGameTheme();
    }
}
