/*
 * Button subclass for the Common package's InviteBar item that also contains a nested GButton,
 * btnInvite; ConstructFromXML stores it and the theme controller.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIInviteBar : GButton
    {
        public Controller ctrlTheme;
        public GButton btnInvite;

        public const string URL = "ui://2n4kzh09p5ix5o";

        public static UIInviteBar CreateInstance()
        {
            return (UIInviteBar)UIPackage.CreateObject("Common", "InviteBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            btnInvite = (GButton)GetChild("btnInvite");
        }
    }
}
