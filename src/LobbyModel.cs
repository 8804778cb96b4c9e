using System;
using LitJson;
using UnityEngine;

/// <summary>
/// The game configuration and each game's saved progress: pass counts, unlock states, unlocked
/// stages and the last mode played.
/// </summary>
public sealed class LobbyModel
{
    private static readonly LobbyModel _inst = new LobbyModel();

    public static LobbyModel inst
    {
        get { return _inst; }
    }

    public GameCfg cfgGame { get; private set; }

    public bool isLastPlayComplete { get; private set; }

    public GameName[] arrGameShowOrder
    {
        get { return cfgGame.arrGameShowOrder; }
    }

    private LobbyModel()
    {
    }

    public void Init4Dev()
    {
        AssetManager.LoadTextAsset("bundle/gameCfg", (TextAsset textAsset) =>
        {
            cfgGame = JsonMapper.ToObject<GameCfg>(textAsset.text);
        });
    }

    public GameBrief GetGameBrief(GameName name)
    {
        return Array.Find(cfgGame.arrGameBrief, (GameBrief brief) => brief.name == name);
    }

    public LevelInfo GetLevelInfo(GameMode mode, GameName name)
    {
        return Array.Find(GetGameBrief(name).arrInfos, (LevelInfo info) => info.mode == mode);
    }

    public int GetPassStageNum(GameName name, GameMode mode)
    {
        return PlayerPrefs.GetInt("PassStageNum_" + name + "_" + mode, 0);
    }

    /// <summary>
    /// Only a higher count is kept, unless canLower is set.
    /// </summary>
    public void SavePassStageNum(GameName name, GameMode mode, int num, bool canLower = false)
    {
        if (!canLower && num <= GetPassStageNum(name, mode))
        {
            return;
        }
        PlayerPrefs.SetInt("PassStageNum_" + name + "_" + mode, num);
    }

    /// <summary>
    /// Stages passed in every game.
    /// </summary>
    public int FetchPassCount()
    {
        int count = 0;
        foreach (GameBrief brief in cfgGame.arrGameBrief)
        {
            count += FetchPassCount(brief.name);
        }
        return count;
    }

    public int FetchPassCount(GameName name)
    {
        int count = 0;
        foreach (LevelInfo info in GetGameBrief(name).arrInfos)
        {
            count += GetPassStageNum(name, info.mode);
        }
        return count;
    }

    public UnlockState GetUnlockState(GameName name)
    {
        return (UnlockState)PlayerPrefs.GetInt("UnlockState_" + name, (int)UnlockState.LOCK);
    }

    public void SaveUnlockState(GameName name, UnlockState state)
    {
        PlayerPrefs.SetInt("UnlockState_" + name, (int)state);
    }

    /// <summary>
    /// Stages unlocked in a mode: all of a free mode, none of a paid mode until it is bought.
    /// </summary>
    public int GetUnlockCount(GameName name, GameMode mode)
    {
        LevelInfo info = GetLevelInfo(mode, name);
        return PlayerPrefs.GetInt("UnlockCount_" + name + "_" + mode, info.unlockCoin > 0 ? 0 : info.stageNum);
    }

    public void SetUnlockCount(GameName name, GameMode mode, int count)
    {
        PlayerPrefs.SetInt("UnlockCount_" + name + "_" + mode, count);
    }

    /// <summary>
    /// Whether the game being played has a mode after the given one.
    /// </summary>
    public bool HasNextMode(GameMode mode)
    {
        return GetLevelInfo(mode + 1, GameSltInfo.name) != null;
    }

    public void SetLastPlayComplete(bool complete)
    {
        isLastPlayComplete = complete;
    }

    public GameMode GetLastMode(GameName name)
    {
        return (GameMode)PlayerPrefs.GetInt("LastMode_" + name, (int)GameMode.NORMAL);
    }

    public void SaveLastMode(GameName name, GameMode mode)
    {
        PlayerPrefs.SetInt("LastMode_" + name, (int)mode);
    }
}
