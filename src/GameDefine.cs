/// <summary>
/// The games; mission data refers to them by number.
/// </summary>
public enum GameName
{
    DEF = 0,
    COLOR_FILL = 1,
    ONE_LINE = 2,
    SUDOKU = 3,
    PLUMBER = 4,
    MAZE_DASH = 5,
    TANGRAM = 6,
    FLOW = 7,
    BLOCK = 8,
    FILL_ONE_LINE = 9,
    ESCAPE = 10,
    WEAVE_LINE = 11,
    ONE_LINE_EXTEND = 12,
    TANGRAM_SHAPES = 13,
    TANGRAM_CLASSIC = 14,
    FLOW_EXTEND = 15
}

/// <summary>
/// A game's difficulty; a stage record's level is the mode plus one.
/// </summary>
public enum GameMode
{
    DEF = -1,
    NORMAL = 0,
    HARD = 1
}

public enum UnlockState
{
    LOCK,
    UNLOCK
}

public enum GameTheme
{
    DEFAULT,
    CHRISTMAS
}

public enum CharEvent
{
    LEVEL_UPDATE,
    GAME_THEME_CHANGE,
    GOLD_UPDATE
}

public enum LobbyType
{
    SELECT_ALL_GAME,
    COLOR_FILL,
    ONE_LINE,
    SUDOKU
}

public enum LobbyState
{
    ALL_GAME,
    ONLY_COLORFILL,
    ONLY_ONELINE,
    ONLY_SUKODU
}

/// <summary>
/// What a mission counts; mission data refers to these by number.
/// </summary>
public enum MissionCheckType
{
    GAME_MINUTE = 1,
    LOGIN_DAY = 2,
    COMPLETE_LEVEL_UNUSE_TIP = 3,
    UNLOCK_MODE = 4,
    USE_TIP = 5,
    COMPLETE_GAME_ANY_LEVEL = 6,
    COMPLETE_GAME_ALL_LEVEL = 7,
    WATCH_VIDEO_AD = 8,
    COMPLETE_GAME_SPECIFIED_LEVEL = 9
}

/// <summary>
/// The stage being played: its game, mode and number.
/// </summary>
public static class GameSltInfo
{
    public static GameName name = GameName.DEF;
    public static GameMode mode = GameMode.NORMAL;
    public static int num;
}

public static class GlobalData
{
    public static LobbyType lobbyType = LobbyType.SELECT_ALL_GAME;
}
