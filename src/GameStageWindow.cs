using FairyGUI;
using UI.Lobby;

/// <summary>
/// A mode's stages: passed, open (the next one, within the unlocked stages) or locked. An open or
/// passed stage enters the game.
/// </summary>
public class GameStageWindow : WindowExtend
{
    private GameName _gameName;
    private GameMode _gameMode;
    private UIGameStageFrame _frmStage;

    public GameStageWindow(GameName gameName, GameMode gameMode) : base()
    {
        _gameName = gameName;
        _gameMode = gameMode;
        this.fitType = FitScreen.FullScreen;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _frmStage = this.contentPane as UIGameStageFrame;

        _frmStage.txtTitle.text = LobbyUtils.GetGameName(_gameName) + " - " + GameText.GameModeName(_gameMode);
        _frmStage.lstStage.itemRenderer = RenderStageList;
        _frmStage.lstStage.numItems = LobbyModel.inst.GetLevelInfo(_gameMode, _gameName).stageNum;

        _frmStage.lstStage.onClickItem.Add(OnStageClick);
        _frmStage.btnBack.onClick.Add(OnBackClick);
    }

    /// <summary>
    /// A locked game plays only the first five stages of its first mode, as FinishWindow's next
    /// stage does.
    /// </summary>
    private bool IsPlayable(int num)
    {
        return num <= LobbyModel.inst.GetPassStageNum(_gameName, _gameMode) + 1
            && num <= LobbyModel.inst.GetUnlockCount(_gameName, _gameMode)
            && (num <= 5 || _gameMode != GameMode.NORMAL || LobbyModel.inst.GetUnlockState(_gameName) == UnlockState.UNLOCK);
    }

    private void RenderStageList(int index, GObject obj)
    {
        int num = index + 1;
        UIStageRender render = obj as UIStageRender;
        render.data = num;
        render.title = num.ToString();
        if (num <= LobbyModel.inst.GetPassStageNum(_gameName, _gameMode))
        {
            render.ctrlState.selectedPage = "passed";
        }
        else
        {
            render.ctrlState.selectedPage = IsPlayable(num) ? "open" : "lock";
        }
    }

    private void OnStageClick(EventContext context)
    {
        int num = (int)((GObject)context.data).data;
        if (IsPlayable(num))
        {
            LobbyUtils.JoinGame(num, _gameMode, _gameName, false);
        }
    }

    private void OnBackClick(EventContext context)
    {
        LobbyUtils.OpenGameMode(_gameName, _gameMode);
    }
}
