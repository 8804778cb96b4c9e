/*
 * Full-screen modal window that lists, in a virtual list, the missions that still have stages to
 * claim, sorted by their sort field. OnInit sets up the model, then the view, then the controls,
 * because the view needs the sorted list. Dispose undoes them in reverse order. Mission messages
 * only set a flag, and a per-frame coroutine rebuilds the list and the claim-all button once when
 * that flag is set, so several messages in one frame cause one rebuild. needShowInsertAd is set on
 * each opening and cleared by the first claim, whether made here or from a row, so at most one
 * interstitial shows per opening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;

public class MissionWindow : CoinBackWindow {
    private MissionModel _modelMission;
    private List<MissionData> _lstShowMissionData;
    private bool _needRefreshMissionInfo;

    private UI.Mission.UIMissionFrame _frmMission;

    private UnityEngine.Coroutine _updateCoroutine;

    public MissionWindow() {
        modal = true;
        fitType = FitScreen.FullScreen;
    }

    protected override void OnInit() {
        base.OnInit();
        InitModel();
        InitView();
        InitControl();
    }

    public override void Dispose() {
        DisposeControl();
        DisposeView();
        DisposeModel();
        base.Dispose();
    }

    private void InitModel() {
        _modelMission = MissionModel.inst;
        // Reset on every opening, so the first claim in this window can show an interstitial.
        _modelMission.needShowInsertAd = true;
        _lstShowMissionData = MissionManager.inst.GetAllValidMissionData();
        // The refresh in Update sorts its new list the same way.
        _lstShowMissionData.Sort((missionData1, missionData2) => {
            return missionData1.sort.CompareTo(missionData2.sort);
        });
    }

    private void DisposeModel() {
        _lstShowMissionData.Clear();
        _lstShowMissionData = null;
        _modelMission = null;
    }

    private void InitView() {
        _frmMission = contentPane as UI.Mission.UIMissionFrame;
        _modalBG.txtTitle.text = GameText.COMMON_16;
        // Gives the top strip 60 units of height on devices with a screen notch, and none on
        // others.
        _frmMission.imgBangs.height = PlatformTool.hasBangs ? 60 : 0;
        _frmMission.btnAllReward.enabled = MissionManager.inst.HasRewardMission();

        // Virtual mode creates only the visible rows and calls RenderMissionList for each; setting
        // numItems makes the list render.
        _frmMission.lstMission.SetVirtual();
        _frmMission.lstMission.itemRenderer = RenderMissionList;
        _frmMission.lstMission.numItems = _lstShowMissionData.Count;
    }

    private void DisposeView() {
        _frmMission = null;
    }

    private void InitControl() {
        _frmMission.btnAllReward.onClick.Add(OnAllRewardBtnClick);
        Message.AddListener(MsgType.MISSION_CHECK_COUNT_UPDATE, OnMissionCheckCountUpdate);
        Message.AddListener(MsgType.MISSION_STAGE_UPDATE, OnMissionStageUpdate);
        // The handle is kept so DisposeControl can stop this coroutine when the window closes.
        _updateCoroutine = Core.Inst.StartCoroutine(Update());
    }

    private void DisposeControl() {
        _frmMission.btnAllReward.onClick.Remove(OnAllRewardBtnClick);
        Message.RemoveListener(MsgType.MISSION_CHECK_COUNT_UPDATE, OnMissionCheckCountUpdate);
        Message.RemoveListener(MsgType.MISSION_STAGE_UPDATE, OnMissionStageUpdate);
        Core.Inst.StopCoroutine(_updateCoroutine);
    }

    /// <summary>
    /// Maps a row index to the current list; setting missionData fills the row.
    /// </summary>
    private void RenderMissionList(int index, FairyGUI.GObject obj) {
        MissionData missionData = _lstShowMissionData[index];
        UI.Mission.UIMissionRender uiMissionRender = obj as UI.Mission.UIMissionRender;
        uiMissionRender.missionData = missionData;
    }

    private IEnumerator Update() {
        while (true) {
            if (_needRefreshMissionInfo) {
                _frmMission.btnAllReward.enabled = MissionManager.inst.HasRewardMission();
                _lstShowMissionData = MissionManager.inst.GetAllValidMissionData();
                _lstShowMissionData.Sort((missionData1, missionData2) => {
                    return missionData1.sort.CompareTo(missionData2.sort);
                });
                // Setting the count again renders the visible rows with the new list, so claimed
                // missions drop out.
                _frmMission.lstMission.numItems = _lstShowMissionData.Count;
                _needRefreshMissionInfo = false;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Claims every claimable stage of every mission. When nothing is claimed, it returns without
    /// opening the coin window or showing an ad.
    /// </summary>
    private void OnAllRewardBtnClick(FairyGUI.EventContext context) {
        int rewardCoin;
        if (!MissionManager.inst.TryGetAllMissionReward(out rewardCoin)) {
            return;
        }
        WindowManager.Open(WindowId.COIN_ACHIEVE, null, rewardCoin, ObtainType.OT_MISSION_REWARD);
        if (_modelMission.needShowInsertAd) {
            AdLabor.ShowInterAd("scn_insert_quest", true);
            _modelMission.needShowInsertAd = false;
        }
    }

    /// <summary>
    /// Both update handlers only mark the list stale; the coroutine rebuilds it on the next frame.
    /// </summary>
    private void OnMissionCheckCountUpdate(object obj) {
        _needRefreshMissionInfo = true;
    }

    private void OnMissionStageUpdate(object obj) {
        _needRefreshMissionInfo = true;
    }
}
