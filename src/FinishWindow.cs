/*
 * Shows the results after a stage ends and sends the player onward. OnInit checks the video offer
 * first, since the entry animation depends on it, then sets up the ad frame, the exp effect and
 * the theme, wires the buttons and sends a lobby info update. The next, home and replay buttons
 * each ignore clicks while a fade plays, then play the fade-out and act. Both video buttons move
 * on through OnJoinNextStage.
 */
using FairyGUI;
using UI.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FinishWindow : WindowExtend
{

    private GameName _gameName;
    /// <summary>
    /// One more than the GameMode value; every use subtracts 1 before casting.
    /// </summary>
    private long _gameLevel;
    private long _gameStage;
    /// <summary>
    /// Set by VideoStateCheck; it decides whether the second fade-in plays and whether a next-stage
    /// click resets the ad trap.
    /// </summary>
    private bool _isVideoTrap;

    private int _oldLevel;
    private int _oldExp;

    private UIFinishFrame _frmFinish;

    #region life cycle

    public FinishWindow(GameName gameName, int gameSecondRecord, long gameLevel, long gameStage, int oldLevel, int oldExp) : base()
    {
        _gameName = gameName;
        _gameLevel = gameLevel;
        _gameStage = gameStage;
        _oldLevel = oldLevel;
        _oldExp = oldExp;
       
        // The last play is marked complete as soon as the window is built, before it opens.
        LobbyModel.inst.SetLastPlayComplete(true);

        this.modal = true;
        this.fitType = FairyGUI.FitScreen.FullScreen;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _frmFinish = this.contentPane as UIFinishFrame;

        InitView();
        InitControl();

        // One-shot one-second timer. InitRewardInfo only removes itself, and Dispose and the next,
        // home and replay handlers remove it too.
        TimeManager.Add(1f, InitRewardInfo, false, null);

        //游戏信息更新
        Message.Send(MsgType.LB_GAME_INFO_UPDATE);
    }

    public override void Dispose()
    {
        TimeManager.Remove(InitRewardInfo, true);
        ReleaseControl();
        base.Dispose();
    }
    #endregion

    #region View
    private void InitView()
    {
        //全面屏适配
        _frmFinish.frmContent.imgBangs.height = PlatformTool.hasBangs ? 60 : 0;

        //视屏广告状态verify
        VideoStateCheck();

        // Must come after VideoStateCheck, because it reads _isVideoTrap to decide on the second
        // fade.
        ShowEffect();

        // For example, _gameLevel 1 maps to GameMode value 0; the level info supplies the stage
        // count used below.
        var level = LobbyModel.inst.GetLevelInfo((GameMode)(_gameLevel - 1), _gameName);

        if (_gameStage < level.stageNum)
        {
            _frmFinish.frmContent.frmAd.Init();
        }

        _frmFinish.frmContent.frmLevel.ShowAddExpEffect(_oldLevel, _oldExp);

        RefreshGameTheme();
    }
    #endregion

    #region control
    private void InitControl()
    {
        _frmFinish.frmContent.frmBottom.btnNextStage.onClick.Add(OnNextStageClick);
        _frmFinish.frmContent.frmBottom.btnWatchVideo.onClick.Add(OnWatchVideoClick);
        _frmFinish.frmContent.frmBottom.btnRoulette.onClick.Add(OnUseRouletteClick);
        _frmFinish.frmContent.btnHome.onClick.Add(OnHomeClick);
        _frmFinish.frmContent.btnReplay.onClick.Add(OnReplayClick);
        CharModel.inst.AddListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void ReleaseControl()
    {
        _frmFinish.frmContent.frmBottom.btnWatchVideo.onClick.Remove(OnWatchVideoClick);
        _frmFinish.frmContent.frmBottom.btnRoulette.onClick.Remove(OnUseRouletteClick);
        _frmFinish.frmContent.frmBottom.btnNextStage.onClick.Remove(OnNextStageClick);
        _frmFinish.frmContent.btnHome.onClick.Remove(OnHomeClick);
        _frmFinish.frmContent.btnReplay.onClick.Remove(OnReplayClick);
        CharModel.inst.RemoveListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }
    #endregion

    #region Event Handler
    //单击下一关按钮
    private void OnNextStageClick(EventContext context)
    {
        //正在做转场动作，直接返回
        if (_frmFinish.frmContent.bottomFade1.playing || _frmFinish.frmContent.bottomFadeout.playing)
            return;

        //刷新倒计时
        TimeManager.Remove(InitRewardInfo, true);
               

        // OnJoinNextStage runs only in the fade-out's completion callback.
        _frmFinish.frmContent.bottomFadeout.Play(()=> 
        {
            OnJoinNextStage();
        });
              

        //完成陷阱
        if (_isVideoTrap)
        {
            // Runs only when the video offer was shown: the trap counter resets, and the stored
            // FinishVideoType flips from 0 to 1 or from 1 to 0 on each such click.
            Ad.AdTrap.inst.ResetCount(Ad.AD_TRAP_TYPE.FIRST_PASS_FINISH);

            if (PlayerPrefs.GetInt("FinishVideoType", 0) == 0)
                PlayerPrefs.SetInt("FinishVideoType", 1);
            else
                PlayerPrefs.SetInt("FinishVideoType", 0);
        }
    }

    //单击看视频领奖按钮
    private void OnWatchVideoClick()
    {
        GameAnalytics.inst.CollectUIEvent("settle_25ad_click");
        // Both video buttons use the same ad scene and analytics event; the lambda records which
        // reward applies.
        AdLabor.ShowVideoAd("scn_video_settle", (rwd) => OnVideoClose(rwd, FinishVideoType.GIVE_COIN));
    }

    //单击使用转盘
    private void OnUseRouletteClick(EventContext context)
    {
        GameAnalytics.inst.CollectUIEvent("settle_25ad_click");
        AdLabor.ShowVideoAd("scn_video_settle", (rwd) => OnVideoClose(rwd, FinishVideoType.USE_ROULETTE));
    }


    private void OnVideoClose(bool rwd, FinishVideoType finishVideoType)
    {
        //使用转盘时不等回调，否则会导致冲突     
        OnJoinNextStage(true);       

        if (rwd)
        {
            if (finishVideoType == FinishVideoType.GIVE_COIN)
            {
                var rewardCoin = 25;

                WindowManager.Open(WindowId.COIN_ACHIEVE, null, rewardCoin, ObtainType.OT_FINISH_VIDEO);
            }
            else
            {
                WindowManager.Open(WindowId.ROULETTE3);
            }
            GameAnalytics.inst.CollectUIEvent("settle_25ad_award");
        }
        // The trap counter resets whether or not the reward was granted.
        Ad.AdTrap.inst.ResetCount(Ad.AD_TRAP_TYPE.FIRST_PASS_FINISH);
    }

    /// <summary>
    /// Returns true after closing this window and opening the extend-game window. It first tries an
    /// unplayed extend game of the selected game, then the first unplayed, not-locked game listed
    /// before it in the lobby show order.
    /// </summary>
    private bool TryOpenExtendGameActive()
    {
        var gameInfo = LobbyModel.inst.GetGameBrief(GameSltInfo.name);

        //简单关卡都没玩过
        if ((gameInfo.name != gameInfo.extendGame) &&
           (StageModel.inst.GetAllRecord(gameInfo.extendGame).Count == 0))
        {
            Close();
            WindowManager.Open(WindowId.LB_EXTEND_GAME_ACTIVE, null, gameInfo.extendGame, true);
            return true;
        }

        //前面有没玩但已解锁的游戏
        for (int i = 0; i < LobbyModel.inst.arrGameShowOrder.Length; i++)
        {
            // The break at the selected game means only games listed before it are ever offered.
            var game = LobbyModel.inst.arrGameShowOrder[i];

            if (game == GameSltInfo.name)
                break;

            if ((StageModel.inst.GetAllRecord(game).Count == 0) &&
                (LobbyModel.inst.GetUnlockState(game) != UnlockState.LOCK))
            {
                Close();
                WindowManager.Open(WindowId.LB_EXTEND_GAME_ACTIVE, null, game, false);
                return true;
            }
        }
        return false;
    }

    //跳转到下一关
    private void OnJoinNextStage(bool fromVideoClose=false)
    {
        // The flags pick one outcome. needUnlockGame false goes to the lobby and the game-unlock
        // window; needUnlockMode false opens the mode-unlock window; otherwise the next stage
        // loads directly.
        GameMode gameMode = (GameMode)(_gameLevel - 1);
        LevelInfo levelInfo = LobbyModel.inst.GetLevelInfo(gameMode, _gameName);
        bool needUnlockGame = true;
        bool needUnlockMode = false;
        int needCntFinish = 0;

        // The level's last stage was reached; in hard mode the extend-game check may take over and
        // end here.
        if (_gameStage >= levelInfo.stageNum)       //过关，跳到下一关卡
        {
            //解锁额外游戏
            if (GameSltInfo.mode == GameMode.HARD &&
               TryOpenExtendGameActive())
            {
                return;
            }

            //需要解锁下一难度
            if (LobbyModel.inst.HasNextMode(GameSltInfo.mode))
            {
                // Checks the next mode's unlock count. For example, after mode 0 it reads mode 1's
                // count: 0 opens the mode-unlock window, and a positive count goes straight on.
                gameMode = gameMode + 1;
                needCntFinish = LobbyModel.inst.GetUnlockCount(_gameName, gameMode);
                needUnlockMode = needCntFinish > 0;
            }
            else
            {
                needUnlockMode = true;
            }
        }
        //如果游戏还没解锁，并且为第一难度前5关，游戏需要解锁。
        else if (LobbyModel.inst.GetUnlockState(_gameName) != UnlockState.UNLOCK && gameMode == GameMode.NORMAL && _gameStage >= 5)
        {
            // A state other than UNLOCK in normal mode from stage 5 on leads to the game-unlock
            // window.
            needUnlockGame = false;
        }
        else
        {
            // Mid-level case: with an unlock count of 10, stage 4 gives 10 > 4 and play continues,
            // while stage 10 opens the mode-unlock window.
            needCntFinish = LobbyModel.inst.GetUnlockCount(_gameName, gameMode);
            needUnlockMode = needCntFinish > _gameStage;
        }

        if (!needUnlockGame)
        {
            // The game-unlock window opens after all windows close and the lobby loads; its action
            // opens that game's mode screen.
            var game = _gameName;
            OnGotoLobby();
            WindowManager.Open(WindowId.GAME_UNLOCK, null, game, new Action(()=>
            {
                LobbyUtils.OpenGameMode(game);
            }), null);
        }
        else if (!needUnlockMode)
        {
            // Confirming goes to the next stage. The other action returns to the mode screen after
            // the level's last stage, or to the stage list otherwise.
            WindowManager.Open(WindowId.LB_GAME_MODE_UNLOCK, null, _gameName, gameMode, new Action(() =>
            {                
                WindowManager.CloseAllWindow();
                LobbyUtils.JoinNextStage(BackToStage, fromVideoClose);
            }), _gameStage >= levelInfo.stageNum ? (Action)BackToGameMode : BackToStage);
        }
        else
        {        
            WindowManager.CloseAllWindow();
            LobbyUtils.JoinNextStage(BackToStage, fromVideoClose);
        }
    }
    //单击主页按钮
    private void OnHomeClick(EventContext context)
    {
        //正在做转场动作，直接返回
        if (_frmFinish.frmContent.bottomFade1.playing || _frmFinish.frmContent.bottomFadeout.playing)
            return;

        TimeManager.Remove(InitRewardInfo, true);

        _frmFinish.frmContent.bottomFadeout.Play(OnGotoLobby);
    }

    //单击游戏界面重新来一局
    private void OnReplayClick(EventContext context)
    {
        //正在做转场动作，直接返回
        if (_frmFinish.frmContent.bottomFade1.playing || _frmFinish.frmContent.bottomFadeout.playing)
            return;
        TimeManager.Remove(InitRewardInfo, true);
        _frmFinish.frmContent.bottomFadeout.Play(Replay);
    }
    #endregion

    #region Message Handler

    private void OnGameThemeChange(object obj)
    {
        RefreshGameTheme();
    }
    #endregion

    #region Schedule
    //打开大厅场景，并退出当前界面
    private void OnGotoLobby()
    {
        WindowManager.CloseAllWindow();
        LobbyUtils.GoToLobby();
    }

    //返回到关卡
    private void BackToStage()
    {
        WindowManager.CloseAllWindow();
        LobbyUtils.OpenGameStage(GameMode.DEF);
    }

    //返回到游戏模式
    private void BackToGameMode()
    {
        WindowManager.CloseAllWindow();
        LobbyUtils.OpenGameMode(_gameName, (GameMode)(_gameLevel - 1));
    }

    //重新来一局（先关闭当前界面，再打开新游戏界面）
    private void Replay()
    {       
        WindowManager.CloseAllWindow();
        LobbyUtils.JoinGame(-1, GameMode.DEF, GameName.DEF, false);        
    }


    //verify视频广告状态
    private void VideoStateCheck()
    {
        // The offer shows only when isNoAd is false, the settle video scene is available and the
        // trap counter has triggered.
        var isVideoTraped = !IAPCenter.inst.isNoAd && ADTrader.inst.IsAvaiable("scn_video_settle") && Ad.AdTrap.inst.CountTraped(Ad.AD_TRAP_TYPE.FIRST_PASS_FINISH);

        if (isVideoTraped)
        {
            var rewardCoin = 25;

            _frmFinish.frmContent.frmBottom.btnWatchVideo.title = "+" + rewardCoin.ToString();
            // Page 1 shows the video button labelled "+25"; page 0 is used in every other case.
            _frmFinish.frmContent.frmBottom.ctrlState.selectedIndex = 1;
            GameAnalytics.inst.CollectUIEvent("settle_video_button");
            _isVideoTrap = true;
        }
        else
        {
            _isVideoTrap = false;
            _frmFinish.frmContent.frmBottom.ctrlState.selectedIndex = 0;
        }
    }

    //效果动作
    private void ShowEffect()
    {
        // Captured when the effect starts. The next-stage button stays at alpha 0 until tFadeIn
        // plays after bottomFade1 ends.
        bool needShowSecondEffect = _isVideoTrap;
        if (needShowSecondEffect)
            _frmFinish.frmContent.frmBottom.btnNextStage.alpha = 0;

        _frmFinish.frmContent.bottomFade1.Play(() =>
        {
            if (needShowSecondEffect)
                _frmFinish.frmContent.frmBottom.tFadeIn.Play(1, 1f, null);
        });
    }
                
    //刷新奖励倒计时     
    private void InitRewardInfo()
    {      
        // Only removes its own timer entry, so the one-second timer has no other effect.
        TimeManager.Remove(InitRewardInfo, true);
    }

    private void RefreshGameTheme()
    {
        string theme = CharModel.inst.gameTheme.ToString();
        _frmFinish.frmContent.ctrlTheme.SetSelectedPage(theme);
        _frmFinish.frmContent.frmBottom.btnNextStage.ctrlTheme.SetSelectedPage(theme);
        _frmFinish.frmContent.frmBottom.btnWatchVideo.ctrlTheme.SetSelectedPage(theme);
        _frmFinish.frmContent.frmLevel.ctrlTheme.SetSelectedPage(theme);
        _frmFinish.frmContent.frmLevel.pgbLevel.ctrlTheme.SetSelectedPage(theme);
    }

    #endregion

    /// <summary>
    /// Tells OnVideoClose whether to open the coin window or the roulette window.
    /// </summary>
    enum FinishVideoType
    {
        GIVE_COIN,
        USE_ROULETTE
    }
}
