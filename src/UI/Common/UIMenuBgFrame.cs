/*
 * Typed wrapper for the Common package's MenuBgFrame component, which UIMenuFrame holds as frmBg;
 * ConstructFromXML stores its state controller and UIBtnClose close button.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIMenuBgFrame : GComponent
    {
        public Controller ctrlState;
        public UIBtnClose btnClose;

        public const string URL = "ui://2n4kzh09g3rm44";

        public static UIMenuBgFrame CreateInstance()
        {
            return (UIMenuBgFrame)UIPackage.CreateObject("Common", "MenuBgFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            btnClose = (UIBtnClose)GetChild("btnClose");
        }
    }
}
