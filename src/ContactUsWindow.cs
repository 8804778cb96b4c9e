/*
 * Modal window whose one button starts an email to support, built from EmailTool's subject and
 * body, and then closes. The theme listener added in OnInit is removed in Dispose, which also
 * drops the frame reference.
 */
using FairyGUI;
using UI.Common;
using UnityEngine;

public class ContactUsWindow : WindowExtend
{
    private UIContactUsFrame _uiPanel;

    public ContactUsWindow() : base()
    {
        this.modal = true;
    }

    public override void Dispose()
    {
        DisposeControl();
        _uiPanel = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        _uiPanel = this.contentPane as UIContactUsFrame;

        RefreshGameTheme();

        InitControl();
    }

    private void InitControl()
    {
        _uiPanel.btnContactUs.onClick.Add(OnContactUsClick);
        CharModel.inst.AddListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void DisposeControl()
    {
        CharModel.inst.RemoveListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void RefreshGameTheme()
    {
        _uiPanel.ctrlTheme.SetSelectedPage(CharModel.inst.gameTheme.ToString());
    }

    private void OnContactUsClick(EventContext context)
    {
        EmailTool.SendEmailCross("mailto:support@studio.example", EmailTool.EmailSubject(), EmailTool.EmailBody());

        // Close runs straight after the mail request, without waiting for any result.
        Close();
    }

    private void OnGameThemeChange(object obj)
    {
        RefreshGameTheme();
    }
}
