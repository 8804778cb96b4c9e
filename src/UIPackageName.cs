/// <summary>
/// Holds package name strings as constants: one per game, such as one line, color fill, sudoku and
/// plumber, plus shared ones for preload, common, lobby, mission, brain and SuperShare. Each value
/// is the CamelCase form of its constant's name, so callers refer to a package by constant rather
/// than by retyping the string.
/// </summary>
public class UIPackageName
{
    public const string PRELOAD         = "Preload";
    public const string COMMON          = "Common";
    public const string ONE_LINE        = "OneLine";
    public const string COLOR_FILL      = "ColorFill";
    public const string SUDOKU          = "Sudoku";
    public const string PLUMBER         = "Plumber";
    public const string MAZE_DASH       = "MazeDash";
    public const string TANGRAM         = "Tangram";
    public const string FLOW            = "Flow";
    public const string BLOCK           = "Block";
    public const string SUPERSHARE      = "SuperShare";
    public const string ESCAPE          = "Escape";
    public const string FILL_ONE_LINE   = "FillOneLine";
    public const string LOBBY           = "Lobby";
    public const string MISSION         = "Mission";
    public const string BRAIN           = "Brain";
    public const string WEAVE_LINE      = "WeaveLine";
}
