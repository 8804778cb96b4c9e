/*
 * Button subclass for the Common package's FinishVideoBtn item; ConstructFromXML runs the base
 * button setup, then stores its ctrlTheme controller.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFinishVideoBtn : GButton
    {
        public Controller ctrlTheme;

        public const string URL = "ui://2n4kzh09t0js6u";

        public static UIFinishVideoBtn CreateInstance()
        {
            return (UIFinishVideoBtn)UIPackage.CreateObject("Common", "FinishVideoBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
        }
    }
}
