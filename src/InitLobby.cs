/*
 * Bootstraps lobby data once when the lobby object wakes, then opens the lobby and a bottom banner
 * frame. Awake runs one-time migrations guarded by PlayerPrefs flags, prunes stage records that
 * the current game config no longer covers, rebuilds the character's level and experience from
 * passed stages, and applies unlock rules. Start opens the lobby UI, creates the banner and
 * subscribes to level-up and preload-finished messages, which OnDestroy removes.
 */
using FairyGUI;
using UI.Common;
using UnityEngine;

public class InitLobby : MonoBehaviour
{
    private bool initialized = false;

    private UIFakeBannerFrame _frmFakeBanner;

    //初始化 unity 层内容
    void Awake()
    {


        if (!initialized)
        {
            initialized = true;

            //获取数据Model
            LobbyModel lobbyMod = LobbyModel.inst;
            StageModel stageMod = StageModel.inst;

            lobbyMod.Init4Dev();

            LobbyTypeManager.InitLobbyType();

            // Runs once per install, because the PlayerPrefs key is written right after and later
            // launches skip this block.
            if (!PlayerPrefs.HasKey("IsPassStageInit"))
            {
                LobbyUtils.InitAllPassStage();
                PlayerPrefs.SetInt("IsPassStageInit", 1);
            }

            // One-time rewrite of tangram records under its own flag. For each mode, stages 1
            // through that mode's pass count get UpdateRecord with a last argument of 0. The
            // record level is the mode's int value plus one, so mode 0 writes level 1.
            if(PlayerPrefs.GetInt("RepairedLevelBug1d6d1d7781", 0) == 0)
            {
                GameCfg gameCfg = lobbyMod.cfgGame;
                foreach (GameBrief brief in gameCfg.arrGameBrief)
                {
                    if (brief.name == GameName.TANGRAM)
                    {
                        foreach (LevelInfo info in brief.arrInfos)
                        {
                            int num = lobbyMod.GetPassStageNum(brief.name, info.mode);
                            for (int i = 1; i <= num; i++)
                            {
                                stageMod.UpdateRecord(brief.name, (int)(info.mode) + 1, i, 0);
                            }
                        }
                    }
                }
                PlayerPrefs.SetInt("RepairedLevelBug1d6d1d7781", 1);
            }

            GameCfg cfg = lobbyMod.cfgGame;
            foreach (GameBrief brief in cfg.arrGameBrief)
            {
                var records = stageMod.GetAllRecord(brief.name);
                if (records == null)
                {
                    continue;
                }

                // Removals are collected here and applied after the loop, because deleting from
                // the dictionary while it is being enumerated would throw.
                var toRemoves = new System.Collections.Generic.List<StageRecord>();

                foreach (var pair in records)
                {
                    // A record level above the configured mode count has no config. For example,
                    // with 3 modes and a record at level 4, the record is dropped and that mode's
                    // pass count, if above 0, is reset to 0.
                    if (pair.Value.lv > brief.arrInfos.Length)
                    {
                        // 旧的 已经 没有对应 数据 的 记录
                        toRemoves.Add(pair.Value);

                        if (lobbyMod.GetPassStageNum(brief.name, (GameMode)(pair.Value.lv - 1)) > 0)
                        {
                            lobbyMod.SavePassStageNum(brief.name, (GameMode)(pair.Value.lv - 1), 0, true);
                        }

                        continue;
                    }

                    LevelInfo lvInfo = brief.arrInfos[pair.Value.lv - 1];

                    // A stage beyond the mode's stage count is also dropped. With stageNum 100, a
                    // record at stage 120 is removed and a pass count of 110 is cut to 100; a pass
                    // count at or below 100 is kept.
                    if (pair.Value.stg > lvInfo.stageNum)
                    {
                        // 旧的 已经 没有对应 数据 的 记录
                        toRemoves.Add(pair.Value);

                        if (lobbyMod.GetPassStageNum(brief.name, (GameMode)(pair.Value.lv - 1)) > lvInfo.stageNum)
                        {
                            lobbyMod.SavePassStageNum(brief.name, (GameMode)(pair.Value.lv - 1), lvInfo.stageNum, true);
                        }

                        continue;
                    }
                }

                for (int i = 0; i < toRemoves.Count; i++)
                {
                    stageMod.DeleteRecord(brief.name, toRemoves[i].lv, toRemoves[i].stg, true);
                }
            }

            //任务数据初始化
            MissionManager.inst.Init();

            // 角色 经验值 等 数据 初始化

            CharModel charModel = CharModel.inst;

            // 以前 没有 角色系统 的 玩家 的 玩 游戏 经验 数据 初始化
            int totalExp = 0;
            // Experience is rebuilt from scratch: each game except DEF adds expPerLevel times its
            // pass count.
            GameName[] glist = (GameName[])System.Enum.GetValues(typeof(GameName));
            foreach(GameName name in glist)
            {
                if (name == GameName.DEF)
                {
                    continue;
                }

                GameBrief brief = lobbyMod.GetGameBrief(name);
                totalExp += brief.expPerLevel * lobbyMod.FetchPassCount(name);
            }

            int level = 1;
            // Walks the levels, subtracting each level's exp cost until the remainder is below the
            // next cost. With costs of 100 and 200 and a total of 250, level 1 takes 100 and
            // leaves 150; since 150 is below 200, the loop stops at level 2 with exp 150.
            for (; level <= charModel.maxLevel; level++)
            {
                if (totalExp < charModel.dicLevelData[level.ToString()].exp)
                {
                    break;
                }

                totalExp -= charModel.dicLevelData[level.ToString()].exp;
            }

            charModel.level = level;
            charModel.exp = totalExp;

            LobbyUtils.CheckLevelGameUnlock();

            // Players whose isFirstAwake is false get every game unlocked. The flag is set
            // regardless just after, so this never repeats and a first-awake player never receives
            // it.
            if (!charModel.isFirstAwake && PlayerPrefs.GetInt("OldPlayerGameFreeUnlock", 0) == 0)
            {
                foreach(GameName name in glist)
                {
                    if (name == GameName.DEF)
                    {
                        continue;
                    }

                    lobbyMod.SaveUnlockState(name, UnlockState.UNLOCK);
                }
            }
            PlayerPrefs.SetInt("OldPlayerGameFreeUnlock", 1);

            BrainModel.inst.InitBrainValue(lobbyMod);
        }
    }

