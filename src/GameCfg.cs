/// <summary>
/// The game configuration from bundle/gameCfg: a brief for every game and the lobby's order.
/// </summary>
public class GameCfg
{
    public GameBrief[] arrGameBrief;
    public GameName[] arrGameShowOrder;
}

public class GameBrief
{
    public GameName name;
    public LevelInfo[] arrInfos;
    public int expPerLevel;     // 每通过一关的经验
    public GameName extendGame; // 扩展游戏，没有时为自己
    public int unlockLevel;     // 解锁需要的角色等级
    public int unlockCoin;      // 提前解锁需要的金币
}

public class LevelInfo
{
    public GameMode mode;
    public int stageNum;
    public int unlockCoin;      // 解锁该难度的金币，0 为免费
}
