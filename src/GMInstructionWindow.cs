/*
 * Non-modal debug console. OK sends the typed text to GMInstructionManager and clears the input,
 * and each SHOW_GM_LOG message is added to the top of the output. Listeners added in OnInit are
 * removed in Dispose before the frame reference is dropped.
 */
using FairyGUI;
using UI.Common;
using System.Collections.Generic;
using UnityEngine;

public class GMInstructionWindow : WindowExtend
{
    private UIGMInstructionFrame _frmGMInstruction;

    public GMInstructionWindow() : base()
    {
    }

    protected override void OnInit()
    {
        this.modal = false;
        // Sorting order 2000 draws the console above windows with lower orders.
        this.sortingOrder = 2000;
        this.fitType = FitScreen.None;

        base.OnInit();
        
        InitView();

        InitControl();

        // The width follows the root's width, and the window stays centred on the root.
        this.AddRelation(GRoot.inst, RelationType.Width);
        this.width = GRoot.inst.width;
        this.AddRelation(GRoot.inst, RelationType.Center_Center);
        this.SetXY(0, 0);
    }

    public override void Dispose()
    {     
        DisposeControl();
        // DisposeControl reads the frame's buttons, so the frame may only be cleared after it
        // runs.
        DisposeView();
        base.Dispose();
    }

    private void InitView()
    {
        _frmGMInstruction = this.contentPane as UIGMInstructionFrame;
    }

    private void DisposeView()
    {
        _frmGMInstruction = null;
    }

    private void InitControl()
    {
        _frmGMInstruction.btnOk.onClick.Add(OnOkClick);
        _frmGMInstruction.btnClose.onClick.Add(OnCloseClick);
        Message.AddListener(MsgType.SHOW_GM_LOG, OnShowGmLog);
    }

    private void DisposeControl()
    {
        _frmGMInstruction.btnOk.onClick.Remove(OnOkClick);
        _frmGMInstruction.btnClose.onClick.Remove(OnCloseClick);
        Message.RemoveListener(MsgType.SHOW_GM_LOG, OnShowGmLog);
    }


    private void OnOkClick(EventContext context)
    {
        GMInstructionManager.inst.GMInstructionHandle(_frmGMInstruction.txtGMInstruction.text);
        _frmGMInstruction.txtGMInstruction.text = string.Empty;             
    }

    private void OnCloseClick(EventContext context)
    {
        this.Close();
    }

    // GM指令输出
    private void OnShowGmLog(object obj)
    {   
        // Newest text goes on top; for example, output "a" followed by message "b" gives "b\na".
        _frmGMInstruction.txtContent.text = (obj as string) + "\n" + _frmGMInstruction.txtContent.text;
    }
}
