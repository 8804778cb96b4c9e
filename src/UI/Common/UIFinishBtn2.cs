/*
 * Button subclass for the Common package's FinishBtn2 item that, after the base button setup,
 * keeps its ctrlFontState and ctrlTheme controllers in fields.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFinishBtn2 : GButton
    {
        public Controller ctrlFontState;
        public Controller ctrlTheme;

        public const string URL = "ui://2n4kzh09s7xw5o";

        public static UIFinishBtn2 CreateInstance()
        {
            return (UIFinishBtn2)UIPackage.CreateObject("Common", "FinishBtn2");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // GButton's own setup runs first; the controllers are looked up afterwards.
            base.ConstructFromXML(xml);

            ctrlFontState = GetController("ctrlFontState");
            ctrlTheme = GetController("ctrlTheme");
        }
    }
}
