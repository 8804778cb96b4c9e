using UI.Common;

/// <summary>
/// Offers a game the player has not played yet: an extend game of the one finished, or an
/// unlocked game earlier in the lobby. Confirming opens its modes.
/// </summary>
public class ExtendGameActiveWindow : AskWindow
{
    private GameName _gameName;
    private bool _isExtend;

    public ExtendGameActiveWindow(GameName gameName, bool isExtend) : base()
    {
        _gameName = gameName;
        _isExtend = isExtend;
        onConfirm.Add(OnConfirm);
    }

    protected override void OnInit()
    {
        base.OnInit();
        (this.contentPane as UIAskWindow).txtContent.text = string.Format(_isExtend ? GameText.EXTEND_GAME_TIP : GameText.TRY_GAME_TIP, LobbyUtils.GetGameName(_gameName));
    }

    private void OnConfirm()
    {
        LobbyUtils.OpenGameMode(_gameName);
    }
}
