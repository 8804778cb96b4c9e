/*
 * Drives the finish screen through each of its outcomes. Every test resets the player with
 * NewPlayer, opens the screen through OpenFinish, clicks buttons by name, then checks open
 * windows, GameSltInfo, gold and logged analytics events. OpenFinish writes the game, mode and
 * stage into the static GameSltInfo before opening the window, so the screen and the next-stage
 * logic read the same selection. Gold, stage records and ad-trap counts carry over between steps
 * inside a test, so the order of steps matters: a second open of the same stage is what reaches
 * the trap's next count.
 */
using System;
using System.Linq;
using Ad;
using Firebase.Analytics;
using UI.Common;
using UnityEngine;
using Xunit;

public class FinishTests
{
    /// <summary>
    /// Opens the finish screen as a game does on a pass.
    /// </summary>
    private static UIFinishContentFrame OpenFinish(GameName game, GameMode mode, int stage)
    {
        GameSltInfo.name = game;
        GameSltInfo.mode = mode;
        GameSltInfo.num = stage;
        // Besides the game and stage, the window gets 30, the mode's enum value plus one, and the
        // current level and exp, so the level bar starts from the player's present state.
        WindowExtend window = WindowManager.Open(WindowId.FINISH, null, game, 30, (int)mode + 1, stage, CharModel.inst.level, CharModel.inst.exp);
        // Half a second of engine time lets the window finish opening before its content frame is
        // read.
        EngineLoop.Run(0.5f);
        // The content pane is cast to UIFinishFrame, so a different window type here throws
        // InvalidCastException instead of returning a frame.
        return ((UIFinishFrame)window.contentPane).frmContent;
    }

    private static void NewPlayer(int gold = 0)
    {
        // The lambda seeds the restarted player with two prefs and a gold amount; gold defaults to
        // 0, so most tests start with none.
        TestGame.Restart(() =>
        {
            PlayerPrefs.SetInt("SevenRewardDays", 7);
            PlayerPrefs.SetInt("isScored", 1);
            CharModel.inst.AddGold(gold);
        });
        // Resetting the FIRST_PASS_FINISH trap restarts its count, which the "second count" steps
        // in the tests rely on.
        AdTrap.inst.ResetCount(AD_TRAP_TYPE.FIRST_PASS_FINISH);
    }

    private static int NativeAdsShown()
    {
        // Counts ad_impression events that carry either native-ad source string. Tests take the
        // count before and after opening the screen to tell whether a native ad was shown.
        return FirebaseAnalytics.loggedEvents.Count(e => e.Key == "ad_impression" && e.Value.Any(p => p.Value as string == "admob_native" || p.Value as string == "fb_native"));
    }

    [Fact]
    public void FinishViewShowsVideoWhenTrappedAdWhileStagesRemainLevelAndTheme()
    {
        NewPlayer();
        // Both scenes are loaded and given a tenth of a second, so the video and native ads are
        // ready before the screen opens.
        ADTrader.inst.Load("scn_video_settle");
        ADTrader.inst.Load("scn_native_settle");
        EngineLoop.Run(0.1f);
        int adsShown = NativeAdsShown();
        UIFinishContentFrame frame = OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 20);
        // Index 0 is the bottom layout with only btnNextStage; index 1, checked below, adds the
        // video and roulette buttons.
        Assert.Equal(0, frame.frmBottom.ctrlState.selectedIndex);
        Assert.Contains("btnNextStage", GameHost.Describe());
        Assert.DoesNotContain("btnWatchVideo", GameHost.Describe());
        Assert.DoesNotContain("btnRoulette", GameHost.Describe());
        Assert.Equal(adsShown, NativeAdsShown());       // no stage left: no ad
        Assert.Equal("Lv.1", frame.frmLevel.txtLevel.text);
        // A level-1 bar holds 10 exp.
        Assert.Equal(10, frame.frmLevel.pgbLevel.max);

