/// <summary>
/// Entry of one puzzle game. The puzzles are not part of this code: entering one announces the
/// entry with ENTER_GAME, and Dispose ends it so the same manager can enter again.
/// </summary>
public abstract class PuzzleGameEntry
{
    public bool isRunning { get; private set; }

    protected void Enter()
    {
        isRunning = true;
        Message.Send(MsgType.ENTER_GAME);
    }

    public void Dispose()
    {
        isRunning = false;
    }
}

public class ColorFillMain : PuzzleGameEntry
{
    public void LoadData()
    {
        Enter();
    }
}

public class OneLineManager : PuzzleGameEntry
{
    public void Start()
    {
        Enter();
    }
}

public class SudokuInit : PuzzleGameEntry
{
    public void Start()
    {
        Enter();
    }
}

public class PlumberInit : PuzzleGameEntry
{
    public void Start()
    {
        Enter();
    }
}

public class FillOneLineMain : PuzzleGameEntry
{
    public void LoadData()
    {
        Enter();
    }
}

public class MazeDashManager : PuzzleGameEntry
{
    public void Init()
    {
        Enter();
    }
}

public class TangramManager : PuzzleGameEntry
{
    public void Init()
    {
        Enter();
    }
}

public class FlowManager : PuzzleGameEntry
{
    public void Init()
    {
        Enter();
    }
}

public class BlockManager : PuzzleGameEntry
{
    public void Init()
    {
        Enter();
    }
}

public class EscapeManager : PuzzleGameEntry
{
    public void Init()
    {
        Enter();
    }
}

public class WeaveLineManager : PuzzleGameEntry
{
    public void Init()
    {
        Enter();
    }
}
