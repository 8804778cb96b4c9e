/*
 * Singleton that loads mission definitions, keeps each mission's progress in PlayerPrefs, and pays
 * coin rewards one stage at a time. Init starts an asynchronous load. When it finishes, every
 * definition is parsed, and each mission gets a progress record: either restored from PlayerPrefs,
 * or built by the factory for its check type and saved. Two coroutines then credit day-add
 * missions and play minutes. Game code calls AddCheckCount to add progress, and
 * TryGetMissionReward to move a mission to its next stage. Both calls save the record and send a
 * message that the mission window listens for. All state is shared through MissionModel.inst.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public sealed class MissionManager {
    private static readonly MissionManager _inst = new MissionManager();
    /// <summary>
    /// Static, and set as soon as the load is requested, so a second Init does nothing, even if the
    /// load itself fails.
    /// </summary>
    private static bool _isInit = false;

    private MissionModel _modelMission;
    /// <summary>
    /// One factory per check type, created on first use and then reused; an unknown type caches
    /// null.
    /// </summary>
    private Dictionary<MissionCheckType, AbstractMissionInfoFactory> _dicMissionInfoFactory;

    private MissionManager() {
        _modelMission = MissionModel.inst;
        _dicMissionInfoFactory = new Dictionary<MissionCheckType, AbstractMissionInfoFactory>();
    }

    public static MissionManager inst {
        get { return _inst; }
    }

    public void Init() {
        if (!_isInit) {
            AssetManager.LoadTextAsset(MissionDefine.DATA_PATH, OnMissionDataLoadComplete);
            _isInit = true;
        }
    }

    private void OnMissionDataLoadComplete(TextAsset textAsset) {
        if (textAsset == null) {
            Debug.LogError("load mission data error!!!");
            return;
        }
        // The JSON is an object from mission id to definition. Each definition is parsed before
        // InitAllMissionInfo, because the factories read lstSpecifiedGame.
        _modelMission.dicMissionData = JsonMapper.ToObject<Dictionary<string, MissionData>>(textAsset.text);
        foreach (var item in _modelMission.dicMissionData) {
            var missionData = item.Value;
            missionData.ParseData();
        }
        InitAllMissionInfo();
        // Restores whether any reward was ever claimed; TryGetMissionReward writes this key.
        _modelMission.anyMissionReward = PlayerPrefs.GetInt("AnyMissionReward", 0) != 0;
        // The timers start only after definitions and progress exist, since both read them.
        Core.Inst.StartCoroutine(SecondUpdate());
        Core.Inst.StartCoroutine(MinuteUpdate());
    }

    private void InitAllMissionInfo() {
        _modelMission.dicMissionInfo = new Dictionary<string, MissionInfo>();
        foreach (var item in _modelMission.dicMissionData) {
            InitMissionInfo(item.Key);
        }
    }

    /// <summary>
    /// Returns the cached factory, or creates one for the type and caches it. For a type not in the
    /// switch, it logs an error and returns null.
    /// </summary>
    private AbstractMissionInfoFactory GetMissionInfoFactory(MissionCheckType missionCheckType) {
        AbstractMissionInfoFactory missionInfoFactory;
        if (_dicMissionInfoFactory.TryGetValue(missionCheckType, out missionInfoFactory)) {
            return missionInfoFactory;
        }
        switch (missionCheckType) {
            case MissionCheckType.GAME_MINUTE: {
                missionInfoFactory = new GameMinuteMissionInfoFactory();
                break;
            }
            case MissionCheckType.LOGIN_DAY: {
                missionInfoFactory = new LoginDayMissionInfoFactory();
                break;
            }
            case MissionCheckType.COMPLETE_LEVEL_UNUSE_TIP: {
                missionInfoFactory = new CompleteLevelUnuseTipMissionInfoFactory();
                break;
            }
            case MissionCheckType.UNLOCK_MODE: {
                missionInfoFactory = new UnlockModeMissionInfoFactory();
                break;
            }
            case MissionCheckType.USE_TIP: {
                missionInfoFactory = new UseTipMissionInfoFactory();
                break;
            }
            case MissionCheckType.COMPLETE_GAME_ANY_LEVEL: {
                missionInfoFactory = new CompleteGameAnyLevelMissionInfoFactory();
                break;
            }
            case MissionCheckType.COMPLETE_GAME_ALL_LEVEL: {
                missionInfoFactory = new CompleteGameAllLevelMissionInfoFactory();
                break;
            }
            case MissionCheckType.WATCH_VIDEO_AD: {
                missionInfoFactory = new WatchVideoMissionInfoFactory();
                break;
            }
            case MissionCheckType.COMPLETE_GAME_SPECIFIED_LEVEL: {
                missionInfoFactory = new CompleteGameSpecifiedLevelMissionInfoFactory();
                break;
            }
            default: {
                Debug.LogError("MissionManager.GetMissionManager : create mission manager fail!" +
                               "missionCheckType=" + missionCheckType);
                missionInfoFactory = null;
                break;
            }
        }
        _dicMissionInfoFactory.Add(missionCheckType, missionInfoFactory);
        return missionInfoFactory;
    }

    private void InitMissionInfo(string missionId) {
        MissionData missionData;
        if (_modelMission.dicMissionData.TryGetValue(missionId, out missionData)) {
            MissionInfo missionInfo;
            // Example: mission id "5" is saved under the key "MissionInfo5".
            string missionInfoKey = string.Format("MissionInfo{0}", missionId);
            // A saved record always wins, so a mission's factory runs only the first time that
            // mission is seen on this device.
            if (PlayerPrefs.HasKey(missionInfoKey)) {
                missionInfo = JsonMapper.ToObject<MissionInfo>(PlayerPrefs.GetString(missionInfoKey));
            } else {
                AbstractMissionInfoFactory missionInfoFactory = GetMissionInfoFactory(missionData.checkType);
                missionInfo = missionInfoFactory.CreateMissionInfo(missionData);
                // Saved at once, so the next start restores this record instead of building a new
                // one.
                PlayerPrefs.SetString(missionInfoKey, JsonMapper.ToJson(missionInfo));
            }
            _modelMission.dicMissionInfo.Add(missionId, missionInfo);
        }
    }

    /// <summary>
    /// Credits checkCount to every mission of the given check type that matches the caller's game
    /// and level. Each match is saved, an ad is preloaded if its stage is now claimable, and an
    /// update message is sent. Callers pass 0 for specifiedGame and null for specifiedLevel when no
    /// game or level applies.
    /// </summary>
    public void AddCheckCount(MissionCheckType checkType, int checkCount, int specifiedGame = 0, string specifiedLevel = null) {
        foreach (var item in _modelMission.dicMissionInfo) {
            MissionInfo missionInfo = item.Value;
            MissionData missionData;
            if (_modelMission.dicMissionData.TryGetValue(item.Key, out missionData)) {
                if (missionData.checkType != checkType) {
                    continue;
                }
                // A game filter applies only when the caller names a game. Example: a mission
                // listing [3, 7] skips game 5. A mission whose first entry is -1 skips extend
                // games, one whose first entry is -2 skips the others, and one with 0 takes any
                // game.
                if (specifiedGame > 0) {
                    if (missionData.lstSpecifiedGame[0] > 0 && missionData.lstSpecifiedGame.IndexOf(specifiedGame) == -1) {
                        continue;
                    }
                    bool isExtendGame = LobbyUtils.IsExtendGame((GameName) specifiedGame);
                    if ((missionData.lstSpecifiedGame[0] == -1 && isExtendGame) ||
                        (missionData.lstSpecifiedGame[0] == -2 && !isExtendGame)) {
                        continue;
                    }
                }
                // A mission with a level string counts only when the caller passes exactly the
                // same string, such as "2_5"; a mission without one takes any level.
                if (!string.IsNullOrEmpty(missionData.specifiedLevel) && missionData.specifiedLevel != specifiedLevel) {
                    continue;
                }
                // A day-add mission counts a day once, whichever of its kind was stale.
                if (MissionDefine.LST_DAY_ADD_MISSION.IndexOf(checkType) != -1 && TimeTool.IsSameDay(missionInfo.checkCountLastUpdateTime, DateTime.Now)) {
                    continue;
                }
                // There is no cap, so the count keeps growing past the current stage target, and
                // the extra carries into later stages.
                missionInfo.checkCount += checkCount;
                missionInfo.checkCountLastUpdateTime = DateTime.Now;
                PlayerPrefs.SetString(string.Format("MissionInfo{0}", item.Key), JsonMapper.ToJson(missionInfo));
                if (HasMissionReward(missionData.id)) {
                    ADTrader.inst.Load("scn_insert_quest");
                }
                // Sent once for each mission that was credited, so one call can send several
                // messages.
                Message.Send(MsgType.MISSION_CHECK_COUNT_UPDATE, null);
            }
        }
    }

    /// <summary>
    /// Returns false for an unknown id, a mission with no record, or one whose stages are all
    /// claimed. Otherwise it compares the count to the current stage's target. Example: targets
    /// [10, 20], with stageIndex 1 and a count of 22, gives true.
    /// </summary>
    public bool HasMissionReward(string missionId) {
        MissionData missionData;
        if (!_modelMission.dicMissionData.TryGetValue(missionId, out missionData)) {
            return false;
        }
        MissionInfo missionInfo;
        if (!_modelMission.dicMissionInfo.TryGetValue(missionId, out missionInfo)) {
            return false;
        }
        if (missionInfo.stageIndex >= missionData.lstStage.Count) {
            return false;
        }
        return missionInfo.checkCount >= missionData.lstStage[missionInfo.stageIndex].checkCount;
    }

    /// <summary>
    /// Returns true when at least one mission has a claimable stage.
    /// </summary>
    public bool HasRewardMission() {
        foreach (var item in _modelMission.dicMissionData) {
            if (HasMissionReward(item.Key)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Pays one stage and moves the record to the next one. The count is not reset, so a large
    /// count can make the next stage claimable at once. Example: stages (10, 50) and (20, 100) with
    /// a count of 25 pay 50 on the first call and 100 on the second.
    /// </summary>
    public bool TryGetMissionReward(string missionId, out int rewardCoin) {
        rewardCoin = 0;
        MissionData missionData;
        if (!_modelMission.dicMissionData.TryGetValue(missionId, out missionData)) {
            return false;
        }
        MissionInfo missionInfo;
        if (!_modelMission.dicMissionInfo.TryGetValue(missionId, out missionInfo)) {
            return false;
        }
        if (HasMissionReward(missionId)) {
            rewardCoin = missionData.lstStage[missionInfo.stageIndex].rewardCoin;
            // Only the first claim ever changes this flag, and it is saved so it survives
            // restarts.
            if (!_modelMission.anyMissionReward) {
                _modelMission.anyMissionReward = true;
                PlayerPrefs.SetInt("AnyMissionReward", 1);
            }
            missionInfo.stageIndex++;
            PlayerPrefs.SetString(string.Format("MissionInfo{0}", missionId), JsonMapper.ToJson(missionInfo));

            Message.Send(MsgType.MISSION_STAGE_UPDATE, null);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The inner loop claims stages of one mission until none is left to claim, since carried
    /// counts can complete several stages. Example: the case above adds 150 to allRewardCoin.
    /// </summary>
    public bool TryGetAllMissionReward(out int allRewardCoin) {
        allRewardCoin = 0;
        bool getReward = false;
        foreach (var item in _modelMission.dicMissionData) {
            int missionReward;
            while (TryGetMissionReward(item.Key, out missionReward)) {
                allRewardCoin += missionReward;
                getReward = true;
            }
        }
        return getReward;
    }

    /// <summary>
    /// Returns missions that have a record and stages left to claim, in dictionary order and
    /// unsorted.
    /// </summary>
    public List<MissionData> GetAllValidMissionData() {
        List<MissionData> lstMissionData = new List<MissionData>(_modelMission.dicMissionData.Values);
        lstMissionData = lstMissionData.FindAll((MissionData missionData) => {
            MissionInfo missionInfo;
            if (!_modelMission.dicMissionInfo.TryGetValue(missionData.id, out missionInfo)) {
                return false;
            }
            return missionInfo.stageIndex < missionData.lstStage.Count;
        });
        return lstMissionData;
    }

    /// 检查每日增加型的任务
    private void CheckDayAddMission() {
        // For each day-add mission last updated on an earlier day, this credits one to its whole
        // check type. Missions of that type already updated today are skipped by AddCheckCount, so
        // a day is not counted twice.
        foreach (var item in _modelMission.dicMissionData) {
            MissionData missionData = item.Value;
            if (MissionDefine.LST_DAY_ADD_MISSION.IndexOf(missionData.checkType) == -1) {
                continue;
            }
            MissionInfo missionInfo;
            if (!_modelMission.dicMissionInfo.TryGetValue(item.Key, out missionInfo)) {
                continue;
            }
            if (!TimeTool.IsSameDay(missionInfo.checkCountLastUpdateTime, DateTime.Now)) {
                AddCheckCount(missionData.checkType, 1);
            }
        }
    }

    /// <summary>
    /// Checks once at start, then once every second of real time, which does not depend on
    /// timeScale.
    /// </summary>
    private IEnumerator SecondUpdate() {
        CheckDayAddMission();
        yield return new WaitForSecondsRealtime(1);
        while (true) {
            CheckDayAddMission();
            yield return new WaitForSecondsRealtime(1);
        }
    }

    /// <summary>
    /// Credits one play minute to GAME_MINUTE missions after every 60 seconds of real time,
    /// starting one minute after load.
    /// </summary>
    private IEnumerator MinuteUpdate() {
        yield return new WaitForSecondsRealtime(60);
        while (true) {
            AddCheckCount(MissionCheckType.GAME_MINUTE, 1);
            yield return new WaitForSecondsRealtime(60);
        }
    }
}
