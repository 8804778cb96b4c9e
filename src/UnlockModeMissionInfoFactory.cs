/*
 * Builds the starting progress record for a mission that counts unlocked paid modes. It starts at
 * stage 0, and the count is the number of coin-priced modes, across the game set, whose unlocked
 * stage count has reached their stage total. The game set is either the explicit ids in the
 * mission, or every game but DEF, narrowed by a -1 or -2 code. Modes that cost no coin are never
 * counted.
 */
using System;
using System.Collections.Generic;

public class UnlockModeMissionInfoFactory : AbstractMissionInfoFactory {
    public override MissionInfo CreateMissionInfo(MissionData missionData) {
        MissionInfo missionInfo = new MissionInfo();
        missionInfo.stageIndex = 0;
        missionInfo.checkCount = 0;
        // For explicit ids, the counts of all listed games are added together.
        if (missionData.lstSpecifiedGame[0] > 0) {
            for (int i = 0; i < missionData.lstSpecifiedGame.Count; i++) {
                missionInfo.checkCount += GetUnlockCount((GameName) missionData.lstSpecifiedGame[i]);
            }
        } else {
            List<GameName> lstGameName = new List<GameName>((GameName[]) Enum.GetValues(typeof(GameName)));
            lstGameName = lstGameName.FindAll((GameName gameName) => {
                return gameName != GameName.DEF;
            });
            // -1 keeps games that are not extend games and -2 keeps extend games; other
            // non-positive codes keep all of them.
            if (missionData.lstSpecifiedGame[0] == -1) {
                lstGameName = lstGameName.FindAll((GameName gameName) => {
                    return !LobbyUtils.IsExtendGame(gameName);
                });
            } else if (missionData.lstSpecifiedGame[0] == -2) {
                lstGameName = lstGameName.FindAll(LobbyUtils.IsExtendGame);
            }
            for (int i = 0; i < lstGameName.Count; i++) {
                missionInfo.checkCount += GetUnlockCount(lstGameName[i]);
            }
        }
        missionInfo.checkCountLastUpdateTime = DateTime.Now;
        return missionInfo;
    }

    /// <summary>
    /// Counts the fully unlocked paid modes of one game. Example: a game with modes priced 0, 100
    /// and 200, where the 100 mode has 12 of 12 stages unlocked and the 200 mode has 3 of 12, gives
    /// 1.
    /// </summary>
    private int GetUnlockCount(GameName gameName) {
        LobbyModel modelLobby = LobbyModel.inst;
        GameBrief gameBrief = modelLobby.GetGameBrief(gameName);
        int unlockCount = 0;
        for (int i = 0; i < gameBrief.arrInfos.Length; i++) {
            // Modes with no coin price are skipped, so free modes never count.
            if (gameBrief.arrInfos[i].unlockCoin <= 0) {
                continue;
            }
            if (modelLobby.GetUnlockCount(gameBrief.name, gameBrief.arrInfos[i].mode) >= gameBrief.arrInfos[i].stageNum) {
                unlockCount++;
            }
        }
        return unlockCount;
    }
}
