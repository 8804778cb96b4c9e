using FairyGUI;
using UI.Common;
using UnityEngine;

/// <summary>
/// Asks for a rating; confirming opens the store page and the prompt is not shown again.
/// </summary>
public class RateUsWindow : AskWindow
{
    private bool _isAuto;

    /// <param name="isAuto">opened by the game itself rather than by the player</param>
    public RateUsWindow(bool isAuto) : base()
    {
        _isAuto = isAuto;
    }

    protected override void OnInit()
    {
        base.OnInit();
        (this.contentPane as UIAskWindow).txtContent.text = GameText.RATE_US_TIP;
        GameAnalytics.inst.CollectUIEvent(_isAuto ? "rate_auto_show" : "rate_show");
    }

    protected override void OnConfirmClick(EventContext context)
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
        IAPCenter.inst.isScored = true;
        PlayerPrefs.SetInt("isScored", 1);
        base.OnConfirmClick(context);
    }
}
