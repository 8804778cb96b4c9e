/*
 * Tests the game's dialog windows through WindowManager. Each test restarts the game, opens a
 * window with the arguments its frame reads, presses buttons by name through TestGame.Click, and
 * checks gold, logged Firebase events, the URL handed to the system and which windows remain open.
 * Content casts a window's content pane to its UI class, so a test can read that frame's fields.
 */
using System.Linq;
using Firebase.Analytics;
using FairyGUI;
using UI.Common;
using UnityEngine;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// An explicit cast, so a pane of another class throws InvalidCastException.
    /// </summary>
    private static T Content<T>(WindowId id) where T : GComponent
    {
        return (T)WindowManager.GetWindow(id).contentPane;
    }

    [Fact]
    public void CoinRewardPaysOnAnyCloseThenTheCoinsFly()
    {
        TestGame.Restart();
        EngineLoop.Run(1);      // Firebase's start completes on its own thread
        FirebaseAnalytics.loggedEvents.Clear();
        // The arguments after the id are the coin amount and the obtain type. Closing through
        // CloseAllWindow rather than btnReceive still pays the 30 coins, logs obtain_gold with the
        // type's name and opens the flying-coin window.
        WindowManager.Open(WindowId.COIN_ACHIEVE, null, 30, ObtainType.OT_MISSION_REWARD);
        Assert.Equal("+30", Content<UICoinAchieveFrame>(WindowId.COIN_ACHIEVE).txtContent.text);
        WindowManager.CloseAllWindow();
        Assert.Equal(30, CharModel.inst.gold);
        Assert.Equal("OT_MISSION_REWARD", FirebaseAnalytics.loggedEvents.Single(e => e.Key == "obtain_gold").Value[0].Value);
        Assert.True(WindowManager.Opened(WindowId.COIN_MOVE));

        bool called = false;
        // called becomes true only if the callback runs while COIN_ACHIEVE is still open. False
        // therefore means the callback ran after the close or did not run.
        WindowManager.Open(WindowId.COIN_ACHIEVE, null, 5, ObtainType.NONE, new System.Action(() => called = WindowManager.Opened(WindowId.COIN_ACHIEVE)));
        TestGame.Click("btnReceive");
        Assert.Equal(35, CharModel.inst.gold);
        Assert.False(called);
        // Gold goes from 30 to 35, and ObtainType.NONE adds no obtain_gold event, so the one from
        // the first reward is still the only one.
        Assert.Single(FirebaseAnalytics.loggedEvents, e => e.Key == "obtain_gold");
    }

    [Theory]
    [InlineData(WindowId.COIN_MOVE)]
    [InlineData(WindowId.ACHIEVEMENT_REWARD_MOVE)]
    public void CoinEffectsPlayWithSoundAndCloseThemselves(WindowId id)
    {
        TestGame.Restart();
        // The clip is cleared first, so finding coin_move proves that opening the window set it.
        SoundTool.inst.source.clip = null;
        WindowManager.Open(id);
        Assert.Equal("coin_move", SoundTool.inst.source.clip.name);
        // The window is still open at 0.5 s and gone by 1 s after opening.
        EngineLoop.Run(0.5f);
        Assert.True(WindowManager.Opened(id));
        EngineLoop.Run(0.5f);
        Assert.False(WindowManager.Opened(id));
    }

    [Fact]
    public void ConfirmAndAskRunTheirCallbacksAndClose()
    {
        TestGame.Restart();
        int confirmed = 0;
        Game.ShowConfirmWindow("Done", () => confirmed++);
        Assert.Contains("txtContent \"Done\"", GameHost.Describe());
        TestGame.Click("btnConfirm");
        Assert.Equal(1, confirmed);
        Assert.False(WindowManager.Opened(WindowId.CONFIRM));
        // With a null callback, the button still closes the window.
        Game.ShowConfirmWindow("No callback", null);
        TestGame.Click("btnConfirm");
        Assert.False(WindowManager.Opened(WindowId.CONFIRM));

        int cancelled = 0;
        for (int i = 0; i < 2; i++)
        {
            // Each round opens a fresh ask window, and only the pressed button's handler runs.
            // confirmed reaches 2 counting the earlier confirm window.
            AskWindow ask = (AskWindow)WindowManager.Open(WindowId.ASK, null, "Sure?");
            ask.onConfirm.Add(() => confirmed++);
            ask.onCancel.Add(() => cancelled++);
            TestGame.Click(i == 0 ? "btnConfirm" : "btnCancel");
            Assert.False(WindowManager.Opened(WindowId.ASK));
        }
        Assert.Equal(2, confirmed);
        Assert.Equal(1, cancelled);
    }

    [Fact]
    public void ContactUsHandsAMailToTheSystem()
    {
        TestGame.Restart();
        WindowManager.Open(WindowId.CONTACT_US);
        TestGame.Click("btnContactUs");
        // The subject is Feedback (identifier), percent-encoded: %20 is a space and %28 and %29
        // are the brackets. The body carries the language, here en_US.
        Assert.StartsWith("mailto:support@studio.example?subject=Feedback%20%28" + Application.identifier + "%29&body=", Application.lastOpenedURL);
        Assert.Contains("Language%3A%20en_US", Application.lastOpenedURL);
        Assert.False(WindowManager.Opened(WindowId.CONTACT_US));
    }

    [Fact]
    public void DialogsFollowAThemeChange()
    {
        TestGame.Restart();
        WindowManager.Open(WindowId.CONFIRM, null, "x", null);
        WindowManager.Open(WindowId.ASK, null, "x");
        WindowManager.Open(WindowId.CONTACT_US);
        WindowManager.Open(WindowId.COIN_ACHIEVE, null, 1, ObtainType.NONE);
        WindowManager.Open(WindowId.AD_EARN_COIN);
        // The theme is changed while all five windows are open. Each frame's ctrlTheme controller
        // (on btnPlay for the earn-coin frame) must follow without the window being reopened.
        CharModel.inst.gameTheme = GameTheme.CHRISTMAS;
        try
        {
            Assert.Equal("CHRISTMAS", Content<UIConfirmWindow>(WindowId.CONFIRM).ctrlTheme.selectedPage);
            Assert.Equal("CHRISTMAS", Content<UIAskWindow>(WindowId.ASK).ctrlTheme.selectedPage);
            Assert.Equal("CHRISTMAS", Content<UIContactUsFrame>(WindowId.CONTACT_US).ctrlTheme.selectedPage);
            Assert.Equal("CHRISTMAS", Content<UICoinAchieveFrame>(WindowId.COIN_ACHIEVE).ctrlTheme.selectedPage);
            Assert.Equal("CHRISTMAS", Content<UIAdEarnCoinFrame>(WindowId.AD_EARN_COIN).btnPlay.ctrlTheme.selectedPage);
        }
        finally
        {
            // Put back in finally, so a failed assertion does not leave CharModel on the Christmas
            // theme.
            CharModel.inst.gameTheme = GameTheme.DEFAULT;
        }
    }
}
