/*
 * Modal yes/no dialog that shows the given text. Each button fires its public EventListener,
 * onConfirm or onCancel, and then closes the window, so handlers must be attached before the user
 * clicks. The theme listener added in OnInit is removed in Dispose.
 */
using FairyGUI;
using UI.Common;

//询问窗口
public class AskWindow : WindowExtend
{

    #region fields
    /// <summary>
    /// Assigned to the content label in InitView; it stays null when only the protected constructor
    /// runs.
    /// </summary>
    private string _ubbContent = null; //显示的文本内容
    private UIAskWindow _uiPanel;
    #endregion

    #region Propeties
    /// <summary>
    /// 确认回调
    /// </summary>
    public EventListener onConfirm;

    /// <summary>
    /// 取消回调
    /// </summary>
    public EventListener onCancel;
    #endregion

    #region life cycle

    /// <summary>
    /// Both listener fields are created here, so Call always has an object to run on, even when
    /// nothing was attached.
    /// </summary>
    protected AskWindow() : base()
    {
        this.modal = true;

        this.onConfirm = new EventListener(this, "onConfirm");
        this.onCancel = new EventListener(this, "onCancel");
    }

    public AskWindow(string ubbContent) : this()
    {
        this._ubbContent = ubbContent;
    }

    protected override void OnInit()
    {
        base.OnInit();

        _uiPanel = this.contentPane as UIAskWindow;
        InitView();

        InitControl();
    }

    public override void Dispose()
    {
        DisposeControl();
        base.Dispose();
    }
    #endregion

    #region View
    private void InitView()
    {
        _uiPanel.txtContent.text = _ubbContent;
        RefreshGameTheme();
        _uiPanel.btnCancel.onClick.Add(OnCloseBtnClick);
        _uiPanel.btnConfirm.onClick.Add(OnConfirmClick);
    }
    #endregion

    #region control
    private void InitControl()
    {
        CharModel.inst.AddListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void DisposeControl()
    {
        CharModel.inst.RemoveListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }
    #endregion

    #region Event Handler
    //取消按钮按下
    protected override void OnCloseBtnClick(EventContext context)
    {
        // The cancel callback runs before Close, while the dialog is still showing.
        onCancel.Call();
        Close();
    }

    //确定按钮按下
    protected virtual void OnConfirmClick(EventContext context)
    {
        onConfirm.Call();
        Close();
    }
    #endregion

    #region Schedule

    private void RefreshGameTheme()
    {
        // The theme enum's name is used as the controller page name, so the pages must be named
        // after the enum values.
        _uiPanel.ctrlTheme.SetSelectedPage(CharModel.inst.gameTheme.ToString());
    }

    #endregion

    #region Message Handler

    private void OnGameThemeChange(object obj)
    {
        RefreshGameTheme();
    }
    #endregion
}
