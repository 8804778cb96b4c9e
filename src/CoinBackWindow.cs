/*
 * Full-screen window that puts a themed backdrop with a back button behind its content. OnInit
 * sizes the backdrop to the parent, or to root when there is no parent, centres it, and ties its
 * width and height to that target.
 */
using FairyGUI;
using UI.Common;
using UnityEngine;

//金币背景弹框
public class CoinBackWindow : WindowExtend
{
    protected UICoinBackModalBG _modalBG;

    public CoinBackWindow() : base()
    {
        this.fitType = FitScreen.FullScreen;
    }

    protected override void OnInit()
    {
        base.OnInit();

        GComponent target;

        if (this.parent != null)
        {
            target = this.parent;
        }
        else
        {
            target = root;
        }

        _modalBG = UICoinBackModalBG.CreateInstance();
        _modalBG.SetSize(target.width, target.height);
        // Offsetting by half the size difference centres the backdrop; for example, a 750-wide
        // window on a 1125-wide target gives x = (750 - 1125) / 2 = -187.5.
        _modalBG.SetXY((this.width - target.width) / 2, (this.height - target.height) / 2);
        _modalBG.AddRelation(target, RelationType.Width);
        _modalBG.AddRelation(target, RelationType.Height);

        _modalBG.imgBangs.height = PlatformTool.hasBangs ? 60 : 0;

        // Index 0 places the backdrop under every existing child of the content pane.
        this.contentPane.AddChildAt(_modalBG, 0);

        RefreshGameTheme();

        _modalBG.btnBack.onClick.Add(OnCloseBtnClick);
        CharModel.inst.AddListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    public override void Dispose()
    {        
        CharModel.inst.RemoveListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
        base.Dispose();
    }

    private void RefreshGameTheme()
    {
        _modalBG.ctrlTheme.SetSelectedPage(CharModel.inst.gameTheme.ToString());
    }

    private void OnGameThemeChange(object obj)
    {
        RefreshGameTheme();
    }
}
