/*
 * Holds the mission data asset path, a pass-count threshold, and the check types counted once per
 * day.
 */
using System.Collections.Generic;

public static class MissionDefine {
    public const string DATA_PATH = "bundle/missionData";

    public const int SHOW_ENTRANCE_IN_GAME_NEED_PASS = 10;

    public static readonly List<MissionCheckType> LST_DAY_ADD_MISSION = new List<MissionCheckType>() {
        MissionCheckType.LOGIN_DAY
    };
}
