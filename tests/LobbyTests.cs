/*
 * Checks what the lobby builds from saved progress on restart: repaired stage records, a level
 * computed from passes, game unlocks, the path from lobby through the mode and stage lists into a
 * game, paid mode unlocks, and the first screen chosen by the lobby type. Each test starts from
 * TestGame.Restart, and its optional lambda writes the saved data that startup then reads. What
 * the lambda stores is therefore the older install being repaired or the player being tested.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void LobbyStartRepairsAnOlderInstall()
    {
        TestGame.Restart(() =>
        {
            StageModel stageMod = StageModel.inst;
            for (int i = 1; i <= 5; i++)
            {
                // Passes stages 1 to 5 of mode 1 with a value of 7.
                stageMod.UpdateRecord(GameName.COLOR_FILL, 1, i, 7);
            }
            stageMod.UpdateRecord(GameName.COLOR_FILL, 1, 25, 7);      // past the 20 stages
            stageMod.UpdateRecord(GameName.COLOR_FILL, 3, 1, 7);       // a mode no longer there
            // Only a pass count is saved for Tangram hard, with no stage records; the checks below
            // show that startup rebuilds the records from this count.
            LobbyModel.inst.SavePassStageNum(GameName.TANGRAM, GameMode.HARD, 2);
        });
        LobbyModel lobbyMod = LobbyModel.inst;

        Dictionary<string, StageRecord> records = StageModel.inst.GetAllRecord(GameName.COLOR_FILL);
        // Only the five in-range stages of the valid mode survive the repair.
        Assert.Equal(5, records.Count);
        Assert.Equal(20, lobbyMod.GetPassStageNum(GameName.COLOR_FILL, GameMode.NORMAL));
        Assert.Equal(0, lobbyMod.GetPassStageNum(GameName.COLOR_FILL, (GameMode)2));
        Assert.True(StageModel.inst.HasPassed(GameName.TANGRAM, GameMode.HARD, 2));
        // The rebuilt record is keyed mode_stage and carries a value of 0.
        Assert.Equal(0, StageModel.inst.GetAllRecord(GameName.TANGRAM)["2_1"].value);
        // 20 * 5 + 2 * 8 = 116 exp: levels 1 to 3 take 70, 46 is left.
        Assert.Equal(4, CharModel.inst.level);
        Assert.Equal(46, CharModel.inst.exp);
        // A player from before the unlock system gets every game.
        Assert.Equal(UnlockState.UNLOCK, lobbyMod.GetUnlockState(GameName.WEAVE_LINE));
        Assert.Equal(20 + 2 * 2, BrainModel.inst.totalBrainValue);
        Assert.NotNull(MissionModel.inst.dicMissionInfo);
    }

    [Fact]
    public void LevelComesFromPassesAndUnlocksGames()
    {
        TestGame.Restart(() =>
        {
            // With this flag already set, startup does not give every game away as it does for the
            // older install above, so unlocks follow the level.
            PlayerPrefs.SetInt("OldPlayerGameFreeUnlock", 1);
            LobbyModel.inst.SavePassStageNum(GameName.COLOR_FILL, GameMode.NORMAL, 5);
        });

        // Five normal passes at 5 exp each give 25; level 1 takes 10, which leaves level 2 with
        // 15.
        Assert.Equal(2, CharModel.inst.level);
        Assert.Equal(15, CharModel.inst.exp);
        Assert.Equal(UnlockState.UNLOCK, LobbyModel.inst.GetUnlockState(GameName.PLUMBER));
        Assert.Equal(UnlockState.LOCK, LobbyModel.inst.GetUnlockState(GameName.TANGRAM));

        // Reaching a level while playing unlocks its games.
        CharModel.inst.exp += 20;
        Assert.Equal(3, CharModel.inst.level);
        // Tangram unlocks as soon as the level rises, without a restart.
        Assert.Equal(UnlockState.UNLOCK, LobbyModel.inst.GetUnlockState(GameName.TANGRAM));
    }

    [Fact]
    public void NewPlayerGetsNoFreeUnlock()
    {
        TestGame.Restart();

        Assert.Equal(1, CharModel.inst.level);
        Assert.Equal(UnlockState.UNLOCK, LobbyModel.inst.GetUnlockState(GameName.COLOR_FILL));
        Assert.Equal(UnlockState.LOCK, LobbyModel.inst.GetUnlockState(GameName.TANGRAM));
        // A new install ends with the free-unlock flag set, so it never receives the free unlock
        // later.
        Assert.Equal(1, PlayerPrefs.GetInt("OldPlayerGameFreeUnlock"));
    }

    [Fact]
    public void LobbyToStageEntersTheGame()
    {
        TestGame.Restart();
        int entered = 0;
        // Counts ENTER_GAME messages to prove that only the unlocked stage click enters a game.
        System.Action<object> onEnter = (object obj) => entered++;
        Message.AddListener(MsgType.ENTER_GAME, onEnter);

        // Row 1 of the game list is One Line, as the checks below confirm.
        TestGame.Click("GameRender", 1);
        Assert.True(WindowManager.Opened(WindowId.GAME_MODE));
        TestGame.Click("ModeRender", 0);
        Assert.True(WindowManager.Opened(WindowId.GAME_STAGE));
        TestGame.Click("StageRender", 1);       // locked: nothing happens
        Assert.Equal(0, entered);
        TestGame.Click("StageRender", 0);
        // The listener is removed before the asserts so that a failure cannot leave it attached
        // for other tests.
        Message.RemoveListener(MsgType.ENTER_GAME, onEnter);

        Assert.Equal(1, entered);
        Assert.Equal(GameName.ONE_LINE, GameSltInfo.name);
        Assert.Equal(GameMode.NORMAL, GameSltInfo.mode);
        Assert.Equal(1, GameSltInfo.num);
        Assert.False(WindowManager.Opened(WindowId.GAME_STAGE));
        // Entering a game saves its mode as the last mode used.
        Assert.Equal(GameMode.NORMAL, LobbyModel.inst.GetLastMode(GameName.ONE_LINE));

        // A locked game's stage list stops after the five free stages, as the finish screen does.
        WindowManager.CloseAllWindow();     // the entry's ad break
        // Five passes make stage 6 the next stage; it is row index 5 in the list.
        LobbyModel.inst.SavePassStageNum(GameName.ESCAPE, GameMode.NORMAL, 5);
        LobbyUtils.OpenGameStage(GameMode.NORMAL, GameName.ESCAPE);
        EngineLoop.Run(GameHost.SETTLE_SECONDS);
        Assert.Contains("[5] StageRender \"6\" ctrlState=lock", GameHost.Describe());
        // The click on the locked row is ignored, so GameSltInfo.num keeps the 1 from the earlier
        // entry.
        TestGame.Click("StageRender", 5);
        Assert.Equal(1, GameSltInfo.num);
        LobbyModel.inst.SaveUnlockState(GameName.ESCAPE, UnlockState.UNLOCK);
        // The list is reopened after unlocking so that its rows are rebuilt with the new state.
        LobbyUtils.OpenGameStage(GameMode.NORMAL, GameName.ESCAPE);
        EngineLoop.Run(GameHost.SETTLE_SECONDS);
        TestGame.Click("StageRender", 5);
        Assert.Equal(6, GameSltInfo.num);
    }

    [Fact]
    public void PaidModeAsksToBeUnlocked()
    {
        // 500 gold covers the 300-coin hard mode unlock and leaves 200.
        TestGame.Restart(() => CharModel.inst.AddGold(500));
        TestGame.Click("GameRender", 0);
        TestGame.Click("ModeRender", 1);
        Assert.True(WindowManager.Opened(WindowId.LB_GAME_MODE_UNLOCK));

        // Mission "9" counts unlocked modes, so the unlock must raise it by exactly one.
        int unlockedModes = MissionModel.inst.dicMissionInfo["9"].checkCount;
        TestGame.Click("btnConfirm");
        Assert.Equal(200, CharModel.inst.gold);
        Assert.Equal(unlockedModes + 1, MissionModel.inst.dicMissionInfo["9"].checkCount);
        // Unlocking a mode opens all 20 of its stages.
        Assert.Equal(20, LobbyModel.inst.GetUnlockCount(GameName.COLOR_FILL, GameMode.HARD));
        Assert.True(WindowManager.Opened(WindowId.GAME_STAGE));
    }

    [Theory]
    [InlineData(LobbyType.SELECT_ALL_GAME, 0, LobbyState.ALL_GAME, GameName.DEF)]
    [InlineData(LobbyType.COLOR_FILL, 4, LobbyState.ONLY_COLORFILL, GameName.COLOR_FILL)]
    [InlineData(LobbyType.ONE_LINE, 5, LobbyState.ONLY_ONELINE, GameName.ONE_LINE)]
    [InlineData(LobbyType.SUDOKU, 6, LobbyState.ONLY_SUKODU, GameName.SUDOKU)]
    public void LobbyTypeGivesPageStateAndDirectEntry(LobbyType type, int page, LobbyState state, GameName game)
    {
        // A saved HARD last mode for Sudoku lets the direct-entry case show up in the stage
        // header.
        TestGame.Restart(() => LobbyModel.inst.SaveLastMode(GameName.SUDOKU, GameMode.HARD));
        GlobalData.lobbyType = type;
        try
        {
            Assert.Equal(page, LobbyTypeManager.GetLobbyFrameStateIndex());
            Assert.Equal(state, LobbyTypeManager.GetLobbyState());
            LobbyUtils.OpenLobby();
            EngineLoop.Run(1);
            Assert.Equal(game == GameName.DEF, WindowManager.Opened(WindowId.LOBBY));
            Assert.Equal(game != GameName.DEF, WindowManager.Opened(WindowId.GAME_STAGE));
        }
        finally
        {
            // The lobby type is a global static, so it is restored even if an assert fails.
            GlobalData.lobbyType = LobbyType.SELECT_ALL_GAME;
        }
        // The header is read after the restore, from the stage window that is already open.
        if (game == GameName.SUDOKU)
        {
            Assert.Contains("Sudoku - Hard", GameHost.Describe());
        }
    }
}
