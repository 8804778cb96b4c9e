/// <summary>
/// Base for classes that build a new mission's starting progress record.
/// </summary>
public abstract class AbstractMissionInfoFactory {
    public abstract MissionInfo CreateMissionInfo(MissionData missionData);
}
