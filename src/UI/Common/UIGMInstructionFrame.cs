/*
 * Typed wrapper for the Common package's GMInstructionFrame component: ConstructFromXML stores a
 * text input, OK and close buttons, and a text field, all found by name among its direct children.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIGMInstructionFrame : GComponent
    {
        public GTextInput txtGMInstruction;
        public GButton btnOk;
        public GButton btnClose;
        public GTextField txtContent;

        public const string URL = "ui://2n4kzh09n3s64p";

        public static UIGMInstructionFrame CreateInstance()
        {
            return (UIGMInstructionFrame)UIPackage.CreateObject("Common", "GMInstructionFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // GTextInput derives from GTextField, so a plain text field here makes the cast throw.
            txtGMInstruction = (GTextInput)GetChild("txtGMInstruction");
            btnOk = (GButton)GetChild("btnOk");
            btnClose = (GButton)GetChild("btnClose");
            txtContent = (GTextField)GetChild("txtContent");
        }
    }
}
