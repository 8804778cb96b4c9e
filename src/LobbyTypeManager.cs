/*
 * Translates the global lobby type into what the lobby shows: a frame state index, a lobby state
 * and, for single-game lobbies, a direct jump into that game at its last played mode. Unknown
 * types fall back to the all-games view.
 */
using UnityEngine;

public class LobbyTypeManager{
    public static void InitLobbyType()
    {
        
    }

    /// <summary>
    /// The index is 0 for the all-games lobby and 4, 5 and 6 for color fill, one line and sudoku;
    /// any other type gives 0.
    /// </summary>
    public static int GetLobbyFrameStateIndex()
    {
        switch (GlobalData.lobbyType)
        {
            case LobbyType.SELECT_ALL_GAME:
                return 0;
            case LobbyType.COLOR_FILL:
                return 4;
            case LobbyType.ONE_LINE:
                return 5;
            case LobbyType.SUDOKU:
                return 6;
            default:
                return 0;
        }
    }

    public static LobbyState GetLobbyState()
    {
        switch (GlobalData.lobbyType)
        {
            case LobbyType.SELECT_ALL_GAME:
                return LobbyState.ALL_GAME;
            case LobbyType.COLOR_FILL:
                return LobbyState.ONLY_COLORFILL;
            case LobbyType.ONE_LINE:
                return LobbyState.ONLY_ONELINE;
            case LobbyType.SUDOKU:
                return LobbyState.ONLY_SUKODU;
            default:
                return LobbyState.ALL_GAME;
        }
    }

    /// <summary>
    /// Only the three single-game types open a stage; SELECT_ALL_GAME and any other type leave the
    /// lobby as it is.
    /// </summary>
    public static void EnterGameByLobbyType()
    {
        switch (GlobalData.lobbyType)
        {
            case LobbyType.COLOR_FILL:

                GameMode modeColorFill = LobbyModel.inst.GetLastMode(GameName.COLOR_FILL);
                LobbyUtils.OpenGameStage(modeColorFill, GameName.COLOR_FILL);
                break;
            case LobbyType.ONE_LINE:
                GameMode modeOneLine = LobbyModel.inst.GetLastMode(GameName.ONE_LINE);
                LobbyUtils.OpenGameStage(modeOneLine, GameName.ONE_LINE);
                break;
            case LobbyType.SUDOKU:
                GameMode modeSudoKu = LobbyModel.inst.GetLastMode(GameName.SUDOKU);
                LobbyUtils.OpenGameStage(modeSudoKu, GameName.SUDOKU);
                break;
        }
    }
}
