/*
 * Typed wrapper for the Common package's FakeBannerBg component, holding its theme controller and
 * the imgBg loader.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFakeBannerBg : GComponent
    {
        public Controller ctrlTheme;
        public GLoader imgBg;

        public const string URL = "ui://2n4kzh09htrscw";

        public static UIFakeBannerBg CreateInstance()
        {
            return (UIFakeBannerBg)UIPackage.CreateObject("Common", "FakeBannerBg");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // GetController yields null if the component defines no controller named ctrlTheme.
            ctrlTheme = GetController("ctrlTheme");
            imgBg = (GLoader)GetChild("imgBg");
        }
    }
}
