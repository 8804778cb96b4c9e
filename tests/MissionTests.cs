/*
 * Exercises mission progress: the factories that build each mission's starting count from saved
 * data, MissionManager.AddCheckCount with its game and level filters, the missions driven by time,
 * and the mission window's listing, claims and ad. Infos and Data read MissionModel's
 * dictionaries, which are keyed by mission id strings. Reset zeroes every MissionInfo after a
 * restart, so each test's counts start from a known state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MissionTests
{
    private static Dictionary<string, MissionInfo> Infos
    {
        get { return MissionModel.inst.dicMissionInfo; }
    }

    private static MissionData Data(string id)
    {
        return MissionModel.inst.dicMissionData[id];
    }

    /// <summary>
    /// A new install with every mission's progress back at its start.
    /// </summary>
    private static void Reset()
    {
        TestGame.Restart();
        foreach (MissionInfo info in Infos.Values)
        {
            info.stageIndex = 0;
            info.checkCount = 0;
            // Stamping the current time keeps the login-day mission from counting a new day,
            // unless a test moves the stamp back.
            info.checkCountLastUpdateTime = DateTime.Now;
        }
    }

    [Fact]
    public void FactoriesStartFromSavedProgress()
    {
        Reset();
        Assert.Equal(12, MissionModel.inst.dicMissionData.Count);
        // The login-day factory counts the current login, so it starts at 1.
        Assert.Equal(1, new LoginDayMissionInfoFactory().CreateMissionInfo(Data("1")).checkCount);

        MissionData master = Data("11");        // every stage of ONE_LINE
        Assert.Equal(0, new CompleteGameAllLevelMissionInfoFactory().CreateMissionInfo(master).checkCount);
        LobbyModel.inst.SavePassStageNum(GameName.ONE_LINE, GameMode.NORMAL, 20);
        // Passing only the normal mode is not enough; the count becomes 1 once both modes have all
        // 20 passes.
        Assert.Equal(0, new CompleteGameAllLevelMissionInfoFactory().CreateMissionInfo(master).checkCount);
        LobbyModel.inst.SavePassStageNum(GameName.ONE_LINE, GameMode.HARD, 20);
        Assert.Equal(1, new CompleteGameAllLevelMissionInfoFactory().CreateMissionInfo(master).checkCount);

        MissionData challenge = Data("12");     // stage 15 of TANGRAM's hard mode
        Assert.Equal(0, new CompleteGameSpecifiedLevelMissionInfoFactory().CreateMissionInfo(challenge).checkCount);
        // Mode 2, stage 15 is the record the mission tracks as "2_15".
        StageModel.inst.UpdateRecord(GameName.TANGRAM, 2, 15, 0);
        Assert.Equal(1, new CompleteGameSpecifiedLevelMissionInfoFactory().CreateMissionInfo(challenge).checkCount);

        LobbyModel.inst.SetUnlockCount(GameName.SUDOKU, GameMode.HARD, 20);
        LobbyModel.inst.SetUnlockCount(GameName.FLOW, GameMode.HARD, 20);
        // Each game with a fully unlocked hard mode adds one, which gives 2 here.
        Assert.Equal(2, new UnlockModeMissionInfoFactory().CreateMissionInfo(Data("9")).checkCount);
    }

    [Fact]
    public void AddCheckCountFiltersByGameAndLevel()
    {
        Reset();
        MissionManager manager = MissionManager.inst;
        manager.AddCheckCount(MissionCheckType.COMPLETE_GAME_ANY_LEVEL, 1, (int)GameName.SUDOKU);
        manager.AddCheckCount(MissionCheckType.COMPLETE_GAME_ANY_LEVEL, 1, (int)GameName.ONE_LINE_EXTEND);
        Assert.Equal(2, Infos["3"].checkCount);     // any game
        Assert.Equal(1, Infos["4"].checkCount);     // -1: first-version games
        Assert.Equal(1, Infos["5"].checkCount);     // -2: extend games
        Assert.Equal(1, Infos["6"].checkCount);     // COLOR_FILL or SUDOKU

        // "1_15" is the normal-mode stage, so the hard-mode mission ignores it.
        manager.AddCheckCount(MissionCheckType.COMPLETE_GAME_SPECIFIED_LEVEL, 1, (int)GameName.TANGRAM, "1_15");
        Assert.Equal(0, Infos["12"].checkCount);
        manager.AddCheckCount(MissionCheckType.COMPLETE_GAME_SPECIFIED_LEVEL, 1, (int)GameName.TANGRAM, "2_15");
        Assert.Equal(1, Infos["12"].checkCount);

        // Counting goes on past the stage target.
        manager.AddCheckCount(MissionCheckType.COMPLETE_GAME_SPECIFIED_LEVEL, 2, (int)GameName.TANGRAM, "2_15");
        Assert.Equal(3, Infos["12"].checkCount);
        // A reward is claimable once the count reaches the stage target, even after it has gone
        // past it.
        Assert.True(manager.HasMissionReward("12"));
    }

    [Fact]
    public void LoginDayOnceADayAndGameMinuteEachMinute()
    {
        Reset();
        // Moving the stamp back a day makes the next update count a new login day.
        Infos["1"].checkCountLastUpdateTime = DateTime.Now.AddDays(-1);
        EngineLoop.Run(2);
        Assert.Equal(1, Infos["1"].checkCount);

        int minutes = Infos["2"].checkCount;
        // Sixty one-second frames make up one minute of play, adding exactly one to the minute
        // mission while the login day stays at 1.
        for (int i = 0; i < 60; i++)
        {
            EngineLoop.RunFrame(1);
        }
        Assert.Equal(minutes + 1, Infos["2"].checkCount);
        Assert.Equal(1, Infos["1"].checkCount);
    }

    [Fact]
    public void MissionWindowListsClaimsAndShowsTheInsertAdOnce()
    {
        Reset();
        ADTrader.inst.Load("scn_insert_quest");
        EngineLoop.Run(0.1f);
        Infos["3"].checkCount = 25;     // covers the targets 5 and 20
        Infos["9"].checkCount = 1;
        Infos["1"].stageIndex = 3;      // every stage claimed: not listed
        Data("11").sort = 13;           // listed after the Tangram mission

        TestGame.Click("btnMission");
        Assert.True(WindowManager.Opened(WindowId.MISSION));
        string screen = GameHost.Describe();
        Assert.DoesNotContain("Log in on", screen);
        // Rows follow each mission's sort value, so the 10-minute mission comes before the 5-stage
        // one.
        Assert.True(screen.IndexOf("Play for 10 minutes") < screen.IndexOf("Pass 5 stages\""));

        TestGame.Click("btnReward", 7);     // UNLOCK_MODE, the eighth row
        Assert.True(WindowManager.Opened(WindowId.COIN_ACHIEVE));
        // The first single claim also opens the quest interstitial loaded above.
        Assert.True(WindowManager.Opened(WindowId.AD_BREAK));
        WindowManager.Close(WindowId.AD_BREAK);
        TestGame.Click("btnReceive");
        Assert.Equal(50, CharModel.inst.gold);
        // The gold header updates together with the gold itself.
        Assert.Contains("frmCoin txtCoin \"50\"", GameHost.Describe());      // the header follows the gold

        TestGame.Click("btnAllReward");
        // Claim-all opens no second ad and pays the remaining ready rewards through one coin
        // window.
        Assert.False(WindowManager.Opened(WindowId.AD_BREAK));
        TestGame.Click("btnReceive");
        Assert.Equal(50 + 20 + 50, CharModel.inst.gold);
        // Both stages of mission 3 have now been claimed.
        Assert.Equal(2, Infos["3"].stageIndex);
        UI.Mission.UIMissionFrame frame = (UI.Mission.UIMissionFrame)WindowManager.GetWindow(WindowId.MISSION).contentPane;
        Assert.False(frame.btnAllReward.enabled);

        // Progress while the window is open refreshes it.
        MissionManager.inst.AddCheckCount(MissionCheckType.WATCH_VIDEO_AD, 1);
        // A tenth of a second lets the open window pick up the new progress and re-enable
        // claim-all.
        EngineLoop.Run(0.1f);
        Assert.True(frame.btnAllReward.enabled);
        string refreshed = GameHost.Describe();
        // The shared MissionData sort is put back for later tests; the order checked below comes
        // from the screen captured beforehand, while the sort was still 13.
        Data("11").sort = 11;
        Assert.True(refreshed.IndexOf("2_15 of Tangram") < refreshed.IndexOf("every stage of One Line"));

        TestGame.Click("btnReward", 1);     // nothing ready: closes the window
        Assert.False(WindowManager.Opened(WindowId.MISSION));
    }
}
