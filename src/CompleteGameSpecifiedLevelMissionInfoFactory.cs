/*
 * Builds the starting progress record for a mission that asks for one level, in one mode, to be
 * passed in a set of games. The count is 1 if any game in the set has already passed that level,
 * and 0 otherwise. The level string "m_l" gives a one-based mode number and a level number. The
 * game set is either the explicit ids in the mission, or every game but DEF, narrowed by a -1 or
 * -2 code.
 */
using System;
using System.Collections.Generic;

public class CompleteGameSpecifiedLevelMissionInfoFactory : AbstractMissionInfoFactory {
    public override MissionInfo CreateMissionInfo(MissionData missionData) {
        // Example: "2_5" gives mode (GameMode)1, since the stored number is one-based, and level
        // 5.
        string[] arrSpecifiedLevel = missionData.specifiedLevel.Split('_');
        GameMode mode = (GameMode) (int.Parse(arrSpecifiedLevel[0]) - 1);
        int level = int.Parse(arrSpecifiedLevel[1]);
        MissionInfo missionInfo = new MissionInfo();
        missionInfo.stageIndex = 0;
        missionInfo.checkCount = 0;
        // For explicit ids, the count becomes 1 at the first listed game that has passed the
        // level.
        if (missionData.lstSpecifiedGame[0] > 0) {
            for (int i = 0; i < missionData.lstSpecifiedGame.Count; i++) {
                if (StageModel.inst.HasPassed((GameName) missionData.lstSpecifiedGame[i], mode, level)) {
                    missionInfo.checkCount = 1;
                    break;
                }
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
                if (StageModel.inst.HasPassed(lstGameName[i], mode, level)) {
                    missionInfo.checkCount = 1;
                    break;
                }
            }
        }
        missionInfo.checkCountLastUpdateTime = DateTime.Now;
        return missionInfo;
    }
}
