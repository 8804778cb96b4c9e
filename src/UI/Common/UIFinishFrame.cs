/*
 * Typed wrapper for the Common package's FinishFrame component, whose only instance field is the
 * nested UIFinishContentFrame found by name in ConstructFromXML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFinishFrame : GComponent
    {
        public UIFinishContentFrame frmContent;

        public const string URL = "ui://2n4kzh09swu013";

        public static UIFinishFrame CreateInstance()
        {
            return (UIFinishFrame)UIPackage.CreateObject("Common", "FinishFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            frmContent = (UIFinishContentFrame)GetChild("frmContent");
        }
    }
}