        frame = OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 3);     // the trap's second count
        Assert.Equal(1, frame.frmBottom.ctrlState.selectedIndex);
        Assert.Contains("btnWatchVideo \"+25\"", GameHost.Describe());
        Assert.Contains("btnRoulette", GameHost.Describe());
        Assert.Equal(adsShown + 1, NativeAdsShown());

        CharModel.inst.exp = 15;        // level 2 with 5 exp, after level 1 with 7
        // Starting from level 1 with 7 exp, the gain is the 3 exp still missing from level 1's 10,
        // plus the 5 exp now held at level 2, which gives 8.
        frame.frmLevel.ShowAddExpEffect(1, 7);
        Assert.Equal("Lv.2", frame.frmLevel.txtLevel.text);
        Assert.Equal("+8", frame.frmLevel.txtAddExp.text);
        Assert.Equal(5, frame.frmLevel.pgbLevel.value);

        // The theme change reaches both the frame's and the level bar's controllers without
        // reopening. It is set back to DEFAULT because the property persists into later tests.
        CharModel.inst.gameTheme = GameTheme.CHRISTMAS;
        Assert.Equal("CHRISTMAS", frame.ctrlTheme.selectedPage);
        Assert.Equal("CHRISTMAS", frame.frmLevel.pgbLevel.ctrlTheme.selectedPage);
        CharModel.inst.gameTheme = GameTheme.DEFAULT;
    }

    [Fact]
    public void NextStageGoesOnWithinAMode()
    {
        NewPlayer();
        OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 3);
        // Clicking next closes the finish window and moves stage 3 on to 4 inside the same mode.
        TestGame.Click("btnNextStage");
        Assert.False(WindowManager.Opened(WindowId.FINISH));
        Assert.Equal(4, GameSltInfo.num);
    }

    [Fact]
    public void LastNormalStageAsksForHardUnlessBought()
    {
        // With 400 gold, the hard-mode unlock costs 300 and leaves 100.
        NewPlayer(400);
        OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 20);
        TestGame.Click("btnNextStage");
        Assert.True(WindowManager.Opened(WindowId.LB_GAME_MODE_UNLOCK));
        // Cancelling the unlock prompt lands on the mode list rather than back on the finish
        // screen.
        TestGame.Click("btnCancel");
        Assert.True(WindowManager.Opened(WindowId.GAME_MODE));

        OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 20);
        TestGame.Click("btnNextStage");
        // The index 0 picks the first btnConfirm found on screen.
        TestGame.Click("btnConfirm", 0);
        Assert.Equal(100, CharModel.inst.gold);
        Assert.Equal(GameMode.HARD, GameSltInfo.mode);
        // Moving up to HARD starts again from stage 1.
        Assert.Equal(1, GameSltInfo.num);

        OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 20);       // bought: straight on
        TestGame.Click("btnNextStage");
        Assert.False(WindowManager.Opened(WindowId.LB_GAME_MODE_UNLOCK));
        Assert.Equal(GameMode.HARD, GameSltInfo.mode);
    }

    [Fact]
    public void NotEnoughCoinsSaysSoAndKeepsThePrompt()
    {
        // 100 gold is less than the 300 the unlock asks for.
        NewPlayer(100);
        OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 20);
        TestGame.Click("btnNextStage");
        TestGame.Click("btnConfirm", 0);
        Assert.True(WindowManager.Opened(WindowId.CONFIRM));
        Assert.True(WindowManager.Opened(WindowId.LB_GAME_MODE_UNLOCK));
        Assert.Contains("Not enough coins.", GameHost.Describe());
        // The failed confirm leaves the gold as it was, and the unlock prompt stays open under the
        // message.
        Assert.Equal(100, CharModel.inst.gold);
    }

    [Fact]
    public void LastHardStageOffersTheExtendGameThenAnEarlierUnplayedOne()
    {
        NewPlayer();
        // Finishing the last hard stage of ONE_LINE offers its extend game instead of a next
        // stage.
        OpenFinish(GameName.ONE_LINE, GameMode.HARD, 20);
        TestGame.Click("btnNextStage");
        Assert.True(WindowManager.Opened(WindowId.LB_EXTEND_GAME_ACTIVE));
        Assert.Contains("New puzzles unlocked: One Line Plus", GameHost.Describe());
        TestGame.Click("btnConfirm");
        Assert.Contains("\"One Line Plus\"", GameHost.Describe());

        // OpenFinish records no pass, so One Line still counts as unplayed at this point even
        // though it was finished above; only COLOR_FILL gets a record here.
        StageModel.inst.UpdateRecord(GameName.COLOR_FILL, 1, 1, 0);
        OpenFinish(GameName.SUDOKU, GameMode.HARD, 20);
        TestGame.Click("btnNextStage");
        Assert.Contains("You haven't tried One Line yet", GameHost.Describe());

        StageModel.inst.UpdateRecord(GameName.ONE_LINE, 1, 1, 0);
        OpenFinish(GameName.SUDOKU, GameMode.HARD, 20);     // nothing to offer: back to the stages
        TestGame.Click("btnNextStage");
        Assert.True(WindowManager.Opened(WindowId.GAME_STAGE));
    }

    [Fact]
    public void LockedGameGoesToTheLobbyAndItsUnlockPromptAfterStageFive()
    {
        // 250 gold covers the 200-coin Tangram unlock and leaves 50.
        NewPlayer(250);
        OpenFinish(GameName.TANGRAM, GameMode.NORMAL, 4);
        // Stages up to five stay free while Tangram is locked, so stage 4 simply moves on to 5.
        TestGame.Click("btnNextStage");
        Assert.Equal(5, GameSltInfo.num);

        OpenFinish(GameName.TANGRAM, GameMode.NORMAL, 5);
        TestGame.Click("btnNextStage");
        Assert.True(WindowManager.Opened(WindowId.GAME_UNLOCK));
        Assert.Contains("Unlock Tangram for 200 coins?", GameHost.Describe());
        TestGame.Click("btnConfirm");
        Assert.Equal(UnlockState.UNLOCK, LobbyModel.inst.GetUnlockState(GameName.TANGRAM));
        Assert.Equal(50, CharModel.inst.gold);
        Assert.True(WindowManager.Opened(WindowId.GAME_MODE));
    }

    [Fact]
    public void VideoGivesCoinsWithoutAnInterstitialAndRouletteSpinsForAPrize()
    {
        NewPlayer();
        ADTrader.inst.Load("scn_video_settle");
        // The interstitial scene is loaded so that the check below can show the video path opens
        // no ad break.
        ADTrader.inst.Load("scn_insert_game_start");
        EngineLoop.Run(0.1f);
        OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 3);
        OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 3);        // the trap's second count offers the video
        // Watching the video also moves on to the next stage, then opens a coin window that pays
        // 25 on receive.
        TestGame.Click("btnWatchVideo");
        Assert.Equal(4, GameSltInfo.num);
        Assert.False(WindowManager.Opened(WindowId.AD_BREAK));
        TestGame.Click("btnReceive");
        Assert.Equal(25, CharModel.inst.gold);

        EngineLoop.Run(0.5f);
        OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 4);
        OpenFinish(GameName.SUDOKU, GameMode.NORMAL, 4);
        TestGame.Click("btnRoulette");
        Assert.True(WindowManager.Opened(WindowId.ROULETTE3));
        TestGame.Click("btnSpin");
        Assert.False(WindowManager.Opened(WindowId.COIN_ACHIEVE));      // the wheel still turns
        // One second of engine time lets the wheel stop and the prize window open.
        EngineLoop.Run(1);
        TestGame.Click("btnReceive");
        // Subtracting the 25 from the video leaves the wheel prize, which must be one of the six
        // listed amounts.
        Assert.Contains(CharModel.inst.gold - 25, new[] { 10, 20, 30, 50, 80, 100 });
    }

    [Fact]
    public void HomeGoesToTheLobbyReplayEntersAgainAndClicksDuringAFadeAreIgnored()
    {
        NewPlayer();
        OpenFinish(GameName.SUDOKU, GameMode.HARD, 7);
        // GameHost.Click is used for both clicks with no engine time between them, so the home
        // click lands while replay's fade-out is still running.
        GameHost.Click(GameHost.Find("btnReplay", 0));
        GameHost.Click(GameHost.Find("btnHome", 0));        // during the fade-out: ignored
        EngineLoop.Run(1);
        // Only the replay took effect: the lobby stays closed and the same hard stage 7 is
        // selected again.
        Assert.False(WindowManager.Opened(WindowId.LOBBY));
        Assert.Equal(GameMode.HARD, GameSltInfo.mode);
        Assert.Equal(7, GameSltInfo.num);

        OpenFinish(GameName.SUDOKU, GameMode.HARD, 7);
        TestGame.Click("btnHome");
        Assert.True(WindowManager.Opened(WindowId.LOBBY));
    }
}
