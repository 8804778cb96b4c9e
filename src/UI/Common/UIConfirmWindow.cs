/*
 * Typed wrapper for the Common package's ConfirmWindow component, exposing its theme controller,
 * window frame, content text and confirm button once ConstructFromXML has run.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIConfirmWindow : GComponent
    {
        public Controller ctrlTheme;
        public UIWindowBase frame;
        public GTextField txtContent;
        public UIBtnCommon btnConfirm;

        public const string URL = "ui://2n4kzh09p8154l";

        public static UIConfirmWindow CreateInstance()
        {
            return (UIConfirmWindow)UIPackage.CreateObject("Common", "ConfirmWindow");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            // A frame child that is not a UIWindowBase makes this cast throw; a missing one leaves
            // the field null.
            frame = (UIWindowBase)GetChild("frame");
            txtContent = (GTextField)GetChild("txtContent");
            btnConfirm = (UIBtnCommon)GetChild("btnConfirm");
        }
    }
}
