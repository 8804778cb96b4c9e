/*
 * Button subclass for the Common package's RateBar item; ConstructFromXML stores its state and
 * theme controllers and the nested btnRate button.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIRateBar : GButton
    {
        public Controller ctrlState;
        public Controller ctrlTheme;
        public GButton btnRate;

        public const string URL = "ui://2n4kzh09p5ix5p";

        public static UIRateBar CreateInstance()
        {
            return (UIRateBar)UIPackage.CreateObject("Common", "RateBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            ctrlTheme = GetController("ctrlTheme");
            btnRate = (GButton)GetChild("btnRate");
        }
    }
}
