/*
 * Holds one mission definition as read from the JSON data, plus the lists parsed from its text
 * fields. ParseData must run before lstStage or lstSpecifiedGame are read. Until then both are
 * null. The name and desc properties look up the localized text for their ids.
 */
using System;
using System.Collections.Generic;

public class MissionData {
    public string id;   // 任务 id
    public string name_t;    // 名称多语言 id
    public string desc_t;    // 任务说明多语言 id
    public MissionCheckType checkType;   // 检查类型
    public string stageList;    // 任务阶段数组
    public string specifiedGame;    // 特定游戏，0：任意游戏 -1: 任意首版游戏 -2: 任意扩展游戏 sn1|sn2|sn3
    public string specifiedLevel;   // 特定关卡
    public int sort;

    /// <summary>
    /// Stages in order; a progress record's stageIndex indexes into this list.
    /// </summary>
    public List<MissionStageData> lstStage {
        get;
        private set;
    }

    /// <summary>
    /// Never empty after ParseData, because Split returns at least one part, so code may read
    /// element 0.
    /// </summary>
    public List<int> lstSpecifiedGame {
        get;
        private set;
    }

    public string name {
        get {
            return GameText._(name_t);
        }
    }

    public string desc {
        get {
            return GameText._(desc_t);
        }
    }

    /// <summary>
    /// Example: stageList "10-50|20-100" gives two stages, with targets 10 and 20 paying 50 and 100
    /// coins, and specifiedGame "3|7" gives [3, 7].
    /// </summary>
    public void ParseData() {
        lstStage = new List<MissionStageData>();
        string[] arrStage = stageList.Split('|');
        for (int i = 0; i < arrStage.Length; i++) {
            string[] arrCheck = arrStage[i].Split('-');
            lstStage.Add(new MissionStageData() {
                checkCount = int.Parse(arrCheck[0]),
                rewardCoin = int.Parse(arrCheck[1])
            });
        }
        lstSpecifiedGame = new List<int>();
        string[] arrSpecifiedGame = specifiedGame.Split('|');
        for (int i = 0; i < arrSpecifiedGame.Length; i++) {
            lstSpecifiedGame.Add(int.Parse(arrSpecifiedGame[i]));
        }
    }
}

public class MissionStageData {
    public int checkCount;    // 检查值
    public int rewardCoin;    // 奖励金币数
}
