using System;

public class MissionInfo {
    public int stageIndex;  // 阶段
    /// <summary>
    /// Cumulative across stages; claiming a stage does not reset it.
    /// </summary>
    public int checkCount;  // 当前阶段检查值
    public DateTime checkCountLastUpdateTime;   // checkCount 最近更新时间
}
