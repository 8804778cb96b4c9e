/*
 * Button subclass for the Common package's LangueRender item, keeping its theme controller and
 * txtLangue text field in fields set by ConstructFromXML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UILangueRender : GButton
    {
        public Controller ctrlTheme;
        public GTextField txtLangue;

        public const string URL = "ui://2n4kzh09x5kz5s";

        public static UILangueRender CreateInstance()
        {
            return (UILangueRender)UIPackage.CreateObject("Common", "LangueRender");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            txtLangue = (GTextField)GetChild("txtLangue");
        }
    }
}
