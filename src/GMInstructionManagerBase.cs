using System;

/// <summary>
/// GM console commands: "gold N" adds gold and "pass GAME MODE N" sets a pass count (GAME and
/// MODE by name or number). Each answers through SHOW_GM_LOG.
/// </summary>
public class GMInstructionManagerBase
{
    public virtual bool GMInstructionHandle(string gmInstruction)
    {
        string[] args = gmInstruction.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int num;
        if (args.Length == 2 && args[0] == "gold" && int.TryParse(args[1], out num))
        {
            CharModel.inst.AddGold(num);
            Message.Send(MsgType.SHOW_GM_LOG, "gold +" + num + " = " + CharModel.inst.gold);
            return true;
        }
        GameName game;
        GameMode mode;
        if (args.Length == 4 && args[0] == "pass" && Enum.TryParse(args[1], true, out game) && Enum.IsDefined(typeof(GameName), game)
            && Enum.TryParse(args[2], true, out mode) && LobbyModel.inst.GetGameBrief(game) != null
            && LobbyModel.inst.GetLevelInfo(mode, game) != null && int.TryParse(args[3], out num))
        {
            LobbyModel.inst.SavePassStageNum(game, mode, num, true);
            Message.Send(MsgType.SHOW_GM_LOG, "pass " + game + " " + mode + " = " + num);
            return true;
        }
        return false;
    }
}
