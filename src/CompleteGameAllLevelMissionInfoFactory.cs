/*
 * Builds the starting progress record for a mission that needs every game in a set to have all its
 * levels complete. The record starts at stage 0, with a count of 1 when every game in the set is
 * already fully complete and 0 otherwise. The set is either the explicit game ids in the mission,
 * or every game but DEF, narrowed by the first entry's -1 or -2 code.
 */
using System;
using System.Collections.Generic;

public class CompleteGameAllLevelMissionInfoFactory : AbstractMissionInfoFactory {
    public override MissionInfo CreateMissionInfo(MissionData missionData) {
        MissionInfo missionInfo = new MissionInfo();
        missionInfo.stageIndex = 0;
        // Starts at 1 and drops to 0 at the first game that is not fully complete.
        missionInfo.checkCount = 1;
        // A positive first entry means the list holds explicit game ids, and each of them is
        // checked.
        if (missionData.lstSpecifiedGame[0] > 0) {
            for (int i = 0; i < missionData.lstSpecifiedGame.Count; i++) {
                if (!LobbyUtils.IsCompleteAllLevel((GameName) missionData.lstSpecifiedGame[i])) {
                    missionInfo.checkCount = 0;
                    break;
                }
            }
        } else {
            List<GameName> lstGameName = new List<GameName>((GameName[]) Enum.GetValues(typeof(GameName)));
            lstGameName = lstGameName.FindAll((GameName gameName) => {
                return gameName != GameName.DEF;
            });
            // -1 keeps only games that are not extend games and -2 keeps only extend games; any
            // other non-positive value, such as 0, keeps them all.
            if (missionData.lstSpecifiedGame[0] == -1) {
                lstGameName = lstGameName.FindAll((GameName gameName) => {
                    return !LobbyUtils.IsExtendGame(gameName);
                });
            } else if (missionData.lstSpecifiedGame[0] == -2) {
                lstGameName = lstGameName.FindAll(LobbyUtils.IsExtendGame);
            }
            for (int i = 0; i < lstGameName.Count; i++) {
                if (!LobbyUtils.IsCompleteAllLevel(lstGameName[i])) {
                    missionInfo.checkCount = 0;
                    break;
                }
            }
        }
        missionInfo.checkCountLastUpdateTime = DateTime.Now;
        return missionInfo;
    }
}