    void Start()
    {
        LobbyUtils.OpenLobby();

        ShowFakeBanner();

        CharModel.inst.AddListener(CharEvent.LEVEL_UPDATE, OnCharLevelUpdate);

        Message.AddListener(MsgType.PRELOAD_FINISH, OnPreloadFinish);
    }

    void OnDestroy()
    {
        CharModel.inst.RemoveListener(CharEvent.LEVEL_UPDATE, OnCharLevelUpdate);
        Message.RemoveListener(MsgType.PRELOAD_FINISH, OnPreloadFinish);

        if (_frmFakeBanner != null)
        {
            _frmFakeBanner.Dispose();
            _frmFakeBanner = null;
        }
    }

    private void ShowFakeBanner()
    {
        if (_frmFakeBanner == null)
        {
            _frmFakeBanner = UIFakeBannerFrame.CreateInstance();
            // The banner sits at the bottom across the full width and follows the root's width and
            // bottom edge. It starts hidden while the preload window is open and is shown on
            // PRELOAD_FINISH.
            _frmFakeBanner.sortingOrder = 2000;
            GRoot.inst.AddChild(_frmFakeBanner);
            _frmFakeBanner.width = GRoot.inst.width;
            _frmFakeBanner.SetXY(0, GRoot.inst.height - _frmFakeBanner.height);
            _frmFakeBanner.AddRelation(GRoot.inst, RelationType.Width);
            _frmFakeBanner.AddRelation(GRoot.inst, RelationType.Bottom_Bottom);
            _frmFakeBanner.visible = !WindowManager.Opened(WindowId.PRELOAD);
        }
    }

    private void OnCharLevelUpdate(object obj)
    {
        LobbyUtils.CheckLevelGameUnlock();
    }

    private void OnPreloadFinish(object obj)
    {
        if(_frmFakeBanner != null)
        {
            _frmFakeBanner.visible = true;
        }
    }
}
