/*
 * Checks assorted systems: the default language taken from the system cultures, the language
 * picker, the GM console, the Christmas snow effect, the main-thread dispatcher, unit conversion,
 * the animation-exit message and the FairyGUI bindings. Tests that change state shared by the
 * whole process (the current cultures, the selected language, the game theme, the dispatcher
 * singleton, the content scale) restore it in finally blocks, because xUnit runs the other tests
 * in the same process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using FairyGUI;
using UnityEngine;
using Xunit;

public class SystemTests
{
    [Theory]
    [InlineData("zh-CN", "zh-CN", "zh_CN")]
    [InlineData("zh", "zh", "zh_CN")]
    [InlineData("zh-TW", "zh-TW", "zh_TW")]
    [InlineData("de-DE", "de-DE", "de")]
    [InlineData("ms-MY", "ms-MY", "ms")]
    [InlineData("fr-FR", "en-MY", "ms")]
    [InlineData("fr-FR", "fr-FR", "en_US")]
    public void DefaultLanguageFollowsTheSystem(string language, string region, string code)
    {
        CultureInfo ui = CultureInfo.CurrentUICulture;
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentUICulture = new CultureInfo(language);
        CultureInfo.CurrentCulture = new CultureInfo(region);
        try
        {
            Assert.Equal(code, LangueTool.GetSystemDefaultLangue());
        }
        finally
        {
            CultureInfo.CurrentUICulture = ui;
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void PickerSavesANewLanguageAndRestartsWithItsTexts()
    {
        TestGame.Restart();
        Assert.Equal("Missions", LangueModel.inst.Translation("COMMON_16"));
        // A key with no translation comes back unchanged.
        Assert.Equal("NO_SUCH_TEXT", LangueModel.inst.Translation("NO_SUCH_TEXT"));
        WindowManager.Open(WindowId.LANGUE);
        string screen = GameHost.Describe();
        // Splitting on the row name gives one more piece than there are rows, which means 14 rows.
        Assert.Equal(14, screen.Split("LangueRender").Length - 1);
        Assert.Contains("[13] LangueRender ctrlTheme=DEFAULT txtLangue \"العربية\"", screen);
        // The current language is selected on open.
        Assert.Equal(0, ((UI.Common.UILangueWindow)WindowManager.GetWindow(WindowId.LANGUE).contentPane).lstLangue.selectedIndex);

        CharModel.inst.gameTheme = GameTheme.CHRISTMAS;     // the rows follow the theme
        Assert.Contains("[0] LangueRender ctrlTheme=CHRISTMAS", GameHost.Describe());
        CharModel.inst.gameTheme = GameTheme.DEFAULT;

        TestGame.Click("LangueRender", 0);      // the current one: nothing happens
        Assert.True(WindowManager.Opened(WindowId.LANGUE));
        try
        {
            // Row 3 is Portuguese, which saves "pt", closes the picker and reopens the lobby with
            // the new texts.
            TestGame.Click("LangueRender", 3);
            Assert.Equal("pt", PlayerPrefs.GetString(LangueModel.PREFS_KEY_LANGUE));
            Assert.False(WindowManager.Opened(WindowId.LANGUE));
            Assert.True(WindowManager.Opened(WindowId.LOBBY));
            Assert.Equal("Missões", GameText.COMMON_16);
            Assert.Contains("btnMission \"Missões\"", GameHost.Describe());
        }
        finally
        {
            // English is restored even if an assert fails, and Init reloads its texts.
            LangueModel.inst.ChangeLangue("en_US");
            LangueModel.inst.Init();
        }
    }

    [Fact]
    public void GMConsoleRunsCommandsAndShowsAnswersNewestFirst()
    {
        TestGame.Restart();
        WindowManager.Open(WindowId.GM_INSTRUCTION);
        foreach (string command in new[] { "gold 50", "pass SUDOKU HARD 7", "fly away", "pass DEF NORMAL 3" })
        {
            GameHost.Execute("type txtGMInstruction " + command);
            TestGame.Click("btnOk");
            // The input box is cleared after every command, accepted or not.
            Assert.Equal(string.Empty, ((GTextInput)GameHost.Find("txtGMInstruction", 0)).text);
        }
        Assert.Equal(50, CharModel.inst.gold);
        Assert.Equal(7, LobbyModel.inst.GetPassStageNum(GameName.SUDOKU, GameMode.HARD));
        // Only the two valid commands answered, listed newest first; "fly away" and the pass for
        // DEF left no line.
        Assert.Equal("pass SUDOKU HARD = 7\ngold +50 = 50\n", GameHost.Find("txtContent", 0).text);
        TestGame.Click("btnClose");
        Assert.False(WindowManager.Opened(WindowId.GM_INSTRUCTION));
    }

    private static GameObject ThemeEffect()
    {
        // Reads GameObject's private static roots list by reflection to find the theme manager.
        List<GameObject> roots = (List<GameObject>)typeof(GameObject).GetField("roots", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        GameThemeEffectManager manager = roots.Select(go => go.GetComponent<GameThemeEffectManager>()).First(m => m != null);
        // Returns the manager's private effect object.
        return (GameObject)typeof(GameThemeEffectManager).GetField("_goEffect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
    }

    [Fact]
    public void ChristmasThemeShowsTheSnowEffectOverTheStage()
    {
        TestGame.Restart(() => CharModel.inst.gameTheme = GameTheme.CHRISTMAS);
        try
        {
            GameObject effect = ThemeEffect();
            Assert.Equal("snow_FX(Clone)", effect.name);
            Assert.Equal(5, effect.layer);
            // The effect is placed at the stage camera's position.
            Assert.Equal(StageCamera.main.transform.position, effect.transform.position);
            Renderer[] renderers = effect.GetComponentsInChildren<Renderer>();
            Assert.Equal(2, renderers.Length);
            Assert.All(renderers, r => Assert.Equal(2001, r.sortingOrder));
            Assert.All(renderers, r => Assert.Equal(5, r.gameObject.layer));

            Message.Send(MsgType.HIDE_GAME_THEME_EFFECT);
            Assert.False(effect.activeSelf);
            Message.Send(MsgType.SHOW_GAME_THEME_EFFECT);
            Assert.True(effect.activeSelf);

            CharModel.inst.gameTheme = GameTheme.DEFAULT;
            // Unity's == null is true for a destroyed object, so leaving the theme destroys the
            // effect.
            Assert.True(effect == null);
            CharModel.inst.gameTheme = GameTheme.CHRISTMAS;
            // Returning to the theme builds a new effect rather than reusing the old one.
            Assert.NotSame(effect, ThemeEffect());
        }
        finally
        {
            CharModel.inst.gameTheme = GameTheme.DEFAULT;
        }
    }

    [Fact]
    public void DispatcherRunsQueuedActionsOnTheNextUpdateInOrder()
    {
        TestGame.Start();
        List<int> ran = new List<int>();
        Thread worker = new Thread(() =>
        {
            UnityMainThreadDispatcher.Instance().Enqueue(() => ran.Add(1));
            UnityMainThreadDispatcher.Instance().Enqueue(() => ran.Add(2));
        });
        worker.Start();
        // Joining the worker makes sure both actions are queued before the checks run.
        worker.Join();
        Assert.Empty(ran);
        // Nothing runs until the next frame, and the actions then run in the order they were
        // queued.
        EngineLoop.RunFrame();
        Assert.Equal(new[] { 1, 2 }, ran);

        FieldInfo instance = typeof(UnityMainThreadDispatcher).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic);
        object dispatcher = instance.GetValue(null);
        // Clearing the singleton makes Instance throw; the saved instance is restored in finally.
        instance.SetValue(null, null);
        try
        {
            Assert.Contains("could not find the UnityMainThreadDispatcher", Assert.Throws<Exception>(() => UnityMainThreadDispatcher.Instance()).Message);
        }
        finally
        {
            instance.SetValue(null, dispatcher);
        }
    }

    [Fact]
    public void UnitConversionUsesTheScreenDpiAndTheContentScale()
    {
        // 101 pixels gives 50 from Pix2DP but 51 from Size2DP.
        Assert.Equal(50, UnitCvtUtil.Pix2DP(101));
        Vector2Int dp = UnitCvtUtil.Size2DP(new Vector2(101, 33));
        Assert.Equal(51, dp.x);
        Assert.Equal(17, dp.y);
        UIContentScaler.scaleFactor = 2;
        try
        {
            // With a content scale of 2, each FairyGUI size is doubled to actual pixels.
            Vector2 pix = UnitCvtUtil.FairyGUISize2ActualPix(new Vector2(100, 50));
            Assert.Equal(200, pix.x);
            Assert.Equal(100, pix.y);
        }
        finally
        {
            UIContentScaler.scaleFactor = 1;
        }
    }

    [Fact]
    public void AnimationExitSendsTheEffectName()
    {
        object sent = null;
        Action<object> onComplete = (object obj) => sent = obj;
        Message.AddListener(MsgType.ANIMATION_PLAY_COMPLETE, onComplete);
        GameObject go = new GameObject("fx");
        go.AddComponent<AnimationController>();
        // SendMessage calls OnAnimationExit with the effect name, which comes back as the payload
        // of ANIMATION_PLAY_COMPLETE.
        go.SendMessage("OnAnimationExit", "finish_star");
        Message.RemoveListener(MsgType.ANIMATION_PLAY_COMPLETE, onComplete);
        UnityEngine.Object.Destroy(go);
        Assert.Equal("finish_star", sent);
    }

    [Fact]
    public void EveryBindingIsBuiltFromItsPackageWithItsParts()
    {
        TestGame.Start();
        IEnumerable<Type> bindings = typeof(Core).Assembly.GetTypes()
            .Where(t => (t.Namespace == "UI.Common" || t.Namespace == "UI.Mission") && t.GetField("URL") != null);
        Assert.Equal(57, bindings.Count());
        foreach (Type type in bindings)
        {
            GObject obj = UIPackage.CreateObjectFromURL((string)type.GetField("URL").GetValue(null));
            Assert.IsType(type, obj);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (field.FieldType != typeof(object))
                {
                    // Every public instance field the type declares, other than those typed
                    // object, must be filled once the object is built from its URL.
                    Assert.True(field.GetValue(obj) != null, type.Name + "." + field.Name);
                }
            }
            obj.Dispose();
        }
    }
}
