/*
 * Singleton shared state for missions: definitions and progress by id, a saved claimed-any flag,
 * and a flag that limits the interstitial ad to one per window opening.
 */
using System.Collections.Generic;

public sealed class MissionModel {
    private static readonly MissionModel _inst = new MissionModel();

    public Dictionary<string, MissionData> dicMissionData;
    public Dictionary<string, MissionInfo> dicMissionInfo;

    public bool anyMissionReward;
    public bool needShowInsertAd;

    private MissionModel() {
    }

    public static MissionModel inst {
        get { return _inst; }
    }
}
