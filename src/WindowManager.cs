/*
 * Maps each window id to a window class and a content component, and tracks the windows open now,
 * at most one per id. Open replaces any window of the same id, constructs the class with the given
 * arguments, records it and shows it; WindowExtend.OnInit then builds its content through
 * CreateContentPane. Both dictionaries are static, so this state is shared by the whole game.
 */
using System;
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// Only ids with a registry entry can be opened; PRELOAD has none, so Open(PRELOAD) throws
/// KeyNotFoundException.
/// </summary>
public enum WindowId
{
    PRELOAD,
    LOBBY,
    GAME_MODE,
    GAME_STAGE,
    FINISH,
    MISSION,
    COIN_ACHIEVE,
    COIN_MOVE,
    ACHIEVEMENT_REWARD_MOVE,
    COIN_BACK,
    CONFIRM,
    ASK,
    CONTACT_US,
    AD_BREAK,
    AD_EARN_COIN,
    LANGUE,
    GM_INSTRUCTION,
    RATE_US,
    LB_EXTEND_GAME_ACTIVE,
    GAME_UNLOCK,
    LB_GAME_MODE_UNLOCK,
    LB_SEVENT_REWARD,
    ROULETTE3
}

/// <summary>
/// Opens windows by id: the registry gives each id its window class and the package component of
/// its content. One window is open per id; opening an open id closes the old one first.
/// </summary>
public static class WindowManager
{
    /// <summary>
    /// Registry entry: the window class to construct, plus the package and component of its content
    /// pane.
    /// </summary>
    private class WindowInfo
    {
        public Type type;
        public string package;
        public string component;

        public WindowInfo(Type type, string package, string component)
        {
            this.type = type;
            this.package = package;
            this.component = component;
        }
    }

    /// <summary>
    /// RATE_US, GAME_UNLOCK and several other ids reuse the AskWindow component, each with its own
    /// window class.
    /// </summary>
    private static readonly Dictionary<WindowId, WindowInfo> _dicWindowInfo = new Dictionary<WindowId, WindowInfo>()
    {
        { WindowId.LOBBY, new WindowInfo(typeof(LobbyWindow), UIPackageName.LOBBY, "LobbyFrame") },
        { WindowId.GAME_MODE, new WindowInfo(typeof(GameModeWindow), UIPackageName.LOBBY, "GameModeFrame") },
        { WindowId.GAME_STAGE, new WindowInfo(typeof(GameStageWindow), UIPackageName.LOBBY, "GameStageFrame") },
        { WindowId.FINISH, new WindowInfo(typeof(FinishWindow), UIPackageName.COMMON, "FinishFrame") },
        { WindowId.MISSION, new WindowInfo(typeof(MissionWindow), UIPackageName.MISSION, "MissionFrame") },
        { WindowId.COIN_ACHIEVE, new WindowInfo(typeof(CoinAchieveWindow), UIPackageName.COMMON, "CoinAchieveFrame") },
        { WindowId.COIN_MOVE, new WindowInfo(typeof(CoinEffectWindow), UIPackageName.COMMON, "CoinMoveFrame") },
        { WindowId.ACHIEVEMENT_REWARD_MOVE, new WindowInfo(typeof(AchievementEffectWindow), UIPackageName.COMMON, "AchievementRewardMoveFrame") },
        { WindowId.COIN_BACK, new WindowInfo(typeof(CoinBackWindow), UIPackageName.COMMON, "CoinBackFrame") },
        { WindowId.CONFIRM, new WindowInfo(typeof(ConfirmWindow), UIPackageName.COMMON, "ConfirmWindow") },
        { WindowId.ASK, new WindowInfo(typeof(AskWindow), UIPackageName.COMMON, "AskWindow") },
        { WindowId.CONTACT_US, new WindowInfo(typeof(ContactUsWindow), UIPackageName.COMMON, "ContactUsFrame") },
        { WindowId.AD_BREAK, new WindowInfo(typeof(AdBreakWindow), UIPackageName.COMMON, "AdBreakFrame") },
        { WindowId.AD_EARN_COIN, new WindowInfo(typeof(AdEarnCoinWindow), UIPackageName.COMMON, "AdEarnCoinFrame") },
        { WindowId.LANGUE, new WindowInfo(typeof(LangueWindow), UIPackageName.COMMON, "LangueWindow") },
        { WindowId.GM_INSTRUCTION, new WindowInfo(typeof(GMInstructionWindow), UIPackageName.COMMON, "GMInstructionFrame") },
        { WindowId.RATE_US, new WindowInfo(typeof(RateUsWindow), UIPackageName.COMMON, "AskWindow") },
        { WindowId.LB_EXTEND_GAME_ACTIVE, new WindowInfo(typeof(ExtendGameActiveWindow), UIPackageName.COMMON, "AskWindow") },
        { WindowId.GAME_UNLOCK, new WindowInfo(typeof(GameUnlockWindow), UIPackageName.COMMON, "AskWindow") },
        { WindowId.LB_GAME_MODE_UNLOCK, new WindowInfo(typeof(GameModeUnlockWindow), UIPackageName.COMMON, "AskWindow") },
        { WindowId.LB_SEVENT_REWARD, new WindowInfo(typeof(SevenRewardWindow), UIPackageName.COMMON, "AskWindow") },
        { WindowId.ROULETTE3, new WindowInfo(typeof(RouletteWindow), UIPackageName.COMMON, "RouletteFrame") },
    };

