/*
 * Shows one game's modes from its brief, with the passed and unlocked stage counts read from
 * LobbyModel. The list starts on the mode the window was opened with. Clicking an unlocked mode
 * opens its stage screen. Clicking a locked mode opens the mode unlock window, and that window's
 * callback opens the same stage screen once the unlock goes through. Back returns to the lobby.
 */
using System;
using FairyGUI;
using UI.Lobby;

/// <summary>
/// A game's modes with their progress; a paid mode not bought yet asks to be unlocked.
/// </summary>
public class GameModeWindow : WindowExtend
{
    private GameName _gameName;
    private GameMode _gameMode;
    private GameBrief _brief;
    private UIGameModeFrame _frmMode;

    public GameModeWindow(GameName gameName, GameMode gameMode) : base()
    {
        _gameName = gameName;
        _gameMode = gameMode;
        this.fitType = FitScreen.FullScreen;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _frmMode = this.contentPane as UIGameModeFrame;
        _brief = LobbyModel.inst.GetGameBrief(_gameName);

        _frmMode.txtTitle.text = LobbyUtils.GetGameName(_gameName);
        _frmMode.lstMode.itemRenderer = RenderModeList;
        _frmMode.lstMode.numItems = _brief.arrInfos.Length;
        // FindIndex gives -1 when no mode in the brief matches _gameMode.
        _frmMode.lstMode.selectedIndex = Array.FindIndex(_brief.arrInfos, (LevelInfo info) => info.mode == _gameMode);

        _frmMode.lstMode.onClickItem.Add(OnModeClick);
        _frmMode.btnBack.onClick.Add(OnBackClick);
    }

    private void RenderModeList(int index, GObject obj)
    {
        LevelInfo info = _brief.arrInfos[index];
        UIModeRender render = obj as UIModeRender;
        // Stores the mode on the item so OnModeClick can read it back.
        render.data = info.mode;
        render.txtName.text = GameText.GameModeName(info.mode);
        render.txtProgress.text = LobbyModel.inst.GetPassStageNum(_gameName, info.mode) + "/" + info.stageNum;
        // Page 1 when any stage is unlocked; a paid mode stays at 0 until it is bought.
        render.ctrlLock.selectedIndex = LobbyModel.inst.GetUnlockCount(_gameName, info.mode) > 0 ? 1 : 0;
    }

    private void OnModeClick(EventContext context)
    {
        GameMode mode = (GameMode)((GObject)context.data).data;
        GameName game = _gameName;
        // Reads the unlock count again at click time instead of using the item's lock page.
        if (LobbyModel.inst.GetUnlockCount(game, mode) > 0)
        {
            LobbyUtils.OpenGameStage(mode, game);
            return;
        }
        // The callback enters the stages only after the unlock is confirmed. No back callback is
        // passed, so cancelling leaves this screen open.
        WindowManager.Open(WindowId.LB_GAME_MODE_UNLOCK, null, game, mode, new Action(() =>
        {
            LobbyUtils.OpenGameStage(mode, game);
        }), null);
    }

    private void OnBackClick(EventContext context)
    {
        LobbyUtils.OpenLobby();
    }
}
