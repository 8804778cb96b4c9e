/*
 * Starts a play-minutes mission at stage 0 with a count of zero, stamped now.
 */
using System;

public class GameMinuteMissionInfoFactory : AbstractMissionInfoFactory {
    public override MissionInfo CreateMissionInfo(MissionData missionData) {
        return new MissionInfo() {
            stageIndex = 0,
            checkCount = 0,
            checkCountLastUpdateTime = DateTime.Now
        };
    }
}
