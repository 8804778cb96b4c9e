/*
 * Component from the Common package that binds its theme controller, so its look can be switched
 * by page.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Themed background of a window title.
    /// </summary>
    public class UICommonTitleBgImg : GComponent
    {
        public Controller ctrlTheme;

        public const string URL = "ui://2n4kzh09k3v9ts";

        public static UICommonTitleBgImg CreateInstance()
        {
            return (UICommonTitleBgImg)UIPackage.CreateObject("Common", "CommonTitleBgImg");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Read after the base call, which is what creates the controllers.
            ctrlTheme = GetController("ctrlTheme");
        }
    }
}
