using System;

/// <summary>
/// Starts a login-day mission at stage 0 with the current day already counted as 1.
/// </summary>
public class LoginDayMissionInfoFactory : AbstractMissionInfoFactory {
    public override MissionInfo CreateMissionInfo(MissionData missionData) {
        return new MissionInfo() {
            stageIndex = 0,
            checkCount = 1,
            checkCountLastUpdateTime = DateTime.Now
        };
    }
}
