/*
 * Typed wrapper for the Common package's MenuFrame component. ConstructFromXML stores its
 * UIMenuBgFrame background, five UIBtnMenuSelect buttons and the jinchang and chuchang
 * transitions, so the close button sits one level down at frmBg.btnClose.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIMenuFrame : GComponent
    {
        public UIMenuBgFrame frmBg;
        public UIBtnMenuSelect btnResume;
        public UIBtnMenuSelect btnHelp;
        public UIBtnMenuSelect btnSound;
        public UIBtnMenuSelect btnLevelSelect;
        public UIBtnMenuSelect btnHome;
        public Transition jinchang;
        public Transition chuchang;

        public const string URL = "ui://2n4kzh09swu0q";

        public static UIMenuFrame CreateInstance()
        {
            return (UIMenuFrame)UIPackage.CreateObject("Common", "MenuFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            frmBg = (UIMenuBgFrame)GetChild("frmBg");
            // All five buttons share the UIBtnMenuSelect class and differ only by child name, so
            // renaming one in the package leaves its field null.
            btnResume = (UIBtnMenuSelect)GetChild("btnResume");
            btnHelp = (UIBtnMenuSelect)GetChild("btnHelp");
            btnSound = (UIBtnMenuSelect)GetChild("btnSound");
            btnLevelSelect = (UIBtnMenuSelect)GetChild("btnLevelSelect");
            btnHome = (UIBtnMenuSelect)GetChild("btnHome");
            jinchang = GetTransition("jinchang");
            chuchang = GetTransition("chuchang");
        }
    }
}
