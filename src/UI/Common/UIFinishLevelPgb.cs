/*
 * Progress-bar subclass for the Common package's FinishLevelPgb item; after GProgressBar's own
 * setup in the base call, ConstructFromXML adds a field for its ctrlTheme controller.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFinishLevelPgb : GProgressBar
    {
        public Controller ctrlTheme;

        public const string URL = "ui://2n4kzh09p05ibo";

        public static UIFinishLevelPgb CreateInstance()
        {
            return (UIFinishLevelPgb)UIPackage.CreateObject("Common", "FinishLevelPgb");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
        }
    }
}
