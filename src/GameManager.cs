/*
 * Singleton hub that starts whichever puzzle game the lobby picks and reacts to the game-entry
 * message with prompts and ads. ChangeGame records whether the entry came after a rewarded video,
 * then dispatches to one Enter method per game, and each Enter method keeps its game's manager in
 * a field for reuse. Some games reload the kept manager, while others Dispose and re-Init it. The
 * constructor subscribes OnEnterGame to ENTER_GAME, which opens the rate-us and reward windows
 * when due and shows a start interstitial unless the stored video flag is set.
 */
using UnityEngine;

public sealed class GameManager
{
    /// <summary>
    /// Built once by the static constructor, so the ENTER_GAME listener is registered exactly once.
    /// </summary>
    private static readonly GameManager _inst;

    //color fill manager
    private ColorFillMain _colorFillMain;

    //one line manager
    private OneLineManager _oneLineManager;

    //sudoku manager
    private SudokuInit _sudokuInit;

    //plumber manager
    private PlumberInit _plumberInit;

    //mazedash manager
    private MazeDashManager _mazeDashMgr;

    //tangram manager
    private TangramManager _tangramMgr;

    //flow manager
    private FlowManager _flowMgr;

    //block manager
    private BlockManager _blockMgr;

    //escape manager
    private EscapeManager _escapeMgr;

    //fill one line manager
    private FillOneLineMain _fillOneLineMain;

    // WeaveLine manager
    private WeaveLineManager _weaveLineMgr;

    /// <summary>
    /// 是否来自播放激励视频之后得到的关卡
    /// </summary>
    private bool _fromVideoClose;

    //game manager 的 实例
    public static GameManager inst
    {
        get { return _inst; }
    }

    //静态构造
    static GameManager()
    {
        _inst = new GameManager();
    }

    //私有构造
    private GameManager()
    {
        InitControl();
    }

    private void InitControl()
    {
        // The subscription is made in the private constructor, which runs on first access to inst;
        // until something touches inst, an ENTER_GAME message triggers none of OnEnterGame's
        // prompts.
        Message.AddListener(MsgType.ENTER_GAME, OnEnterGame);
    }

    private void OnEnterGame(object obj)
    {
        // The rate-us window opens only while the player has not rated, outside stage 1 of normal
        // mode, and once FetchPassCount returns 9 or more; with 8 it stays closed, and with 9 or
        // more it opens on every entry until isScored becomes true.
        if (! IAPCenter.inst.isScored)
        {
            if (!(GameSltInfo.num == 1 && GameSltInfo.mode == GameMode.NORMAL))
            {
                int passNum = LobbyModel.inst.FetchPassCount();
                if (passNum >= 9)
                    WindowManager.Open(WindowId.RATE_US, null, true);
            }
        }

        // The reward window uses the same exclusion of stage 1 in normal mode and opens whenever
        // IsGetReward returns true.
        if (SevenRewardTool.inst.IsGetReward())
        {
            if (!(GameSltInfo.num == 1 && GameSltInfo.mode == GameMode.NORMAL))
            {
                WindowManager.Open(WindowId.LB_SEVENT_REWARD);
            }
        }

        // The ad check runs on every entry; only the interstitial below is skipped, and only when
        // _fromVideoClose is set.
        AdLabor.GameStartCheck(GameSltInfo.name);
        if (!_fromVideoClose)
            AdLabor.ShowInterAd("scn_insert_game_start", true);
    }

