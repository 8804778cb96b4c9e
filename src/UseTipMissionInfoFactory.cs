using System;

/// <summary>
/// Starts a use-tip mission at stage 0 with a count of zero, stamped now.
/// </summary>
public class UseTipMissionInfoFactory : AbstractMissionInfoFactory {
    public override MissionInfo CreateMissionInfo(MissionData missionData) {
        return new MissionInfo() {
            stageIndex = 0,
            checkCount = 0,
            checkCountLastUpdateTime = DateTime.Now
        };
    }
}
