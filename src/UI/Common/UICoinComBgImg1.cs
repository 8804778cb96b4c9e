/*
 * Typed wrapper for the Common package's CoinComBgImg1 component, whose ConstructFromXML keeps the
 * theme controller and the imgBg loader in fields.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UICoinComBgImg1 : GComponent
    {
        public Controller ctrlTheme;
        public GLoader imgBg;

        public const string URL = "ui://2n4kzh09ulmde1";

        public static UICoinComBgImg1 CreateInstance()
        {
            return (UICoinComBgImg1)UIPackage.CreateObject("Common", "CoinComBgImg1");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            // GetChild returns null for a missing name, so imgBg would stay null rather than
            // throw.
            imgBg = (GLoader)GetChild("imgBg");
        }
    }
}
