/*
 * Starts a complete-level-without-tip mission at stage 0 with a count of zero, stamped now.
 */
using System;

public class CompleteLevelUnuseTipMissionInfoFactory : AbstractMissionInfoFactory {
    public override MissionInfo CreateMissionInfo(MissionData missionData) {
        return new MissionInfo() {
            stageIndex = 0,
            checkCount = 0,
            checkCountLastUpdateTime = DateTime.Now
        };
    }
}
