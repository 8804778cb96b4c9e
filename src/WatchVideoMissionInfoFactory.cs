using System;

/// <summary>
/// Starts a watch-video-ad mission at stage 0 with a count of zero, stamped now.
/// </summary>
public class WatchVideoMissionInfoFactory : AbstractMissionInfoFactory {
    public override MissionInfo CreateMissionInfo(MissionData missionData) {
        return new MissionInfo() {
            stageIndex = 0,
            checkCount = 0,
            checkCountLastUpdateTime = DateTime.Now
        };
    }
}
