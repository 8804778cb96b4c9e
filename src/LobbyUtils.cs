using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Lobby rules and navigation: pass and unlock checks, the lobby, mode and stage screens, and
/// entering a stage.
/// </summary>
public static class LobbyUtils
{
    public const string LOBBY_SCENE = "Lobby";

    private const int SCREEN_SORTING_ORDER = -1;

    /// <summary>
    /// Sets each mode's pass count from the stage records: the highest stage recorded.
    /// </summary>
    public static void InitAllPassStage()
    {
        LobbyModel lobbyMod = LobbyModel.inst;
        foreach (GameBrief brief in lobbyMod.cfgGame.arrGameBrief)
        {
            foreach (StageRecord record in StageModel.inst.GetAllRecord(brief.name).Values)
            {
                lobbyMod.SavePassStageNum(brief.name, (GameMode)(record.lv - 1), record.stg);
            }
        }
    }

    /// <summary>
    /// Unlocks every locked game whose unlock level the player has reached.
    /// </summary>
    public static void CheckLevelGameUnlock()
    {
        LobbyModel lobbyMod = LobbyModel.inst;
        foreach (GameBrief brief in lobbyMod.cfgGame.arrGameBrief)
        {
            if (brief.unlockLevel <= CharModel.inst.level && lobbyMod.GetUnlockState(brief.name) == UnlockState.LOCK)
            {
                lobbyMod.SaveUnlockState(brief.name, UnlockState.UNLOCK);
            }
        }
    }

    /// <summary>
    /// A game is an extend game when another game's brief names it as its extend game.
    /// </summary>
    public static bool IsExtendGame(GameName name)
    {
        foreach (GameBrief brief in LobbyModel.inst.cfgGame.arrGameBrief)
        {
            if (brief.name != name && brief.extendGame == name)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsCompleteAllLevel(GameName name)
    {
        foreach (LevelInfo info in LobbyModel.inst.GetGameBrief(name).arrInfos)
        {
            if (LobbyModel.inst.GetPassStageNum(name, info.mode) < info.stageNum)
            {
                return false;
            }
        }
        return true;
    }

    public static string GetGameName(GameName name)
    {
        return GameText._("GAME_" + name);
    }

    public static void OpenLobby()
    {
        OpenScreen(WindowId.LOBBY);
    }

    /// <summary>
    /// The lobby, mode and stage screens replace each other and lie under the dialogs, which stay
    /// open: a prompt opened just before the lobby scene loads stays over the lobby.
    /// </summary>
    private static void OpenScreen(WindowId windowId, params object[] args)
    {
        WindowManager.Close(WindowId.LOBBY);
        WindowManager.Close(WindowId.GAME_MODE);
        WindowManager.Close(WindowId.GAME_STAGE);
        WindowManager.Open(windowId, null, args).sortingOrder = SCREEN_SORTING_ORDER;
    }

    /// <summary>
    /// Leaves the game for the lobby scene, whose start opens the lobby.
    /// </summary>
    public static void GoToLobby()
    {
        SceneManager.LoadScene(LOBBY_SCENE);
    }

    public static void OpenGameMode(GameName name, GameMode mode = GameMode.DEF)
    {
        OpenScreen(WindowId.GAME_MODE, name, mode == GameMode.DEF ? LobbyModel.inst.GetLastMode(name) : mode);
    }

    /// <summary>
    /// DEF keeps the game or mode being played.
    /// </summary>
    public static void OpenGameStage(GameMode mode, GameName name = GameName.DEF)
    {
        OpenScreen(WindowId.GAME_STAGE, name == GameName.DEF ? GameSltInfo.name : name, mode == GameMode.DEF ? GameSltInfo.mode : mode);
    }

    /// <summary>
    /// Enters a stage; -1 and DEF keep the stage, mode or game being played.
    /// </summary>
    public static void JoinGame(int num, GameMode mode, GameName name, bool fromVideoClose)
    {
        GameSltInfo.num = num == -1 ? GameSltInfo.num : num;
        GameSltInfo.mode = mode == GameMode.DEF ? GameSltInfo.mode : mode;
        GameSltInfo.name = name == GameName.DEF ? GameSltInfo.name : name;
        LobbyModel.inst.SaveLastMode(GameSltInfo.name, GameSltInfo.mode);
        WindowManager.CloseAllWindow();
        GameManager.inst.ChangeGame(GameSltInfo.name, fromVideoClose);
    }

    /// <summary>
    /// Enters the next stage, or the next mode's first; onNone runs when there is none.
    /// </summary>
    public static void JoinNextStage(Action onNone, bool fromVideoClose)
    {
        LobbyModel lobbyMod = LobbyModel.inst;
        if (GameSltInfo.num < lobbyMod.GetLevelInfo(GameSltInfo.mode, GameSltInfo.name).stageNum)
        {
            JoinGame(GameSltInfo.num + 1, GameSltInfo.mode, GameSltInfo.name, fromVideoClose);
        }
        else if (lobbyMod.HasNextMode(GameSltInfo.mode))
        {
            JoinGame(1, GameSltInfo.mode + 1, GameSltInfo.name, fromVideoClose);
        }
        else if (onNone != null)
        {
            onNone();
        }
    }

    /// <summary>
    /// Starts again from the lobby scene with the texts of the language now chosen.
    /// </summary>
    public static void RestartGame()
    {
        WindowManager.CloseAllWindow();
        LangueModel.inst.Init();
        SceneManager.LoadScene(LOBBY_SCENE);
    }
}