    private static readonly Dictionary<WindowId, WindowExtend> _dicOpened = new Dictionary<WindowId, WindowExtend>();

    /// <summary>
    /// Builds the window's class with args and shows it, inside parent when one is given, else on
    /// the root.
    /// </summary>
    public static WindowExtend Open(WindowId windowId, GComponent parent = null, params object[] args)
    {
        // Clears any window of this id, so the Add below never meets a duplicate key.
        Close(windowId);
        // args go to the registry class's constructor; none selects the parameterless one.
        WindowExtend window = (WindowExtend)Activator.CreateInstance(_dicWindowInfo[windowId].type, args);
        // Set before Show, because WindowExtend.OnInit reads it to build the content pane.
        window.windowId = windowId;
        // Recorded before Show, so code run while showing already sees the window through Opened
        // and GetWindow.
        _dicOpened.Add(windowId, window);
        if (parent != null)
        {
            parent.AddChild(window);
        }
        window.Show();
        return window;
    }

    public static bool Opened(WindowId windowId)
    {
        return _dicOpened.ContainsKey(windowId);
    }

    public static WindowExtend GetWindow(WindowId windowId)
    {
        WindowExtend window;
        return _dicOpened.TryGetValue(windowId, out window) ? window : null;
    }

    public static void Close(WindowId windowId)
    {
        WindowExtend window;
        if (!_dicOpened.TryGetValue(windowId, out window))
        {
            return;
        }
        // Removed before Dispose, so a Dispose that opens a window of the same id keeps the new one.
        _dicOpened.Remove(windowId);
        window.Hide();
        window.Dispose();
    }

    public static void Close(WindowExtend window)
    {
        WindowExtend opened;
        // Uses the registry only while it still holds this very window. Example: Open(CONFIRM)
        // gives A; a second Open(CONFIRM) disposes A and records B; a later A.Close() finds B
        // under the id, so B stays open and, since A is already disposed, nothing else happens.
        if (_dicOpened.TryGetValue(window.windowId, out opened) && opened == window)
        {
            Close(window.windowId);
        }
        else if (!window.isDisposed)
        {
            // A window the registry does not hold under its id is hidden and disposed directly,
            // leaving the registry untouched.
            window.Hide();
            window.Dispose();
        }
    }

    /// <summary>
    /// Closes the windows open when it is called; a window that one of their Disposes opens stays.
    /// </summary>
    public static void CloseAllWindow()
    {
        // Iterates a copy, since each Close removes from _dicOpened and changing a Dictionary
        // while enumerating it throws.
        foreach (WindowExtend window in new List<WindowExtend>(_dicOpened.Values))
        {
            Close(window);
        }
    }

    internal static GComponent CreateContentPane(WindowId windowId)
    {
        // Throws KeyNotFoundException for an id with no entry; the cast requires the created
        // object to be a GComponent.
        WindowInfo info = _dicWindowInfo[windowId];
        return (GComponent)UIPackage.CreateObject(info.package, info.component);
    }
}
