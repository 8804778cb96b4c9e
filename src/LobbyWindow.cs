/*
 * Builds the lobby screen. On init it picks the frame page for the lobby type, lists the games in
 * show order with their pass counts and lock state, and shows the mission reward mark. It listens
 * for two mission messages while it exists and removes those listeners in Dispose. Clicking a game
 * opens that game's modes.
 */
using FairyGUI;
using UI.Lobby;

/// <summary>
/// The lobby: the games in show order and the mission button.
/// </summary>
public class LobbyWindow : WindowExtend
{
    private UILobbyFrame _frmLobby;

    public LobbyWindow() : base()
    {
        this.fitType = FitScreen.FullScreen;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _frmLobby = this.contentPane as UILobbyFrame;

        // The page must match the lobby type, see LobbyTypeManager.
        _frmLobby.ctrlState.selectedIndex = LobbyTypeManager.GetLobbyFrameStateIndex();
        _frmLobby.lstGame.itemRenderer = RenderGameList;
        // The item count comes from the show order, not the briefs, so only games in that order
        // appear.
        _frmLobby.lstGame.numItems = LobbyModel.inst.arrGameShowOrder.Length;
        RefreshMissionBtn();

        InitControl();

        // A single-game lobby goes straight on to its stages.
        LobbyTypeManager.EnterGameByLobbyType();
    }

    public override void Dispose()
    {
        // The static Message holds these handlers, so without removing them it would go on calling
        // into a disposed window.
        DisposeControl();
        base.Dispose();
    }

    private void InitControl()
    {
        _frmLobby.lstGame.onClickItem.Add(OnGameClick);
        _frmLobby.btnMission.onClick.Add(OnMissionClick);
        // Both messages refresh only the reward mark, not the game list.
        Message.AddListener(MsgType.MISSION_CHECK_COUNT_UPDATE, OnMissionUpdate);
        Message.AddListener(MsgType.MISSION_STAGE_UPDATE, OnMissionUpdate);
    }

    private void DisposeControl()
    {
        Message.RemoveListener(MsgType.MISSION_CHECK_COUNT_UPDATE, OnMissionUpdate);
        Message.RemoveListener(MsgType.MISSION_STAGE_UPDATE, OnMissionUpdate);
    }

    private void RenderGameList(int index, GObject obj)
    {
        GameName game = LobbyModel.inst.arrGameShowOrder[index];
        UIGameRender render = obj as UIGameRender;
        render.data = game;
        render.txtName.text = LobbyUtils.GetGameName(game);
        // The sum of the pass counts over every mode of the game.
        render.txtPass.text = LobbyModel.inst.FetchPassCount(game).ToString();
        // Page 1 when the game is unlocked, page 0 when it is locked.
        render.ctrlLock.selectedIndex = LobbyModel.inst.GetUnlockState(game) == UnlockState.UNLOCK ? 1 : 0;
    }

    private void RefreshMissionBtn()
    {
        _frmLobby.btnMission.imgReward.visible = MissionManager.inst.HasRewardMission();
    }

    private void OnGameClick(EventContext context)
    {
        // No mode is given, so the mode screen opens on the last mode played in that game.
        LobbyUtils.OpenGameMode((GameName)((GObject)context.data).data);
    }

    private void OnMissionClick(EventContext context)
    {
        WindowManager.Open(WindowId.MISSION, null);
    }

    private void OnMissionUpdate(object obj)
    {
        RefreshMissionBtn();
    }
}
