/*
 * Modal window that lists the supported languages. OnInit fills the list with the fixed codes and
 * selects and scrolls to the current one. Clicking a different language saves it through
 * LangueModel, restarts the game and closes the window. The rows re-render when the game theme
 * changes, and that listener is removed on Dispose.
 */
using System.Collections.Generic;
using FairyGUI;
using UI.Common;

public class LangueWindow : WindowExtend
{
    private List<string> _lstLangueCode;

    private LangueModel _langueModel;

    private UILangueWindow _uiPanel;

    public LangueWindow()
    {
        this.modal = true;

        _langueModel = LangueModel.inst;
    }

    public override void Dispose()
    {
        DisposeControl();
        _langueModel = null;

        _uiPanel = null;

        base.Dispose();
    }

    override protected void OnInit()
    {
        base.OnInit();

        _uiPanel = this.contentPane as UILangueWindow;

        // The order here is the on-screen order; each code must also be handled by LangueDef, or
        // its row shows empty text.
        _lstLangueCode = new List<string>() { "en_US", "zh_TW", "zh_CN", "pt", "ru", "ja", "es", "ko", "id", "de", "ms", "th", "vi" , "ar" };

        InitView();
        InitControl();
    }

    private void InitView()
    {
        _uiPanel.lstLangue.itemRenderer = OnLangueRender;
        _uiPanel.lstLangue.numItems = _lstLangueCode.Count;
        var index = _lstLangueCode.IndexOf(_langueModel.langueCode);
        _uiPanel.lstLangue.selectedIndex = index;
        _uiPanel.lstLangue.ScrollToView(index, false);
        _uiPanel.lstLangue.onClickItem.Add(OnItemClick);
    }

    private void InitControl()
    {
        CharModel.inst.AddListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void DisposeControl()
    {
        CharModel.inst.RemoveListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void OnItemClick(EventContext context)
    {
        var item = context.data as UILangueRender;
        var index = _uiPanel.lstLangue.GetChildIndex(item);

        //选择当前语言时 不 重新开始游戏 
        if (_lstLangueCode[index].Equals(_langueModel.langueCode))
        {
            return;
        }

        // ChangeLangue only saves the code; the restart is what loads the texts in the new
        // language.
        LangueModel.inst.ChangeLangue(_lstLangueCode[index]);

        LobbyUtils.RestartGame();

        Close();
    }

    private void OnLangueRender(int index, GObject item)
    {
        var renderer = item as UILangueRender;
        renderer.txtLangue.text = LangueDef.GetLangueName(_lstLangueCode[index]);
        renderer.ctrlTheme.SetSelectedPage(CharModel.inst.gameTheme.ToString());
    }

    private void OnGameThemeChange(object obj)
    {
        // Setting numItems again makes the list call OnLangueRender for every row, which applies
        // the new theme page.
        _uiPanel.lstLangue.numItems = _lstLangueCode.Count;
    }
}
