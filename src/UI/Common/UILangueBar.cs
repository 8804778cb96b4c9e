/*
 * Button subclass for the Common package's LangueBar item; after the base button setup,
 * ConstructFromXML stores its theme controller, the nested btnLangue button and the txtLangue text
 * field.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UILangueBar : GButton
    {
        public Controller ctrlTheme;
        public GButton btnLangue;
        public GTextField txtLangue;

        public const string URL = "ui://2n4kzh09p5ix5q";

        public static UILangueBar CreateInstance()
        {
            return (UILangueBar)UIPackage.CreateObject("Common", "LangueBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            btnLangue = (GButton)GetChild("btnLangue");
            txtLangue = (GTextField)GetChild("txtLangue");
        }
    }
}
