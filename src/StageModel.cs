using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class StageRecord
{
    public int lv;      // 难度等级，模式 + 1
    public int stg;     // 关卡
    public int value;
}

/// <summary>
/// Each game's stage records, keyed by level and stage, saved in PlayerPrefs.
/// </summary>
public sealed class StageModel
{
    private static readonly StageModel _inst = new StageModel();

    public static StageModel inst
    {
        get { return _inst; }
    }

    private StageModel()
    {
    }

    /// <summary>
    /// Every record of the game, keyed "lv_stg"; empty when there is none.
    /// </summary>
    public Dictionary<string, StageRecord> GetAllRecord(GameName name)
    {
        string json = PlayerPrefs.GetString("StageRecord_" + name, string.Empty);
        return json.Length == 0 ? new Dictionary<string, StageRecord>() : JsonMapper.ToObject<Dictionary<string, StageRecord>>(json);
    }

    public void UpdateRecord(GameName name, int lv, int stg, int value)
    {
        Dictionary<string, StageRecord> records = GetAllRecord(name);
        records[lv + "_" + stg] = new StageRecord() { lv = lv, stg = stg, value = value };
        PlayerPrefs.SetString("StageRecord_" + name, JsonMapper.ToJson(records));
    }

    /// <summary>
    /// notify announces the change to the game's views.
    /// </summary>
    public void DeleteRecord(GameName name, int lv, int stg, bool notify)
    {
        Dictionary<string, StageRecord> records = GetAllRecord(name);
        if (records.Remove(lv + "_" + stg))
        {
            PlayerPrefs.SetString("StageRecord_" + name, JsonMapper.ToJson(records));
            if (notify)
            {
                Message.Send(MsgType.LB_GAME_INFO_UPDATE);
            }
        }
    }

    public bool HasPassed(GameName name, GameMode mode, int stage)
    {
        return GetAllRecord(name).ContainsKey(((int)mode + 1) + "_" + stage);
    }
}
