/*
 * Typed wrapper for the Common package's GameThemePurchaseRender component, holding its theme
 * controller and a UIGameThemeUseBtn child.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIGameThemePurchaseRender : GComponent
    {
        public Controller ctrlTheme;
        public UIGameThemeUseBtn btnUse;

        public const string URL = "ui://2n4kzh09kz9cdh";

        public static UIGameThemePurchaseRender CreateInstance()
        {
            return (UIGameThemePurchaseRender)UIPackage.CreateObject("Common", "GameThemePurchaseRender");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            // Through btnUse, callers reach that button's own ctrlUse controller field.
            btnUse = (UIGameThemeUseBtn)GetChild("btnUse");
        }
    }
}
