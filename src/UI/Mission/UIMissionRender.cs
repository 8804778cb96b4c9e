/*
 * One row of the mission list, showing the current stage's description, progress, reward coins and
 * a reward button. ConstructFromXML binds the child objects by name, and ConstructFromResource
 * then hooks the button. Setting missionData fills the row from the mission's current stage, and
 * hides the row if there is no record or no stage left. The reward button's controller index 1
 * means the stage is claimable. Clicking in that state claims one stage and shows the coins.
 * Clicking in any other state closes the mission window.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Mission {
    public class UIMissionRender : GComponent {
        private MissionModel _modelMission;
        private MissionData _missionData;

        public GTextField txtMissionDesc;
        public GProgressBar pgbMission;
        public UIOnceRewardBtn btnReward;
        public GTextField txtRewardCoin;

        public const string URL = "ui://boux33ehjg0oqfgo";

        public UIMissionRender() {
        }

        public override void ConstructFromResource() {
            base.ConstructFromResource();
            _modelMission = MissionModel.inst;
            btnReward.onClick.Add(OnRewardBtnClick);
        }

        public override void Dispose() {
            btnReward.onClick.Remove(OnRewardBtnClick);
            _modelMission = null;
            base.Dispose();
        }

        public MissionData missionData {
            get {
                return _missionData;
            }
            set {
                _missionData = value;
                MissionInfo missionInfo;
                // The getter returns the value just stored, so on a null value the check stops
                // before missionData.id is read.
                if (value == null || !_modelMission.dicMissionInfo.TryGetValue(missionData.id, out missionInfo)) {
                    visible = false;
                    return;
                }
                if (missionInfo.stageIndex >= missionData.lstStage.Count) {
                    visible = false;
                    return;
                }
                visible = true;
                MissionStageData missionStageData = missionData.lstStage[missionInfo.stageIndex];
                // The localized description is a format string: {0} is the stage target, {1} is
                // the name of the first listed game, or empty when no game is listed, and {2} is
                // the level string.
                txtMissionDesc.text = string.Format(missionData.desc, missionStageData.checkCount,
                    missionData.lstSpecifiedGame[0] > 0 ? LobbyUtils.GetGameName((GameName) missionData.lstSpecifiedGame[0]) : string.Empty,
                    missionData.specifiedLevel);
                // Example: a target of 10 and a count of 4 fill the bar to 4 of 10; a count above
                // the target is passed in as it stands.
                pgbMission.max = missionStageData.checkCount;
                pgbMission.value = missionInfo.checkCount;
                // The fill child is hidden at a count of zero.
                pgbMission.GetChild("bar").visible = missionInfo.checkCount > 0;
                btnReward.ctrlReward.SetSelectedIndex(MissionManager.inst.HasMissionReward(missionData.id) ? 1 : 0);
                txtRewardCoin.text = string.Format("+{0}", missionStageData.rewardCoin);
            }
        }

        private void OnRewardBtnClick(EventContext context) {
            // A row that is not claimable acts as a close button for the mission window.
            if (missionData == null || btnReward.ctrlReward.selectedIndex != 1) {
                WindowManager.Close(WindowId.MISSION);
                return;
            }
            int rewardCoin;
            // The claim sends MISSION_STAGE_UPDATE, which makes the window rebuild, and so this
            // row shows the next stage.
            MissionManager.inst.TryGetMissionReward(missionData.id, out rewardCoin);
            WindowManager.Open(WindowId.COIN_ACHIEVE, null, rewardCoin, ObtainType.OT_MISSION_REWARD);

            // Shares the model flag with the window's claim-all button, so only the first claim in
            // an opening shows the ad.
            if (_modelMission.needShowInsertAd) {
                AdLabor.ShowInterAd("scn_insert_quest", true);
                _modelMission.needShowInsertAd = false;
            }
        }

        public static UIMissionRender CreateInstance() {
            return (UIMissionRender) UIPackage.CreateObject("Mission", "MissionRender");
        }

        /// <summary>
        /// The child names must match the ones in the package component, or the casts fail.
        /// </summary>
        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);

            txtMissionDesc = (GTextField) this.GetChild("txtMissionDesc");
            pgbMission = (GProgressBar) this.GetChild("pgbMission");
            btnReward = (UIOnceRewardBtn) this.GetChild("btnReward");
            txtRewardCoin = (GTextField) this.GetChild("txtRewardCoin");
        }
    }
}