    public void ChangeGame(GameName gameName, bool fromVideoClose)
    {
        // Stored before dispatch, so it is already in place for whatever the Enter method
        // triggers; a name with no case below still overwrites it and enters nothing.
        _fromVideoClose = fromVideoClose;

        // Variant names share one manager: both ONE_LINE names, all three TANGRAM names and both
        // FLOW names reach the same Enter method.
        switch (gameName)
        {
            case GameName.COLOR_FILL:
                EnterColorFill();
                break;
            case GameName.ONE_LINE:
            case GameName.ONE_LINE_EXTEND:
                EnterOneLine();
                break;
            case GameName.SUDOKU:
                EnterSuDoKu();
                break;
            case GameName.PLUMBER:
                EnterPlumber();
                break;
            case GameName.MAZE_DASH:
                EnterMazeDash();
                break;
            case GameName.TANGRAM:
            case GameName.TANGRAM_SHAPES:
            case GameName.TANGRAM_CLASSIC:
                EnterTangram();
                break;
            case GameName.FLOW:
            case GameName.FLOW_EXTEND:
                EnterFlow();
                break;
            case GameName.BLOCK:
                EnterBlock();
                break;
            case GameName.FILL_ONE_LINE:
                EnterFillOneLine();
                break;
            case GameName.ESCAPE:
                EnterEscape();
                break;
            case GameName.WEAVE_LINE:
                EnterWeaveLine();

                break;
        }
    }

    /// <summary>
    /// Creates the manager on first entry and keeps it; later entries call LoadData on the same
    /// instance without disposing it. The one-line, sudoku, plumber and fill-one-line entries
    /// follow the same pattern with Start or LoadData.
    /// </summary>
    private void EnterColorFill()
    {
        if (_colorFillMain == null)
        {
            _colorFillMain = new ColorFillMain();
        }
        _colorFillMain.LoadData();
    }

    private void EnterOneLine()
    {
        if (_oneLineManager == null)
        {
            _oneLineManager = new OneLineManager();
        }
        _oneLineManager.Start();
    }

    private void EnterSuDoKu()
    {
        if (_sudokuInit == null)
        {
            _sudokuInit = new SudokuInit();
        }
        _sudokuInit.Start();
    }

    private void EnterPlumber()
    {
        if (_plumberInit == null)
        {
            _plumberInit = new PlumberInit();
        }
        _plumberInit.Start();
    }

    /// <summary>
    /// On reuse, Dispose runs before Init, so Init always follows either construction or a Dispose.
    /// Tangram, flow, block, escape and weave-line entries keep the same order.
    /// </summary>
    private void EnterMazeDash()
    {
        if (_mazeDashMgr == null)
        {
            _mazeDashMgr = new MazeDashManager();
        }
        else
        {
            _mazeDashMgr.Dispose();
        }
        _mazeDashMgr.Init();
    }

    private void EnterTangram()
    {
        if (_tangramMgr == null)
        {
            _tangramMgr = new TangramManager();
        }
        else
        {
            _tangramMgr.Dispose();
        }
        _tangramMgr.Init();
    }

    private void EnterFlow()
    {
        if (_flowMgr == null)
        {
            _flowMgr = new FlowManager();
        }
        else
        {
            _flowMgr.Dispose();
        }
        _flowMgr.Init();

    }

    private void EnterBlock()
    {
        if (_blockMgr == null)
        {
            _blockMgr = new BlockManager();
        }
        else
        {
            _blockMgr.Dispose();
        }
        _blockMgr.Init();
    }

    private void EnterEscape()
    {
        if (_escapeMgr == null)
        {
            _escapeMgr = new EscapeManager();
        }
        else
        {
            _escapeMgr.Dispose();
        }
        _escapeMgr.Init();
    }

    private void EnterFillOneLine()
    {
        if (_fillOneLineMain == null)
        {
            _fillOneLineMain = new FillOneLineMain();
        }
        _fillOneLineMain.LoadData();
    }

    private void EnterWeaveLine()
    {
        if (_weaveLineMgr == null)
        {
            _weaveLineMgr = new WeaveLineManager();
        }
        else
        {
            _weaveLineMgr.Dispose();
        }
        _weaveLineMgr.Init();
    }

    /// <summary>
    /// Forwards the rewarded-video availability as the payload of AD_VIDEO_STATE_CHANGE, so
    /// listeners receive it through the message bus rather than by calling this singleton.
    /// </summary>
    public void OnVideoStateChange(bool isAvaiable)
    {
        Message.Send(MsgType.AD_VIDEO_STATE_CHANGE, isAvaiable);
    }
}
