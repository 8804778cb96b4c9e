/*
 * Button subclass for the Common package's GameThemeUseBtn item, the type of btnUse in
 * UIGameThemePurchaseRender; ConstructFromXML keeps its ctrlUse controller.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIGameThemeUseBtn : GButton
    {
        public Controller ctrlUse;

        public const string URL = "ui://2n4kzh09kz9cdi";

        public static UIGameThemeUseBtn CreateInstance()
        {
            return (UIGameThemeUseBtn)UIPackage.CreateObject("Common", "GameThemeUseBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlUse = GetController("ctrlUse");
        }
    }
}
