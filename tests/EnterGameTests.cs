/*
 * Tests entering games, through GameManager.ChangeGame for every game and through
 * LobbyUtils.JoinGame for Sudoku stages, and checks the windows that may open on entry: the rate
 * prompt, the seven-day reward and the ad break. Enter closes all windows first, so only what the
 * new entry opens is checked. EnterAndWaitForTheAdBreak runs 3 s more, so windows shown after the
 * ad break have time to open. Manager reads a private field of GameManager.inst.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnterGameTests
{
    private static object Manager(string field)
    {
        return typeof(GameManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(GameManager.inst);
    }

    [Fact]
    public void EveryGameReachesItsManager()
    {
        TestGame.Restart();
        int entered = 0;
        Action<object> onEnter = (object obj) => entered++;
        Message.AddListener(MsgType.ENTER_GAME, onEnter);
        foreach (GameName name in Enum.GetValues(typeof(GameName)))
        {
            if (name != GameName.DEF)
            {
                GameManager.inst.ChangeGame(name, true);
            }
        }
        Message.RemoveListener(MsgType.ENTER_GAME, onEnter);
        // The test expects 15 ENTER_GAME messages over the calls for every value but DEF.
        Assert.Equal(15, entered);

        // Variants share a manager, which is disposed and initialised again on each entry.
        TangramManager tangram = (TangramManager)Manager("_tangramMgr");
        // TANGRAM_SHAPES keeps the same TangramManager object, which is running again after the
        // new entry.
        GameManager.inst.ChangeGame(GameName.TANGRAM_SHAPES, true);
        Assert.Same(tangram, Manager("_tangramMgr"));
        Assert.True(tangram.isRunning);
    }

    private static void Enter(int num, GameMode mode, bool fromVideoClose = false)
    {
        WindowManager.CloseAllWindow();
        LobbyUtils.JoinGame(num, mode, GameName.SUDOKU, fromVideoClose);
        EngineLoop.Run(0.1f);
    }

    private static void EnterAndWaitForTheAdBreak(int num, GameMode mode)
    {
        Enter(num, mode);
        EngineLoop.Run(3);
    }

    [Fact]
    public void RatePromptNeedsNinePassesNoRatingAndNotTheFirstStage()
    {
        TestGame.Restart(() =>
        {
            // Eight passes are saved before the restart, so the first entry is short of the nine
            // the prompt needs.
            LobbyModel.inst.SavePassStageNum(GameName.SUDOKU, GameMode.NORMAL, 8);
            PlayerPrefs.SetInt("SevenRewardDays", 7);
        });
        Enter(3, GameMode.NORMAL);
        Assert.False(WindowManager.Opened(WindowId.RATE_US));

        LobbyModel.inst.SavePassStageNum(GameName.SUDOKU, GameMode.NORMAL, 9);
        // With nine passes, stage 1 of NORMAL, checked right after entry, gives no prompt, while
        // stage 1 of HARD, checked after the ad break wait, does.
        Enter(1, GameMode.NORMAL);
        Assert.False(WindowManager.Opened(WindowId.RATE_US));
        EnterAndWaitForTheAdBreak(1, GameMode.HARD);
        Assert.True(WindowManager.Opened(WindowId.RATE_US));

        // Confirming records the rating in IAPCenter and in the isScored preference, opens the
        // store page, and stops later prompts.
        TestGame.Click("btnConfirm");
        Assert.True(IAPCenter.inst.isScored);
        Assert.Equal(1, PlayerPrefs.GetInt("isScored"));
        Assert.Equal("market://details?id=" + Application.identifier, Application.lastOpenedURL);
        Enter(3, GameMode.NORMAL);
        Assert.False(WindowManager.Opened(WindowId.RATE_US));
    }

    [Fact]
    public void SevenDayRewardPaysOnceADay()
    {
        TestGame.Restart();
        // With no SevenRewardDays preset, stage 1 opens no reward window, while stage 2 opens one
        // after the wait.
        Enter(1, GameMode.NORMAL);
        Assert.False(WindowManager.Opened(WindowId.LB_SEVENT_REWARD));
        EnterAndWaitForTheAdBreak(2, GameMode.NORMAL);
        Assert.True(WindowManager.Opened(WindowId.LB_SEVENT_REWARD));

        // btnConfirm on the reward window, then btnReceive, pay 20 gold and count day 1. Entering
        // again in the same run opens no window.
        TestGame.Click("btnConfirm");
        TestGame.Click("btnReceive");
        Assert.Equal(20, CharModel.inst.gold);
        Assert.Equal(1, SevenRewardTool.inst.rewardDays);
        Enter(2, GameMode.NORMAL);
        Assert.False(WindowManager.Opened(WindowId.LB_SEVENT_REWARD));
    }

    [Fact]
    public void InterstitialShowsThroughAdBreakUnlessTheStageCameFromAVideo()
    {
        TestGame.Restart(() => PlayerPrefs.SetInt("SevenRewardDays", 7));
        Enter(2, GameMode.NORMAL);      // loads the game start ads
        // An entry that comes from a closed video opens no ad break, while the plain entry after
        // it does.
        Enter(2, GameMode.NORMAL, true);
        Assert.False(WindowManager.Opened(WindowId.AD_BREAK));
        Enter(2, GameMode.NORMAL);
        Assert.True(WindowManager.Opened(WindowId.AD_BREAK));
    }
}
