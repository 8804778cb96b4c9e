using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class CharLevelData
{
    public int exp;     // 升到下一级需要的经验
}

/// <summary>
/// The player: level and exp (worked out at each start), gold, theme and the special goods trigger.
/// </summary>
public sealed class CharModel
{
    private static readonly CharModel _inst = new CharModel();

    private readonly EventCenter<CharEvent> _events = new EventCenter<CharEvent>();
    private int _level;
    private int _exp;

    public static CharModel inst
    {
        get { return _inst; }
    }

    /// <summary>
    /// Exp needed to pass each level, keyed by the level's number.
    /// </summary>
    public Dictionary<string, CharLevelData> dicLevelData { get; private set; }

    private CharModel()
    {
        AssetManager.LoadTextAsset("bundle/levelData", (TextAsset textAsset) =>
        {
            dicLevelData = JsonMapper.ToObject<Dictionary<string, CharLevelData>>(textAsset.text);
        });
    }

    public int maxLevel
    {
        get { return dicLevelData.Count; }
    }

    public int level
    {
        get { return _level; }
        set
        {
            if (_level == value)
            {
                return;
            }
            _level = value;
            _events.Send(CharEvent.LEVEL_UPDATE, value);
        }
    }

    /// <summary>
    /// Progress into the current level; exp that reaches the level's threshold levels up.
    /// </summary>
    public int exp
    {
        get { return _exp; }
        set
        {
            _exp = value;
            while (_level >= 1 && _level <= maxLevel && _exp >= dicLevelData[_level.ToString()].exp)
            {
                _exp -= dicLevelData[_level.ToString()].exp;
                level = _level + 1;
            }
        }
    }

    /// <summary>
    /// True while the device holds no progress from an earlier play.
    /// </summary>
    public bool isFirstAwake
    {
        get { return LobbyModel.inst.FetchPassCount() == 0; }
    }

    public int gold
    {
        get { return PlayerPrefs.GetInt("gold", 0); }
    }

    public void AddGold(int count)
    {
        PlayerPrefs.SetInt("gold", gold + count);
        _events.Send(CharEvent.GOLD_UPDATE, gold);
    }

    /// <summary>
    /// Spends count gold when there is enough; false leaves the gold as it is.
    /// </summary>
    public bool SpendGold(int count)
    {
        if (gold < count)
        {
            return false;
        }
        PlayerPrefs.SetInt("gold", gold - count);
        _events.Send(CharEvent.GOLD_UPDATE, gold);
        return true;
    }

    public GameTheme gameTheme
    {
        get { return (GameTheme)PlayerPrefs.GetInt("gameTheme", (int)GameTheme.DEFAULT); }
        set
        {
            if (gameTheme == value)
            {
                return;
            }
            PlayerPrefs.SetInt("gameTheme", (int)value);
            _events.Send(CharEvent.GAME_THEME_CHANGE, value);
        }
    }

    public uint lastSpecGoodsTriggerTime
    {
        get { return uint.Parse(PlayerPrefs.GetString("lastSpecGoodsTriggerTime", "0")); }
    }

    public string lastSpecGoodsTriggerId
    {
        get { return PlayerPrefs.GetString("lastSpecGoodsTriggerId", string.Empty); }
    }

    public void UpdateLastSpecGoodsTriggerTime(uint time)
    {
        PlayerPrefs.SetString("lastSpecGoodsTriggerTime", time.ToString());
    }

    public void UpdateLastSpecGoodsTriggerId(string triggerId)
    {
        PlayerPrefs.SetString("lastSpecGoodsTriggerId", triggerId);
    }

    public void AddListener(CharEvent charEvent, Action<object> listener)
    {
        _events.AddListener(charEvent, listener);
    }

    public void RemoveListener(CharEvent charEvent, Action<object> listener)
    {
        _events.RemoveListener(charEvent, listener);
    }
}
