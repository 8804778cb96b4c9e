/*
 * Works out brain values per game from the lobby's pass counts. InitBrainValue rebuilds them on
 * each call, weighting each stage passed by its mode number plus one.
 */
using System.Collections.Generic;

/// <summary>
/// Brain values: each stage passed counts its level (mode + 1), so a hard stage counts twice.
/// </summary>
public sealed class BrainModel
{
    private static readonly BrainModel _inst = new BrainModel();

    public static BrainModel inst
    {
        get { return _inst; }
    }

    public Dictionary<GameName, int> dicBrainValue { get; private set; }

    public int totalBrainValue { get; private set; }

    private BrainModel()
    {
        dicBrainValue = new Dictionary<GameName, int>();
    }

    public void InitBrainValue(LobbyModel lobby)
    {
        // Clearing first keeps repeated calls from adding to old totals.
        dicBrainValue.Clear();
        totalBrainValue = 0;
        foreach (GameBrief brief in lobby.cfgGame.arrGameBrief)
        {
            int value = 0;
            foreach (LevelInfo info in brief.arrInfos)
            {
                // For example, 3 stages passed in mode 0 and 2 in mode 1 give 3*1 + 2*2 = 7.
                value += lobby.GetPassStageNum(brief.name, info.mode) * ((int)info.mode + 1);
            }
            dicBrainValue[brief.name] = value;
            totalBrainValue += value;
        }
    }
}
