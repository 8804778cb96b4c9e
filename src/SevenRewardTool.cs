using System;
using System.Globalization;
using LitJson;
using UnityEngine;

/// <summary>
/// The seven-day login reward: one claim a day, the day's coins from bundle/sevenReward.
/// </summary>
public sealed class SevenRewardTool
{
    private static readonly SevenRewardTool _inst = new SevenRewardTool();

    private int[] _arrReward;

    public static SevenRewardTool inst
    {
        get { return _inst; }
    }

    private SevenRewardTool()
    {
        AssetManager.LoadTextAsset("bundle/sevenReward", (TextAsset textAsset) =>
        {
            _arrReward = JsonMapper.ToObject<int[]>(textAsset.text);
        });
    }

    /// <summary>
    /// Days claimed so far.
    /// </summary>
    public int rewardDays
    {
        get { return PlayerPrefs.GetInt("SevenRewardDays", 0); }
    }

    /// <summary>
    /// Coins of the next day to claim.
    /// </summary>
    public int rewardCoin
    {
        get { return _arrReward[rewardDays]; }
    }

    /// <summary>
    /// True while fewer than seven days are claimed and none was claimed today.
    /// </summary>
    public bool IsGetReward()
    {
        if (rewardDays >= _arrReward.Length)
        {
            return false;
        }
        string lastDay = PlayerPrefs.GetString("SevenRewardLastDay", string.Empty);
        return lastDay.Length == 0 || !TimeTool.IsSameDay(DateTime.ParseExact(lastDay, "yyyy-MM-dd", CultureInfo.InvariantCulture), DateTime.Now);
    }

    /// <summary>
    /// Claims today's reward and gives its coins, or 0 when there is none to claim.
    /// </summary>
    public int ClaimReward()
    {
        if (!IsGetReward())
        {
            return 0;
        }
        int coin = rewardCoin;
        PlayerPrefs.SetInt("SevenRewardDays", rewardDays + 1);
        PlayerPrefs.SetString("SevenRewardLastDay", DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        return coin;
    }
}
