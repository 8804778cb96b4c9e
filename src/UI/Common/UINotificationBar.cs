/*
 * Button subclass for the Common package's NotificationBar item; ConstructFromXML stores its state
 * and theme controllers and the nested btnNotification button.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UINotificationBar : GButton
    {
        public Controller ctrlState;
        public Controller ctrlTheme;
        public GButton btnNotification;

        public const string URL = "ui://2n4kzh09hfv3b4";

        public static UINotificationBar CreateInstance()
        {
            return (UINotificationBar)UIPackage.CreateObject("Common", "NotificationBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Lookup by name means a controller renamed in the package leaves its field null
            // instead of failing here.
            ctrlState = GetController("ctrlState");
            ctrlTheme = GetController("ctrlTheme");
            btnNotification = (GButton)GetChild("btnNotification");
        }
    }
}
